// Stand-in for the Google Analytics plug-in's GoogleAnalytics component: screens and events are written to the log instead of being sent.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	static GoogleAnalytics s_Instance;

	/// <summary>The tracker: the one a scene holds if any, else one kept outside the scenes (so it is never missing).</summary>
	public static GoogleAnalytics instance
	{
		get
		{
			if (s_Instance == null)
			{
				GameObject holder = EngineLoop.NewPrefab("GoogleAnalytics");
				s_Instance = holder.AddComponent<GoogleAnalytics>();
			}
			return s_Instance;
		}
	}

	void Awake()
	{
		s_Instance = this;
	}

	void OnDestroy()
	{
		if (s_Instance == this) s_Instance = null;
	}

	public void LogScreen(string title)
	{
		Debug.Log("GoogleAnalytics: screen " + title);
	}

	public void LogEvent(string eventCategory, string eventAction)
	{
		Debug.Log("GoogleAnalytics: event " + eventCategory + " / " + eventAction);
	}
}
