// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is shown; Show reports at once the result a test set (Finished by default).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>What every Show reports; a test may set Skipped or Failed.</summary>
		public static ShowResult TestResult = ShowResult.Finished;
		/// <summary>Whether an ad is ready to show; a test may set false.</summary>
		public static bool TestReady = true;
		/// <summary>How many ads were shown.</summary>
		public static int shownCount;

		public static bool IsReady(string zoneId) { return TestReady; }

		public static void Show(string zoneId, ShowOptions options)
		{
			shownCount++;
			Debug.Log("Advertisement.Show " + (zoneId ?? "(default zone)") + ": " + TestResult);
			if (options != null && options.resultCallback != null) options.resultCallback(TestResult);
		}
	}
}
