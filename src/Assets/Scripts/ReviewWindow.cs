/*
 * Popup that asks the player to rate the app. Rating now opens the store page and grants two
 * crystals, declining hides the review button, and deferring just closes the popup. Each choice
 * that changes state saves through the shared GameData.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class ReviewWindow : MonoBehaviour {

	private GameData gamedata;
	private GameManager gameManager;

	private bool nowReviewFlg;


	void Awake()
	{
		this.name = "ReviewWindow";
		// Attaches under the popup container without keeping world position, so it lays out as a
		// UI child.
		this.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);

		// ゲームデータ取得
		gamedata = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

		gamedata.reviewViewFlg = true;

		// 解析
		if(GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("ReviewWindow");
	}


	/// <summary>
	/// 今すぐ評価へ進む
	/// </summary>
	public void SelectNowReview()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

		string url = string.Empty;
		url = Constant.REVIEW_URL_ANDROID;
		Application.OpenURL(url);

		this.transform.Find("btnNowReview").GetComponent<Button>().enabled = false;

		// The button is disabled, and nowReviewFlg inside the coroutine also blocks a second
		// grant.
		StartCoroutine("AddReviewCrystal");
	}

	/// <summary>
	/// クリスタルプレゼント
	/// </summary>
	/// <returns>The review crystal.</returns>
	private IEnumerator AddReviewCrystal()
	{
		if (!nowReviewFlg) 
		{
			nowReviewFlg = true;
			// The waits spread out the sound, crystal and toast, and the window is destroyed only
			// after saving.
			yield return new WaitForSeconds(0.3f);
			gamedata.crystal += 2;
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.CRYSTAL, 0.7f);
			yield return new WaitForSeconds(1.0f);
			gameManager.ShowToast("クリスタルの原石を2個取得しました");
			gamedata.reviewFlg = true;
			FadeReviewButton();
			gamedata.Save();

			Destroy(this.gameObject);
		}
	}
		

	/// <summary>
	/// 後で評価へ進む
	/// </summary>
	public void SelectAfterReview()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		// Closes without setting reviewFlg, so the review button stays available.
		Destroy(this.gameObject);
	}


	/// <summary>
	/// 評価選択なし
	/// </summary>
	public void SelectNoReview()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

		gamedata.reviewFlg = true;
		FadeReviewButton();

		gamedata.Save();

		Destroy(this.gameObject);
	}

	/// <summary>
	/// Fades the review button.
	/// </summary>
	private void FadeReviewButton()
	{
		// GameObject.Find only finds active objects, so btnReview must be active in the scene.
		GameObject.Find("btnReview").SetActive(false);
	}
}
