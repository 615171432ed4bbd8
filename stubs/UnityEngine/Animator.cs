// Stand-in for UnityEngine.Animator, AnimationClip and AnimationEvent. No curves are played: the Animator records the
// triggers it is given and plays the clips the scene gave it (a clip named as a trigger plays when that trigger is set,
// entryState's clip whenever the object is enabled), firing their events on the simulated clock by SendMessage.
// (Unity's Animator is a Behaviour; here it is a MonoBehaviour so that the engine loop advances it.)
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class AnimationEvent
	{
		public string functionName = "";
		public float time;
		public float floatParameter;
		public int intParameter;
		public string stringParameter = "";
		public Object objectReferenceParameter;
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationClip : Object
	{
		[SerializeField] List<AnimationEvent> m_Events = new List<AnimationEvent>();
		[SerializeField] float m_Length = -1f;

		public AnimationClip() { }

		/// <summary>Seconds; unless set, the time of the last event.</summary>
		public float length
		{
			get
			{
				if (m_Length >= 0) return m_Length;
				float end = 0;
				foreach (AnimationEvent e in m_Events) end = Math.Max(end, e.time);
				return end;
			}
			set { m_Length = value; }
		}
		public WrapMode wrapMode = WrapMode.Once;
		public bool isLooping { get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; } }

		/// <summary>The events in time order.</summary>
		public AnimationEvent[] events
		{
			get { return m_Events.ToArray(); }
			set
			{
				m_Events = new List<AnimationEvent>(value ?? new AnimationEvent[0]);
				Sort();
			}
		}
		public void AddEvent(AnimationEvent evt)
		{
			m_Events.Add(evt);
			Sort();
		}
		void Sort()
		{
			// stable: events at the same time keep the order they were added in
			var ordered = new List<AnimationEvent>(m_Events);
			m_Events.Clear();
			foreach (AnimationEvent e in ordered)
			{
				int i = m_Events.Count;
				while (i > 0 && m_Events[i - 1].time > e.time) i--;
				m_Events.Insert(i, e);
			}
		}
	}

	public sealed class Animator : MonoBehaviour
	{
		public float speed = 1f;
		/// <summary>The clips of the controller's states: a clip plays when a trigger or state of its name is set.</summary>
		public List<AnimationClip> clips = new List<AnimationClip>();
		/// <summary>The name of the clip the controller starts in each time the object is enabled (none when empty).</summary>
		public string entryState = "";

		/// <summary>Every trigger set on this Animator, in order (for a host or test to read).</summary>
		[NonSerialized] public readonly List<string> triggers = new List<string>();

		[NonSerialized] AnimationClip m_Clip;
		[NonSerialized] float m_Time;
		[NonSerialized] int m_Next;

		/// <summary>The name of the clip playing, or null.</summary>
		public string currentState { get { return m_Clip != null ? m_Clip.name : null; } }

		public void SetTrigger(string name)
		{
			triggers.Add(name);
			AnimationClip clip = FindClip(name);
			if (clip != null) Begin(clip);
		}

		AnimationClip FindClip(string state)
		{
			if (string.IsNullOrEmpty(state)) return null;
			foreach (AnimationClip c in clips)
				if (c != null && c.name == state) return c;
			return null;
		}

		void Begin(AnimationClip clip)
		{
			m_Clip = clip;
			m_Time = 0f;
			m_Next = 0;
		}

		void OnEnable()
		{
			m_Clip = null;
			AnimationClip entry = FindClip(entryState);
			if (entry != null) Begin(entry);
		}

		void OnDisable() { m_Clip = null; }

		void Update()
		{
			if (m_Clip == null) return;
			AnimationClip clip = m_Clip;
			m_Time += Time.deltaTime * speed;
			float length = clip.length;
			while (m_Clip == clip)
			{
				AnimationEvent[] events = clip.events;
				// fire what the clip has reached by now (an event may start another clip, which ends this loop)
				while (m_Clip == clip && m_Next < events.Length && events[m_Next].time <= m_Time + 1e-4f)
					Fire(clip, events[m_Next++]);
				if (m_Clip != clip || m_Time < length || !clip.isLooping || length <= 0f) break;
				m_Time -= length;
				m_Next = 0;
			}
			if (m_Clip == clip && !clip.isLooping && m_Time >= length && m_Next >= clip.events.Length) m_Clip = null;
		}

		/// <summary>Calls the event's function on every script of the object, with the parameter its signature asks for.</summary>
		void Fire(AnimationClip clip, AnimationEvent e)
		{
			if (string.IsNullOrEmpty(e.functionName))
			{
				Debug.LogError("'" + name + "' AnimationEvent has no function name specified!");
				return;
			}
			bool received = false;
			foreach (MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>())
			{
				if (b == this || b.m_Destroyed) continue;
				MethodInfo m = FindMethod(b.GetType(), e.functionName);
				if (m == null) continue;
				received = true;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) EngineLoop.Message(b, e.functionName, null, false);
				else EngineLoop.Message(b, e.functionName, Argument(ps[0].ParameterType, e), true);
			}
			if (!received)
				Debug.LogError("'" + name + "' AnimationEvent '" + e.functionName + "' on animation '" + clip.name + "' has no receiver! Are you missing a component?");
		}

		static MethodInfo FindMethod(Type type, string method)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == method && mi.GetParameters().Length <= 1) return mi;
			return null;
		}

		static object Argument(Type t, AnimationEvent e)
		{
			if (t == typeof(AnimationEvent)) return e;
			if (t == typeof(float)) return e.floatParameter;
			if (t == typeof(int)) return e.intParameter;
			if (t == typeof(string)) return e.stringParameter;
			if (t.IsEnum) return Enum.ToObject(t, e.intParameter);
			if (typeof(Object).IsAssignableFrom(t)) return e.objectReferenceParameter;
			return null;
		}
	}
}
