// Stand-in for the Unity player's loop: the scene's objects, the script lifecycle (Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, Destroy and scene loading, one simulated frame per Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal class Invocation
		{
			public readonly string methodName;
			public float time;
			public readonly float repeat;
			public Invocation(string methodName, float time, float repeat) { this.methodName = methodName; this.time = time; this.repeat = repeat; }
		}

		struct PendingDestroy { public Object obj; public float time; }

		static readonly List<GameObject> s_Roots = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
		static readonly List<GameObject> s_Batched = new List<GameObject>();
		static int s_Batch;
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		/// <summary>Exceptions thrown by scripts: logged and swallowed as Unity does, kept here for a host to read.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		// ---- scene objects ----
		internal static void AddRoot(GameObject go) { if (!s_Roots.Contains(go)) s_Roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }
		internal static void Register(MonoBehaviour b) { s_Behaviours.Add(b); }

		/// <summary>Every object of the loaded scenes (prefab assets left out), depth first.</summary>
		internal static IEnumerable<GameObject> AllSceneObjects()
		{
			foreach (GameObject root in s_Roots.ToArray())
			{
				if (root.m_Asset || root.m_Destroyed) continue;
				foreach (GameObject go in Walk(root)) yield return go;
			}
		}
		static IEnumerable<GameObject> Walk(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.m_Children.ToArray())
				foreach (GameObject g in Walk(c.gameObject)) yield return g;
		}

		/// <summary>Makes a prefab asset: an object tree outside every scene that never runs, for Instantiate and Resources.Load.</summary>
		public static GameObject NewPrefab(string name, params Type[] components)
		{
			GameObject go = new GameObject(name, components);
			go.m_Asset = true;
			RemoveRoot(go);
			return go;
		}

		// ---- lifecycle ----
		internal static void BeginBatch() { s_Batch++; }
		internal static void EndBatch()
		{
			if (--s_Batch > 0) return;
			GameObject[] batched = s_Batched.ToArray();
			s_Batched.Clear();
			foreach (GameObject go in batched)
				if (go.transform.parent == null || !batched.Contains(go.transform.root.gameObject)) Activate(go, null);
		}
		static bool Contains(this GameObject[] list, GameObject go) { return Array.IndexOf(list, go) >= 0; }

		internal static void UpdateActivation(GameObject go) { UpdateActivation(go, null); }
		internal static void UpdateActivation(GameObject go, Component only)
		{
			if (s_Batch > 0) { if (!s_Batched.Contains(go)) s_Batched.Add(go); return; }
			Activate(go, only);
		}

		/// <summary>Brings the scripts of go (and its children) in line with its state: Awake, OnEnable, OnDisable.</summary>
		static void Activate(GameObject go, Component only)
		{
			if (go.m_Destroyed) return;
			bool live = go.IsLive;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || (only != null && c != only) || b.m_Destroyed) continue;
				if (live && !b.m_Awoken)
				{
					b.m_Awoken = true;
					Call(b, "Awake");
				}
				bool run = live && b.m_Enabled && !b.m_Destroyed;
				if (run && !b.m_OnEnabled)
				{
					b.m_OnEnabled = true;
					Call(b, "OnEnable");
				}
				else if (!run && b.m_OnEnabled)
				{
					b.m_OnEnabled = false;
					Call(b, "OnDisable");
				}
				if (!live) b.StopAllCoroutines();
			}
			if (only == null)
				foreach (Transform t in go.transform.m_Children.ToArray()) Activate(t.gameObject, null);
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object obj, float t)
		{
			s_Destroys.Add(new PendingDestroy { obj = obj, time = Time.time + t });
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform c in go.transform.m_Children.ToArray()) DestroyNow(c.gameObject);
				foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
				go.transform.Detach();
				go.m_Destroyed = true;
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				// Destroying a Transform takes down its whole object here; Unity refuses that with
				// an error and destroys nothing.
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				DestroyComponent(comp);
				comp.gameObject.m_Components.Remove(comp);
				return;
			}
			obj.m_Destroyed = true;
		}
		static void DestroyComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				if (b.m_OnEnabled) { b.m_OnEnabled = false; Call(b, "OnDisable"); }
				b.StopAllCoroutines();
				b.m_Invokes.Clear();
				if (b.m_Awoken) Call(b, "OnDestroy");
				s_Behaviours.Remove(b);
			}
			c.m_Destroyed = true;
		}

		/// <summary>Destroys every scene object that was not kept with DontDestroyOnLoad.</summary>
		internal static void UnloadScene()
		{
			foreach (GameObject root in s_Roots.ToArray())
				if (!root.m_DontDestroy && !root.m_Asset) DestroyNow(root);
		}

		// ---- the frame ----
		/// <summary>Loads the first scene, as the player does at launch.</summary>
		public static void Start(string firstScene)
		{
			SceneManager.Load(firstScene);
		}

		/// <summary>Runs one frame of the simulated clock.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			Time.time += Time.deltaTime;
			Time.unscaledTime += Time.unscaledDeltaTime;
			MonoBehaviour[] all = s_Behaviours.ToArray();
			foreach (MonoBehaviour b in all)
				if (b.IsRunning && !b.m_Started) { b.m_Started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in all)
				if (b.IsRunning && b.m_Started) Call(b, "Update");
			foreach (MonoBehaviour b in all)
			{
				if (b.m_Destroyed || b.m_Invokes.Count == 0) continue;
				foreach (Invocation i in b.m_Invokes.ToArray())
				{
					if (i.time > Time.time + 1e-4f || b.m_Destroyed) continue;
					if (i.repeat > 0) i.time += i.repeat; else b.m_Invokes.Remove(i);
					if (b.gameObject.IsLive) Call(b, i.methodName);
				}
			}
			foreach (MonoBehaviour b in all)
				foreach (Coroutine c in b.m_Coroutines.ToArray())
					if (!c.m_Done && c.Ready()) c.Step();
			foreach (MonoBehaviour b in all)
				if (b.IsRunning && b.m_Started) Call(b, "LateUpdate");
			foreach (PendingDestroy d in s_Destroys.ToArray())
			{
				if (d.time > Time.time + 1e-4f) continue;
				s_Destroys.Remove(d);
				DestroyNow(d.obj);
			}
			Input.EndFrame();
			string scene;
			if (SceneManager.TakePending(out scene)) SceneManager.Load(scene);
		}

		// ---- calling scripts ----
		static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (s_Methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
			s_Methods[key] = m;
			return m;
		}

		static void Call(MonoBehaviour b, string name) { Call(b, name, null, false); }

		/// <summary>Calls a script's method by name (any visibility) as Unity's messages do; returns what it returned.</summary>
		internal static object Call(MonoBehaviour b, string name, object value, bool hasValue)
		{
			MethodInfo m = Find(b.GetType(), name, hasValue ? 1 : 0);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			try
			{
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		/// <summary>SendMessage's delivery to one script: true when it has the method. An IEnumerator result runs as a coroutine.</summary>
		internal static bool Message(MonoBehaviour b, string name, object value, bool hasValue)
		{
			MethodInfo m = Find(b.GetType(), name, 1);
			if (m == null || hasValue == false) m = Find(b.GetType(), name, 0) ?? m;
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			object r;
			try
			{
				r = m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return true;
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
				return true;
			}
			if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
			return true;
		}

		/// <summary>Forgets every object, behaviour and pending call: a fresh player (tests use it between runs).</summary>
		public static void Reset()
		{
			foreach (GameObject root in s_Roots.ToArray()) DestroyNow(root);
			s_Roots.Clear();
			s_Behaviours.Clear();
			s_Destroys.Clear();
			s_Batched.Clear();
			s_Batch = 0;
			Exceptions.Clear();
		}
	}
}
