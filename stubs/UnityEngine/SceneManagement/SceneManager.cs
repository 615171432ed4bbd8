// Stand-in for UnityEngine.SceneManagement: scenes are builders registered by the host under the names the game loads.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
		static readonly List<string> s_Order = new List<string>();
		static string s_Active = "";
		static string s_Pending;

		/// <summary>Registers the builder of a scene (what the editor's scene file holds). The first registered is index 0.</summary>
		public static void Register(string name, Action build)
		{
			if (!s_Builders.ContainsKey(name)) s_Order.Add(name);
			s_Builders[name] = build;
		}

		public static Scene GetActiveScene() { return new Scene { name = s_Active }; }
		public static void LoadScene(int index) { LoadScene(s_Order[index]); }
		/// <summary>Loads at the end of the current frame, as Unity does.</summary>
		public static void LoadScene(string name)
		{
			if (s_Builders.ContainsKey(name)) s_Pending = name;
			else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
		}

		internal static bool TakePending(out string name)
		{
			name = s_Pending;
			s_Pending = null;
			return name != null;
		}

		/// <summary>Destroys every object but those kept with DontDestroyOnLoad, then builds the scene.</summary>
		internal static void Load(string name)
		{
			EngineLoop.UnloadScene();
			s_Active = name;
			EngineLoop.BeginBatch();
			try
			{
				s_Builders[name]();
			}
			finally
			{
				EngineLoop.EndBatch();
			}
		}
	}
}
