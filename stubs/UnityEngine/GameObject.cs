// Stand-in for UnityEngine.GameObject: a node of the hierarchy holding components, with tags, activation and lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> m_Components = new List<Component>();
		[NonSerialized] internal bool m_ActiveSelf = true;
		[NonSerialized] internal bool m_DontDestroy;
		[NonSerialized] internal bool m_Asset;
		[NonSerialized] Transform m_Transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		/// <summary>With typeof(RectTransform) among the types the object's transform is a RectTransform (a UI object), as in Unity.</summary>
		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}
		internal GameObject(string name, bool rect)
		{
			this.name = name;
			m_Transform = rect ? new RectTransform() : new Transform();
			AttachComponent(m_Transform, false);
			EngineLoop.AddRoot(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string can be set as the tag in this stub, unlike Unity, which throws a
		/// UnityException when the tag is not defined in the Tag Manager.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>Active in a loaded scene (not a prefab asset) and not destroyed: the engine runs its scripts.</summary>
		internal bool IsLive { get { return !m_Destroyed && activeInHierarchy && !m_Transform.root.gameObject.m_Asset; } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			EngineLoop.UpdateActivation(this);
		}
		public bool CompareTag(string t) { return tag == t; }

		// ---- components ----
		internal void AttachComponent(Component c, bool activate)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour) EngineLoop.Register((MonoBehaviour)c);
			if (activate) EngineLoop.UpdateActivation(this, c);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			AttachComponent(c, true);
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
				if (c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components)
				if (c is T) list.Add((T)(object)c);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components)
				if (c is T) list.Add((T)(object)c);
			for (int i = 0; i < go.transform.childCount; i++)
				Collect(go.transform.GetChild(i).gameObject, includeInactive, list);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		// ---- messages ----
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver, true); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value, options, true); }
		/// <summary>Messages are not sent to inactive objects, as in Unity.</summary>
		void SendMessage(string methodName, object value, SendMessageOptions options, bool hasValue)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in m_Components.ToArray())
				if (c is MonoBehaviour && EngineLoop.Message((MonoBehaviour)c, methodName, value, hasValue)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
		public void BroadcastMessage(string methodName, object value)
		{
			// A message that no script receives logs nothing in this stub, unlike Unity, where
			// BroadcastMessage with a value defaults to RequireReceiver and logs an error when no
			// receiver is found.
			foreach (MonoBehaviour m in GetComponentsInChildren<MonoBehaviour>())
				EngineLoop.Message(m, methodName, value, true);
		}

		// ---- finding ----
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name.StartsWith("/");
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in EngineLoop.AllSceneObjects())
			{
				if (!go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
				Transform t = go.transform;
				int i = path.Length - 2;
				for (; i >= 0; i--)
				{
					t = t.parent;
					if (t == null || t.name != path[i]) break;
				}
				if (i < 0 && (!rooted || t.parent == null)) return go;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			// A tag that is not defined gives an empty array here, and null from FindWithTag and
			// FindGameObjectWithTag, unlike Unity, which throws a UnityException for it.
			foreach (GameObject go in EngineLoop.AllSceneObjects())
				if (go.activeInHierarchy && go.tag == tag) list.Add(go);
			return list.ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
