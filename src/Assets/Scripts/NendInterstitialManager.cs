/*
 * Loads and shows an interstitial ad through the Nend plugin, using keys set in the Inspector.
 * InitInterstitial loads with the test key pair when testMode is set and with the Android pair
 * otherwise; ShowInterstitial asks the plugin to display the ad.
 */
using UnityEngine;

public class NendInterstitialManager : MonoBehaviour {

	//SDK Keys
	// Android
	public string API_KEY_ANDROID ; 
	public string SPOT_ID_ANDROID ; 
	// IPhone
	public string API_KEY_IOS ; 
	public string SPOT_ID_IOS ; 

	public string TEST_API_KEY ; 
	public string TEST_SPOT_ID ;  
	public bool testMode  ;
	
	
	// Use this for initialization
	public void InitInterstitial () {
		if (testMode) {
			Debug.Log ("NEND INIT");
			NendUnityPlugin.AD.NendAdInterstitial.Instance.Load (TEST_API_KEY, TEST_SPOT_ID);
		} else {
			NendUnityPlugin.AD.NendAdInterstitial.Instance.Load (API_KEY_ANDROID, SPOT_ID_ANDROID);
		}
	}
	
	public void ShowInterstitial(){
		NendUnityPlugin.AD.NendAdInterstitial.Instance.Show ();
	}
}
