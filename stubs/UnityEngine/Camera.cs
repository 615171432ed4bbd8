// Stand-in for UnityEngine.Camera: an orthographic camera looking down z, its view centred on its position, showing
// 2 * orthographicSize world units over the screen's height. The default camera (no "MainCamera" in the scene) shows
// the world one unit a pixel from the screen's corner, as a screen space overlay canvas is laid out.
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
					s_Default.orthographicSize = Screen.height / 2f;
					go.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
				}
				return s_Default;
			}
		}

		/// <summary>Half the height of the view, in world units.</summary>
		public float orthographicSize = 5f;

		/// <summary>A screen point (pixels; z is the distance in front of the camera) in the world.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float k = 2f * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * k, c.y + (position.y - Screen.height / 2f) * k, c.z + position.z);
		}

		/// <summary>A world point on the screen (pixels; z its distance in front of the camera).</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float k = 2f * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) / k + Screen.width / 2f, (position.y - c.y) / k + Screen.height / 2f, position.z - c.z);
		}
	}
}
