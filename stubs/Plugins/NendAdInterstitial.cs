// Stand-in for the nend ad plug-in (NendUnityPlugin.AD.NendAdInterstitial): no ad is loaded or shown; each call is written to the log and
// the ads asked for are counted.
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAdInterstitial
	{
		static NendAdInterstitial s_Instance;
		string m_SpotId;
		/// <summary>How many ads were asked for.</summary>
		public static int shownCount;

		public static NendAdInterstitial Instance
		{
			get
			{
				if (s_Instance == null) s_Instance = new NendAdInterstitial();
				return s_Instance;
			}
		}

		public void Load(string apiKey, string spotId)
		{
			m_SpotId = spotId;
			Debug.Log("Nend: interstitial load (api key " + apiKey + ", spot " + spotId + ")");
		}

		public void Show()
		{
			shownCount++;
			Debug.Log("Nend: interstitial show" + (m_SpotId == null ? " (nothing loaded)" : " (spot " + m_SpotId + ")") + ": no ad is shown");
		}
	}
}
