// Stand-in for UnityEditor.Events.UnityEventTools: what the inspector does when a listener is set on an event,
// for the scene builders (the delegate's target must be a UnityEngine.Object; its method is stored by name).
using System;
using UnityEngine.Events;

namespace UnityEditor.Events
{
	public static class UnityEventTools
	{
		/// <summary>A listener that takes no argument.</summary>
		public static void AddPersistentListener(UnityEventBase unityEvent, UnityAction call) { unityEvent.AddPersistent(call, PersistentListenerMode.Void); }
		/// <summary>A listener that takes the event's own (dynamic) argument.</summary>
		public static void AddPersistentListener<T0>(UnityEvent<T0> unityEvent, UnityAction<T0> call) { unityEvent.AddPersistent(call, PersistentListenerMode.EventDefined); }
		public static void AddPersistentListener<T0, T1>(UnityEvent<T0, T1> unityEvent, UnityAction<T0, T1> call) { unityEvent.AddPersistent(call, PersistentListenerMode.EventDefined); }
		public static void AddVoidPersistentListener(UnityEventBase unityEvent, UnityAction call) { AddPersistentListener(unityEvent, call); }

		// ---- listeners with an argument fixed in the inspector ----
		public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument)
		{
			unityEvent.AddPersistent(call, PersistentListenerMode.Int);
			unityEvent.LastPersistent.intArgument = argument;
		}
		public static void AddFloatPersistentListener(UnityEventBase unityEvent, UnityAction<float> call, float argument)
		{
			unityEvent.AddPersistent(call, PersistentListenerMode.Float);
			unityEvent.LastPersistent.floatArgument = argument;
		}
		public static void AddStringPersistentListener(UnityEventBase unityEvent, UnityAction<string> call, string argument)
		{
			unityEvent.AddPersistent(call, PersistentListenerMode.String);
			unityEvent.LastPersistent.stringArgument = argument;
		}
		public static void AddBoolPersistentListener(UnityEventBase unityEvent, UnityAction<bool> call, bool argument)
		{
			unityEvent.AddPersistent(call, PersistentListenerMode.Bool);
			unityEvent.LastPersistent.boolArgument = argument;
		}
		public static void AddObjectPersistentListener<T>(UnityEventBase unityEvent, UnityAction<T> call, T argument) where T : UnityEngine.Object
		{
			unityEvent.AddPersistent(call, PersistentListenerMode.Object);
			unityEvent.LastPersistent.objectArgument = argument;
		}

		public static void RemovePersistentListener(UnityEventBase unityEvent, int index) { unityEvent.RemovePersistent(index); }
	}
}
