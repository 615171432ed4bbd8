// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners (AddListener) and the persistent listeners
// the editor stores in the scene (target object + method name + optional argument), which Instantiate copies and remaps.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	/// <summary>How a persistent call is made: with the event's own arguments, none, or the stored argument.</summary>
	public enum PersistentListenerMode { EventDefined, Void, Object, Int, Float, String, Bool }

	/// <summary>One listener set in the inspector: serialized with the event, so Instantiate copies it and remaps target.</summary>
	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string methodName;
		public PersistentListenerMode mode = PersistentListenerMode.EventDefined;
		public Object objectArgument;
		public int intArgument;
		public float floatArgument;
		public string stringArgument;
		public bool boolArgument;

		internal object[] Arguments(object[] eventArgs)
		{
			switch (mode)
			{
				case PersistentListenerMode.Void: return new object[0];
				case PersistentListenerMode.Object: return new object[] { objectArgument };
				case PersistentListenerMode.Int: return new object[] { intArgument };
				case PersistentListenerMode.Float: return new object[] { floatArgument };
				case PersistentListenerMode.String: return new object[] { stringArgument };
				case PersistentListenerMode.Bool: return new object[] { boolArgument };
				default: return eventArgs;
			}
		}

		/// <summary>Calls target.methodName (any visibility) with the arguments of its mode; a missing target is skipped as in Unity.</summary>
		internal void Invoke(object[] eventArgs)
		{
			if (target == null || string.IsNullOrEmpty(methodName)) return;
			object[] args = Arguments(eventArgs);
			MethodInfo m = FindMethod(target.GetType(), methodName, args);
			if (m == null)
			{
				Debug.LogError("Invalid method " + methodName + " on " + target.name + " (" + target.GetType().Name + ") for a persistent listener");
				return;
			}
			try
			{
				m.Invoke(target, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		static MethodInfo FindMethod(Type type, string name, object[] args)
		{
			for (Type t = type; t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && Fits(m.GetParameters(), args)) return m;
			return null;
		}

		static bool Fits(ParameterInfo[] ps, object[] args)
		{
			if (ps.Length != args.Length) return false;
			for (int i = 0; i < ps.Length; i++)
			{
				Type p = ps[i].ParameterType;
				if (args[i] == null ? p.IsValueType : !p.IsInstanceOfType(args[i])) return false;
			}
			return true;
		}
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		[SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		/// <summary>Removes the listeners added from scripts; those set in the inspector stay, as in Unity.</summary>
		public abstract void RemoveAllListeners();

		/// <summary>Persistent calls first, then the runtime listeners (a snapshot: listeners added meanwhile wait for the next Invoke).</summary>
		internal void InvokeAll(List<Delegate> runtime, object[] args, Action<Delegate> call)
		{
			foreach (PersistentCall p in m_PersistentCalls.ToArray()) p.Invoke(args);
			foreach (Delegate d in runtime.ToArray()) call(d);
		}

		internal void AddPersistent(Delegate call, PersistentListenerMode mode)
		{
			Object target = call == null ? null : call.Target as Object;
			if (target == null || call.Method.IsStatic)
				throw new ArgumentException("Could not register callback " + (call == null ? "null" : call.Method.Name) + ". The class " + (call == null || call.Target == null ? "(static)" : call.Target.GetType().Name) + " does not derive from UnityEngine.Object");
			PersistentCall p = new PersistentCall();
			p.target = target;
			p.methodName = call.Method.Name;
			p.mode = mode;
			m_PersistentCalls.Add(p);
		}
		internal PersistentCall LastPersistent { get { return m_PersistentCalls[m_PersistentCalls.Count - 1]; } }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		[NonSerialized] readonly List<Delegate> m_Calls = new List<Delegate>();

		public void AddListener(UnityAction call) { m_Calls.Add(call); }
		public override void RemoveAllListeners() { m_Calls.Clear(); }
		public void Invoke() { InvokeAll(m_Calls, new object[0], d => ((UnityAction)d)()); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		[NonSerialized] readonly List<Delegate> m_Calls = new List<Delegate>();

		public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
		public override void RemoveAllListeners() { m_Calls.Clear(); }
		public void Invoke(T0 arg0) { InvokeAll(m_Calls, new object[] { arg0 }, d => ((UnityAction<T0>)d)(arg0)); }
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		[NonSerialized] readonly List<Delegate> m_Calls = new List<Delegate>();

		public void AddListener(UnityAction<T0, T1> call) { m_Calls.Add(call); }
		public override void RemoveAllListeners() { m_Calls.Clear(); }
		public void Invoke(T0 arg0, T1 arg1) { InvokeAll(m_Calls, new object[] { arg0, arg1 }, d => ((UnityAction<T0, T1>)d)(arg0, arg1)); }
	}
}
