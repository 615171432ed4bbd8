/*
 * Shares a screenshot and a completion summary through a tweet sharer, and grants one crystal for
 * the first completed share each day. A badge shows while the day's reward is still available.
 * Update rechecks it each minute, and the share callback grants the crystal, records the time and
 * saves.
 */
using UnityEngine;
using System.Collections;
using UnityTweetSharer;
using UnityEngine.UI;
using System;

public class TwitterButton : MonoBehaviour {

	private GameData gameData;
	public GameObject shareCrystalImgObj;

	// クリスタル報酬がなくて完了しているかどうか
	private bool crystalClaim;

	private float timer;

	/// <summary>
	/// The start.
	/// </summary>
	void Start () {
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		CheckCrystalClaim();
	}

	private void CheckCrystalClaim()
	{
		// lastShareCrystalDay holds the full time of the last reward. After a share at 15:00,
		// today's midnight is earlier, so no badge shows. The next day's midnight is later, so the
		// badge returns.
		if(DateTime.Now.Date > gameData.lastShareCrystalDay) {
			shareCrystalImgObj.SetActive(true);
			crystalClaim = true;
		} else {
			shareCrystalImgObj.SetActive(false);
			crystalClaim = false;
		}
	}

	void Update()
	{
		timer += Time.deltaTime;

		if(timer > 60) {
			timer = 0;
			CheckCrystalClaim();
		}
	}

	/// <summary>
	/// シェアボタンクリック
	/// </summary>
	public void Click_Share () {
		StartCoroutine("ShareProcess");
	}

	private IEnumerator ShareProcess()
	{
		if(GoogleAnalytics.instance) GoogleAnalytics.instance.LogEvent("メイン画面イベント", "Tweet");

		// ボタンSE
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

		// シェアメッセージの生成
		string msg = string.Empty;
		string path = string.Empty;
		string url = string.Empty;

		// 全アイテムコンプ率の計算
		float compCnt = 0;
		for (int i = 0; i < gameData.itemCompAry.Length; i++)
		{
			if (gameData.itemCompAry[i]) compCnt++;
		}
		// Items round down and endings round up: 1 of 3 gives 33 for items but 34 for endings.
		float itemComp = Mathf.FloorToInt(compCnt / gameData.itemCompAry.Length * 100);

		// エンディングコンプ率の計算
		compCnt = 0;
		for (int i = 0; i < gameData.unlockEndingData.Length; i++)
		{
			if (gameData.unlockEndingData[i]) compCnt++;
		}
		float endingComp = Mathf.CeilToInt(compCnt / gameData.unlockEndingData.Length * 100);

		Application.CaptureScreenshot("image.png");

		// The screenshot is written after the frame ends, so the wait gives it time to be written
		// before the file is handed to the sharer.
		yield return new WaitForSeconds(0.5f);

		// ツイッターへ
		path = Application.persistentDataPath + "/image.png";
		msg = Constant.TWTSTRING_MAIN1 + gameData.activeGirl.name + " |" +
			Constant.TWTSTRING_MAIN2 + endingComp + Constant.TWTSTRING_MAIN3 + Constant.TWTSTRING_MAIN4 + itemComp + Constant.TWTSTRING_MAIN5 + Constant.TWTSTRING2;

		url = Constant.TWITTER_URL_ANDROID;

		TweetSharer.Instance.Tweet(msg, Callback, url, path);
	}

	void Callback(TweetResult result)
	{
		// ツイート完了時はクリスタル報酬
		if( result == TweetResult.Done && crystalClaim ) {
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.CRYSTAL, 0.7f); 
			GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().ShowToast("クリスタルの原石を1個手に入れました");
			gameData.crystal += 1;
			// 最終報酬日を更新
			gameData.lastShareCrystalDay = DateTime.Now;
			gameData.Save();

			// クリスタルマークを非表示
			shareCrystalImgObj.SetActive(false);
			// 報酬フラグをfalse
			crystalClaim = false;
		}
	}
}
