/*
 * Plays Unity Ads rewarded videos for two rewards: one opens a window on the adventure result
 * screen, the other a reward window in the crystal shop. Each Show method attaches its own
 * callback. Only a Finished result grants a reward, while Skipped and Failed only log.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour {
	
	public string zoneId;
	
	public void ShowUnityAdsAdvWUp ()
	{
		if (string.IsNullOrEmpty(zoneId))         // Leaving zoneId empty results in pulling default ad
		{
			// The null is written back to the field, so later calls see null, which IsNullOrEmpty
			// still catches.
			zoneId = null;
		}
		
		// When no ad is ready, nothing is shown and no callback runs, so no reward is given.
		if (Advertisement.IsReady(zoneId))
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResultAdvWUP;
			Advertisement.Show (zoneId, options);
		}
	}
	
	public void ShowUnityAdsCrystal ()
	{
		if (string.IsNullOrEmpty(zoneId))         // Leaving zoneId empty results in pulling default ad
		{
			zoneId = null;
		}
		
		if (Advertisement.IsReady(zoneId))
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResultCrystal;
			Advertisement.Show (zoneId, options);
		}
	}
	
	private void HandleShowResultAdvWUP (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("Video completed. User rewarded ");
			// Find returns null if the result window is no longer in the scene, and GetComponent
			// would then throw.
			AdventureResult advResultAct = GameObject.Find ("AdventureResultWindow").GetComponent<AdventureResult>();
			advResultAct.ShowWUPWindow();
			break;
		case ShowResult.Skipped:
			Debug.LogWarning ("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("Video failed to show.");
			break;
		}
	}
	
	private void HandleShowResultCrystal (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("Video completed. User rewarded ");
			GameObject.Find (Constant.GO_MAIN_CRYSTALSHOP).GetComponent<CrystalShop>().ShowCrystalRewardWindow();
			break;
		case ShowResult.Skipped:
			Debug.LogWarning ("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("Video failed to show.");
			break;
		}
	}
}
