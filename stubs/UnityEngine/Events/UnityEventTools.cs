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

		// ---- listeners with an argument fixed in the inspector ----
		public static void AddBoolPersistentListener(UnityEventBase unityEvent, UnityAction<bool> call, bool argument)
		{
			unityEvent.AddPersistent(call, PersistentListenerMode.Bool);
			unityEvent.LastPersistent.boolArgument = argument;
		}
		public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument)
		{
			unityEvent.AddPersistent(call, PersistentListenerMode.Int);
			unityEvent.LastPersistent.intArgument = argument;
		}
		public static void AddObjectPersistentListener<T>(UnityEventBase unityEvent, UnityAction<T> call, T argument) where T : UnityEngine.Object
		{
			unityEvent.AddPersistent(call, PersistentListenerMode.Object);
			unityEvent.LastPersistent.objectArgument = argument;
		}
	}
}
