/*
 * Title screen controller. Awake fixes the frame rate and the version label. Start plays the title
 * music, loads GameData, initialises ads, starts a background present check, and then either
 * spawns the splash or, in test mode, initialises the title at once. StartInit fades out the start
 * filter and begins the start-image blink. The network coroutines compare a downloaded file's
 * first line with a value kept in PlayerPrefs and open the present or news window only when the
 * two differ.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// アクション「ねぇ　あそんで」 タイトル画面
/// </summary>
public class TitleManager : MonoBehaviour {

	public Image startImg;

	public bool testFlg;
	public GameObject InfoWindowPref;
	private string titleNewInfoFile;
	private string titleNewInfoUrlFile;
	public Text versionTxt;

	private string titlePresentFile;
	private bool presentDataFlg;

	public GameObject PresentWindowPref;
	public GameObject transferWindowPref;
	public GameObject splashSetPref;
	public GameObject startFilter;

	private string START_NEWINFO_SAVEFILE = "startnewinfo";
	private string START_PRESENT_SAVEFILE = "presentInfo";

	void Awake () {
		// vSync is turned off so that targetFrameRate takes effect; the screen is kept awake.
		QualitySettings.vSyncCount = 0;	//標準
		Application.targetFrameRate = 30; 		//30FPS
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		versionTxt.text = "v" + Application.version;
	}

	// Use this for initialization
	void Start () {
		SoundManager.Instance.PlayBGM (SoundManager.ENUM_BGM.TITLE, 0.6f, true);
		// The scene must contain objects tagged GameData and AdManager.
		GameData gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData> ();
		gameData.Load ();

		GameObject.FindGameObjectWithTag ("AdManager").GetComponent<AdController> ().InitAd ();

		if(CheckTitlePresent()) {
		} else {
			ShowStartInfo();
		}
		// Without test mode, StartInit runs later, when the splash finishes its sequence and calls
		// it.
		if (!testFlg) {
			Instantiate (splashSetPref);
		} else {
			StartInit ();
		}
	}

	/// <summary>
	/// タイトル初期化
	/// </summary>
	public void StartInit () {

		//黒幕ビルトアウト
		Hashtable filterHash = new Hashtable ();
		filterHash.Add ("from", 1.0f);
		filterHash.Add ("to", 0.0f);
		filterHash.Add ("time", 1f);
		filterHash.Add ("onupdate", "FadeFilter");
		filterHash.Add ("oncompletetarget", gameObject);
		// When the 1 s fade ends, the filter is deactivated so it is no longer drawn.
		filterHash.Add ("oncomplete", "DestroyFilter");
		iTween.ValueTo(gameObject, filterHash);

		//スタート画像ブリンク開始
		Hashtable startBlink = new Hashtable ();
		startBlink.Add ("from", 1.0f);
		startBlink.Add ("to", 0.0f);
		startBlink.Add ("time", 1.0f);
		// pingPong makes the start image go 1→0 and then 0→1, 1 s each way, repeating for as long
		// as the tween lives.
		startBlink.Add ("looptype", iTween.LoopType.pingPong);
		startBlink.Add ("onupdate", "BlinkStartImg");
		startBlink.Add ("easetype", iTween.EaseType.linear);
		iTween.ValueTo (gameObject, startBlink);

		ViewStartInfo ();
	}

	//GoogleAnalyticsトラッキング
	private void ViewStartInfo () {
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen ("Title");
		}
	}

	
	// Update is called once per frame
	void Update () {
		if(!Input.GetKey (KeyCode.Escape) && Input.GetKey (KeyCode.Menu)){
		}
	}

	//GUIのスタート画像をブリンクさせる
	void BlinkStartImg(float value)
	{
		startImg.color = new Color(1f, 1f, 1f,value);
	}

	/// <summary>
	/// スタートボタン（スラッシュ到着ポイントへシーン移行）
	/// </summary>
	public void PushStart () {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		SceneManager.LoadScene ("Loading");
	}

	private bool CheckTitlePresent () {
		presentDataFlg = false;

		titlePresentFile = Constant.TITLE_NEW_PRESENT_ANDROID;
		// The string form of StartCoroutine passes the file URL as the single argument. The
		// download result arrives only after this method has returned.
		StartCoroutine ("GetPresentForNetwork", titlePresentFile);

		return true;
	}

	public void ShowStartInfo () {
		Debug.Log("ShowStartInfo");
		titleNewInfoFile = Constant.TITLE_NEW_INFO_ANDROID;
		titleNewInfoUrlFile = Constant.TITLE_NEW_URL_ANDROID;
		StartCoroutine ("GetInfoForNetwork", titleNewInfoFile);
	}

	private IEnumerator GetPresentForNetwork (string presentFile) {
		//情報取得
		WWW www = new WWW(presentFile);
		yield return www;

		string newPresentVersion = string.Empty;
		bool newPresentFlg = true;
		if(!String.IsNullOrEmpty(www.error)) {
			//非表示
			newPresentFlg = false;
		}

		if (newPresentFlg) {
			if ((www.text == null) || (www.text.Trim () == string.Empty)) {
				//非表示
				newPresentFlg = false;
				yield break;
			}
			newPresentFlg = true;

			string [] newPresentStringArray = www.text.Split(new char[]{'\n'});
			newPresentVersion = newPresentStringArray[0];
			// Both sides are trimmed, so stray spaces or a trailing carriage return do not count
			// as a change. Example: stored v2 with a first line of v3 opens the present window; a
			// matching tag opens nothing.
			if (newPresentStringArray[0].Trim() != PlayerPrefs.GetString(START_PRESENT_SAVEFILE, string.Empty).Trim()) {
				ShowPresentInfo ();
			}
		}
	}

	private IEnumerator GetInfoForNetwork (string newInfoFileUrl) {
		//情報取得
		WWW www = new WWW(newInfoFileUrl);
		yield return www;

		string newInfoVersion = string.Empty;
		bool newInfoFlg = true;
		if(!String.IsNullOrEmpty(www.error)) {
			//非表示
			newInfoFlg = false;
		}

		if (newInfoFlg) {
			if ((www.text == null) || (www.text.Trim () == string.Empty)) {
				//非表示
				newInfoFlg = false;
				yield break;
			}
			newInfoFlg = true;

			string [] newInfoStringArray = www.text.Split(new char[]{'\n'});
			newInfoVersion = newInfoStringArray[0];
			// The comparison is untrimmed, against the tag TitleInfoWindow stores from this same
			// first line. Once the window has saved that tag, the next launch finds the two equal
			// and skips the window.
			if (newInfoStringArray[0] != PlayerPrefs.GetString(START_NEWINFO_SAVEFILE, string.Empty)) {
				ShowStartNewInfo ();
			}
		}
	}

	private void ShowStartNewInfo () {
		Instantiate (InfoWindowPref);
	}

	private void ShowPresentInfo () {
		Instantiate (PresentWindowPref);
	}

	/// <summary>
	/// Transferボタン（データ引き継ぎポップアップ表示）
	/// </summary>
	public void OnClickTransfer () {
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.SELECT, 0.7f);
		Instantiate (transferWindowPref);
	}

	/// <summary>
	/// 開発時用、テスト画面へジャンプ
	/// </summary>
	public void PushDebug() {
		SceneManager.LoadScene ("DebugScene");
	}

	private void DestroyFilter()
	{
		startFilter.SetActive (false);
	}

	void FadeFilter(float value)
	{
		startFilter.GetComponent<Image> ().color = new Color(1f, 1f, 1f,value);
	}
}
