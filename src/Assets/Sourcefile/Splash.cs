/*
 * Plays the startup splash over the title screen and then hands control to it. It parents itself
 * to the Canvas. A single coroutine fades the logo in and out, fades the logo background out,
 * holds the attention notice and then fades it out. It then calls TitleManager.StartInit on the
 * Canvas and destroys itself. Each fade is a 2 s linear iTween whose update callback sets one
 * element's alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Splash : MonoBehaviour {

	//// Editor Settings

	public GameObject logoSet;
	public GameObject logoBg;
	public GameObject logo;
	public GameObject attentionSet;

	//// Methods

	void Awake () {
		// Passing false keeps the prefab's local layout instead of its world position.
		transform.SetParent (GameObject.Find ("Canvas").transform, false);
	}

	// Use this for initialization
	void Start () {
		StartCoroutine (ViewLogoSplash ());
	}

	/// <summary>
	/// 製作会社ロゴ表示
	/// </summary>
	private IEnumerator ViewLogoSplash () {
		/// 画面1表示
		Hashtable logoHash = new Hashtable ();
		logoHash.Add ("from", 0.0f);
		logoHash.Add ("to", 1.0f);
		logoHash.Add ("time", 2.0f);
		logoHash.Add ("onupdate", "SplashLogo");
		logoHash.Add ("easetype", iTween.EaseType.linear);
		iTween.ValueTo (gameObject, logoHash);
		// Timeline: logo in 0–2 s, logo out 2–4 s, background out 4–6 s, attention held 6–8 s,
		// attention out 8–10 s. Each wait equals its tween time, so the steps never overlap.
		yield return new WaitForSeconds (2.0f);

		/// 画面1消去
		logoHash = new Hashtable ();
		logoHash.Add ("from", 1.0f);
		logoHash.Add ("to", 0.0f);
		logoHash.Add ("time", 2.0f);
		logoHash.Add ("onupdate", "SplashLogo");
		logoHash.Add ("easetype", iTween.EaseType.linear);
		iTween.ValueTo (gameObject, logoHash);
		yield return new WaitForSeconds (2.0f);

		/// 背景消去
		logoHash = new Hashtable ();
		logoHash.Add ("from", 1.0f);
		logoHash.Add ("to", 0.0f);
		logoHash.Add ("time", 2.0f);
		logoHash.Add ("onupdate", "SplashLogoBg");
		logoHash.Add ("easetype", iTween.EaseType.linear);
		iTween.ValueTo (gameObject, logoHash);
		yield return new WaitForSeconds (2.0f);
		logoSet.SetActive (false);

		yield return new WaitForSeconds (2.0f);

		//	アテンション消去
		logoHash = new Hashtable ();
		logoHash.Add ("from", 1.0f);
		logoHash.Add ("to", 0.0f);
		logoHash.Add ("time", 2.0f);
		logoHash.Add ("onupdate", "SplashAttention");
		logoHash.Add ("easetype", iTween.EaseType.linear);
		iTween.ValueTo (gameObject, logoHash);
		yield return new WaitForSeconds (2.0f);
		attentionSet.SetActive (false);

		GameObject.Find("Canvas").GetComponent<TitleManager>().StartInit();

		Destroy (gameObject);
	}

	//// Action

	// だんだんロゴを表示する
	void SplashLogo(float value) {
		logo.GetComponent<Image> ().color = new Color (1f, 1f, 1f,value);
	}

	void SplashLogoBg(float value) {
		logoBg.GetComponent<Image> ().color = new Color (1f, 1f, 1f,value);
	}

	// だんだんアテンションを表示する
	void SplashAttention(float value) {
		// Both children are looked up by name on every update. The text is tinted black while the
		// image stays white.
		GameObject attentionImage = attentionSet.transform.Find("bg").gameObject;
		GameObject attentionText = attentionSet.transform.Find ("Text").gameObject;
		attentionImage.GetComponent<Image> ().color = new Color (1f, 1f, 1f,value);
		attentionText.GetComponent<Text> ().color = new Color (0f, 0f, 0f,value);
	}
}
