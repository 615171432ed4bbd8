// Stand-in for UnityEngine.JsonUtility (FromJsonOverwrite, as the data assets are loaded): sets the fields Unity
// serializes (public or [SerializeField]) that the JSON names, with nested [Serializable] classes and List<T> / arrays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		/// <summary>Sets the fields named in the JSON; the others keep their values.</summary>
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
				Populate(objectToOverwrite, doc.RootElement);
		}

		static void Populate(object obj, JsonElement e)
		{
			foreach (JsonProperty p in e.EnumerateObject())
			{
				FieldInfo f = obj.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f == null || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
				f.SetValue(obj, Read(p.Value, f.FieldType));
			}
		}

		static object Read(JsonElement e, Type t)
		{
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.Null ? "" : e.GetString();
			if (t == typeof(bool)) return e.GetBoolean();
			if (t.IsEnum) return Enum.ToObject(t, e.GetInt64());
			if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t);
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
				foreach (JsonElement item in e.EnumerateArray()) list.Add(Read(item, et));
				if (!t.IsArray) return list;
				Array a = Array.CreateInstance(et, list.Count);
				list.CopyTo(a, 0);
				return a;
			}
			object target = Activator.CreateInstance(t, true);
			Populate(target, e);
			return target;
		}
	}
}
