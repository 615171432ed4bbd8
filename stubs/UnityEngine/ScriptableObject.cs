// Stand-in for UnityEngine.ScriptableObject: a data asset outside any scene. CreateInstance runs its Awake and OnEnable as Unity does.
using System;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Creates an instance by type, then calls the most derived parameterless Awake and OnEnable,
	/// logging what they throw; abstract or other types give null.
	/// </summary>
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			if (!typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("Instance of " + type.Name + " couldn't be created because it is not a ScriptableObject or is abstract.");
				return null;
			}
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.Message("Awake");
			so.Message("OnEnable");
			return so;
		}

		void Message(string method)
		{
			for (Type t = GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null) continue;
				try
				{
					m.Invoke(this, null);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
				}
				return;
			}
		}
	}
}
