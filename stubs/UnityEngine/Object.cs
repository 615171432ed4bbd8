// Stand-in for UnityEngine.Object: the base of everything the engine owns, with Unity's "destroyed equals null",
// Instantiate (a deep copy of serialized state, references into the copied tree remapped) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] string m_Name = "";
		[NonSerialized] internal bool m_Destroyed;
		[NonSerialized] internal int m_InstanceID = ++s_NextID;
		static int s_NextID;

		public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }
		public int GetInstanceID() { return m_InstanceID; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsNull(this)); }
		public override int GetHashCode() { return m_InstanceID; }

		// ---- Destroy ----
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineLoop.ScheduleDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineLoop.DestroyNow(obj); }
		/// <summary>
		/// Marks the root of the object's hierarchy, so calling it on a child keeps that child's
		/// whole tree. Unity instead only accepts root objects (or their components) and warns for
		/// others.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
		}

		// ---- Find ----
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		/// <summary>
		/// Only components of active objects are searched, so asking for GameObject returns null,
		/// unlike Unity, which also finds GameObjects.
		/// </summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineLoop.AllSceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (GameObject go in EngineLoop.AllSceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
					if (c is T) list.Add((T)(Object)c);
			}
			return list.ToArray();
		}

		// ---- Instantiate ----
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

		public static Object Instantiate(Object original) { return Clone(original, null, false, null, null); }
		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, null, null); }
		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) { return Clone(original, parent, worldPositionStays, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, true, position, rotation); }

		static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (srcRoot == null)
			{
				// An asset that is not a GameObject (ScriptableObject, Sprite...): a field by field copy.
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				// With all set, private fields lacking [SerializeField] are copied too, unlike
				// Unity, which copies only the serialized fields of such an asset.
				CopyFields(original, copy, map, true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var objMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			EngineLoop.BeginBatch();
			GameObject root = CloneTree(srcRoot, objMap);
			root.name = srcRoot.name + "(Clone)";
			foreach (var pair in new List<KeyValuePair<object, object>>(objMap))
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, objMap, false);
			// The parent is always set with worldPositionStays false. Instantiate(original,
			// parent, true) therefore keeps the original's local values, instead of its world
			// position as in Unity.
			if (parent != null) root.transform.SetParent(parent, false);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			EngineLoop.UpdateActivation(root);
			EngineLoop.EndBatch();
			return original is Component ? (Object)objMap[original] : root;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject dst = new GameObject(src.name, src.transform is RectTransform);
			map[src] = dst;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.m_ActiveSelf = src.m_ActiveSelf;
			Transform st = src.transform, dt = dst.transform;
			map[st] = dt;
			dt.m_LocalPosition = st.m_LocalPosition;
			dt.m_LocalScale = st.m_LocalScale;
			dt.m_LocalRotation = st.m_LocalRotation;
			if (st is RectTransform)
			{
				((RectTransform)dt).sizeDelta = ((RectTransform)st).sizeDelta;
				((RectTransform)dt).pivot = ((RectTransform)st).pivot;
			}
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				map[c] = n;
				dst.AttachComponent(n, false);
				if (c is Behaviour) ((Behaviour)n).m_Enabled = ((Behaviour)c).m_Enabled;
			}
			for (int i = 0; i < st.childCount; i++)
			{
				GameObject child = CloneTree(st.GetChild(i).gameObject, map);
				child.transform.SetParent(dt, false);
			}
			return dst;
		}

		/// <summary>Copies the serialized fields of src into dst as Unity's serializer does.</summary>
		internal static void CopyFields(object src, object dst, Dictionary<object, object> map, bool all)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!all && !IsSerialized(f)) continue;
					object value;
					if (TryCopyValue(f.GetValue(src), f.FieldType, map, out value)) f.SetValue(dst, value);
				}
			}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static bool SerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
			// Nested lists or arrays (List<List<int>>, int[][]) pass this check, whereas Unity
			// does not serialize them.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
			if (t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.Assembly == typeof(object).Assembly) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static bool TryCopyValue(object v, Type declared, Dictionary<object, object> map, out object result)
		{
			result = v;
			if (!SerializableType(declared)) return false;
			// A null array, list or [Serializable] class field is not copied, so the clone keeps
			// whatever its own constructor set. Unity's serializer instead gives an empty array or
			// list, or a new instance.
			if (v == null) return typeof(Object).IsAssignableFrom(declared) || declared == typeof(string);
			if (v is Object)
			{
				object mapped;
				result = map.TryGetValue(v, out mapped) ? mapped : v;
				return true;
			}
			Type t = v.GetType();
			if (t.IsValueType || v is string) return true;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					TryCopyValue(a.GetValue(i), t.GetElementType(), map, out e);
					n.SetValue(e, i);
				}
				result = n;
				return true;
			}
			if (v is IList)
			{
				IList n = (IList)Activator.CreateInstance(t);
				Type et = t.GetGenericArguments()[0];
				foreach (object item in (IList)v)
				{
					object e;
					TryCopyValue(item, et, map, out e);
					n.Add(e);
				}
				result = n;
				return true;
			}
			object copy = Activator.CreateInstance(t, true);
			CopyFields(v, copy, map, false);
			result = copy;
			return true;
		}
	}
}
