// Stand-in for UnityEngine.Camera: screen and world share one plain coordinate space here, so points pass through unchanged.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		static Camera s_Default;

		/// <summary>The camera of the object tagged "MainCamera", else a default one outside the scenes.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				if (s_Default == null)
				{
					GameObject go = EngineLoop.NewPrefab("Main Camera");
					go.tag = "MainCamera";
					s_Default = go.AddComponent<Camera>();
				}
				return s_Default;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}
}
