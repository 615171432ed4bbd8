// Stand-in for UnityEngine.JsonUtility: JSON to and from the fields Unity serializes (public or [SerializeField],
// not [NonSerialized]) of [Serializable] classes and structs, with arrays and List<T> of them; properties are not touched.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		const int MaxDepth = 10;   // Unity's serializer stops nesting classes here
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		// ---- writing ----
		public static string ToJson(object obj) { return ToJson(obj, false); }
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			Type t = obj.GetType();
			if (obj is Object && !(obj is MonoBehaviour) && !(obj is ScriptableObject))
				throw new ArgumentException("JsonUtility.ToJson does not support engine types.");
			var stream = new MemoryStream();
			var options = new JsonWriterOptions { Indented = prettyPrint, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
			using (var w = new Utf8JsonWriter(stream, options))
			{
				if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsArray || obj is IList)
				{
					w.WriteStartObject();
					w.WriteEndObject();
				}
				else WriteObject(w, obj, 0);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		static void WriteObject(Utf8JsonWriter w, object obj, int depth)
		{
			w.WriteStartObject();
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				if (depth >= MaxDepth && IsNested(f.FieldType)) continue;
				w.WritePropertyName(f.Name);
				WriteValue(w, f.GetValue(obj), f.FieldType, depth);
			}
			w.WriteEndObject();
		}

		static bool IsNested(Type t)
		{
			if (t.IsArray) t = t.GetElementType();
			else if (IsList(t)) t = t.GetGenericArguments()[0];
			return !(t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t));
		}

		static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
		{
			if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
			else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
			else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture));
			else if (t == typeof(float) || t == typeof(double))
			{
				double d = Convert.ToDouble(v, CultureInfo.InvariantCulture);
				if (double.IsNaN(d) || double.IsInfinity(d)) w.WriteStringValue(d.ToString(CultureInfo.InvariantCulture));
				else if (t == typeof(float)) w.WriteNumberValue((float)v);
				else w.WriteNumberValue(d);
			}
			else if (t == typeof(ulong)) w.WriteNumberValue((ulong)v);
			else if (t == typeof(char)) w.WriteNumberValue((int)(char)v);
			else if (t.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture));
			else if (typeof(Object).IsAssignableFrom(t))
			{
				w.WriteStartObject();
				w.WriteNumber("instanceID", v is Object && (Object)v != null ? ((Object)v).GetInstanceID() : 0);
				w.WriteEndObject();
			}
			else if (t.IsArray || IsList(t))
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				w.WriteStartArray();
				if (v != null)
					foreach (object e in (IList)v) WriteValue(w, e, et, depth);
				w.WriteEndArray();
			}
			else WriteObject(w, v ?? Activator.CreateInstance(t, true), depth + 1);
		}

		// ---- reading ----
		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (typeof(Object).IsAssignableFrom(type))
				throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
			object obj = Activator.CreateInstance(type, true);
			Overwrite(json, obj);
			return obj;
		}

		/// <summary>Sets the fields named in the JSON; the others keep their values.</summary>
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (objectToOverwrite == null) throw new ArgumentNullException("objectToOverwrite");
			if (objectToOverwrite is Object && !(objectToOverwrite is MonoBehaviour) && !(objectToOverwrite is ScriptableObject))
				throw new ArgumentException("Engine types cannot be deserialized from JSON.");
			if (string.IsNullOrEmpty(json)) return;
			Overwrite(json, objectToOverwrite);
		}

		static void Overwrite(string json, object obj)
		{
			JsonDocument doc;
			try
			{
				doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
			}
			catch (JsonException e)
			{
				throw new ArgumentException("JSON parse error: " + e.Message, e);
			}
			using (doc)
			{
				if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
				Populate(obj, doc.RootElement);
			}
		}

		static void Populate(object obj, JsonElement e)
		{
			FieldInfo[] fields = Fields(obj.GetType());
			foreach (JsonProperty p in e.EnumerateObject())
			{
				FieldInfo f = Array.Find(fields, x => x.Name == p.Name);
				if (f == null) continue;
				object value;
				if (TryRead(p.Value, f.FieldType, f.GetValue(obj), out value)) f.SetValue(obj, value);
			}
		}

		static bool TryRead(JsonElement e, Type t, object existing, out object result)
		{
			result = null;
			try
			{
				if (t == typeof(string))
				{
					if (e.ValueKind == JsonValueKind.String) result = e.GetString();
					else if (e.ValueKind == JsonValueKind.Null) result = "";
					else if (e.ValueKind == JsonValueKind.Number || e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.False) result = e.GetRawText();
					else return false;
					return true;
				}
				if (t == typeof(bool))
				{
					if (e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.False) result = e.GetBoolean();
					else if (e.ValueKind == JsonValueKind.Number) result = e.GetDouble() != 0;
					else if (e.ValueKind == JsonValueKind.String) result = bool.Parse(e.GetString());
					else return false;
					return true;
				}
				if (t.IsEnum)
				{
					if (e.ValueKind == JsonValueKind.Number) result = Enum.ToObject(t, e.GetInt64());
					else if (e.ValueKind == JsonValueKind.String) result = Enum.Parse(t, e.GetString(), true);
					else return false;
					return true;
				}
				if (t == typeof(char))
				{
					if (e.ValueKind == JsonValueKind.Number) result = (char)e.GetInt32();
					else if (e.ValueKind == JsonValueKind.String && e.GetString().Length == 1) result = e.GetString()[0];
					else return false;
					return true;
				}
				if (t.IsPrimitive)
				{
					double d;
					if (e.ValueKind == JsonValueKind.Number) d = e.GetDouble();
					else if (e.ValueKind == JsonValueKind.String) d = double.Parse(e.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture);
					else return false;
					if (t == typeof(float)) result = (float)d;
					else if (t == typeof(double)) result = d;
					else
					{
						long l;
						if (e.ValueKind != JsonValueKind.Number || !e.TryGetInt64(out l)) l = (long)Math.Truncate(d);
						result = Convert.ChangeType(l, t, CultureInfo.InvariantCulture);
					}
					return true;
				}
				if (typeof(Object).IsAssignableFrom(t)) return false;   // references to engine objects are not rebuilt from JSON
				if (t.IsArray || IsList(t))
				{
					if (e.ValueKind != JsonValueKind.Array) return false;
					Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
					IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
					foreach (JsonElement item in e.EnumerateArray())
					{
						object v;
						if (!TryRead(item, et, null, out v)) v = et.IsValueType ? Activator.CreateInstance(et) : (et == typeof(string) ? "" : null);
						list.Add(v);
					}
					if (t.IsArray)
					{
						Array a = Array.CreateInstance(et, list.Count);
						list.CopyTo(a, 0);
						result = a;
					}
					else result = list;
					return true;
				}
				if (!SerializableType(t)) return false;
				object target = existing ?? Activator.CreateInstance(t, true);
				if (e.ValueKind == JsonValueKind.Object) Populate(target, e);
				else if (e.ValueKind != JsonValueKind.Null) return false;
				result = target;
				return true;
			}
			catch (Exception ex) when (ex is FormatException || ex is InvalidOperationException || ex is OverflowException || ex is ArgumentException)
			{
				return false;
			}
		}

		// ---- what Unity serializes ----
		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static bool SerializableType(Type t)
		{
			if (t.IsPrimitive) return t != typeof(IntPtr) && t != typeof(UIntPtr);
			if (t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray || IsList(t))
			{
				Type et = t.IsArray ? (t.GetArrayRank() == 1 ? t.GetElementType() : null) : t.GetGenericArguments()[0];
				return et != null && !et.IsArray && !IsList(et) && SerializableType(et);
			}
			if (t.IsInterface || t.IsAbstract || t.IsPointer || typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.Assembly == typeof(object).Assembly) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		/// <summary>The serialized fields of a type, base class first, in declaration order.</summary>
		static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] fields;
			lock (s_Fields)
				if (s_Fields.TryGetValue(type, out fields)) return fields;
			var chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				if (typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly) break;   // the engine's own bookkeeping
				chain.Insert(0, t);
			}
			var list = new List<FieldInfo>();
			foreach (Type t in chain)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (!SerializableType(f.FieldType)) continue;
					list.Add(f);
				}
			fields = list.ToArray();
			lock (s_Fields) s_Fields[type] = fields;
			return fields;
		}
	}
}
