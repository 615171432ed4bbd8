/*
 * Shows a ten-cell login bonus calendar once per day, walks a character to today's cell, grants
 * the day's reward, and then waits for two taps. Start ends at once if today is already recorded.
 * The coroutine builds today's panel and calls SetBonusData, which adds the reward, records the
 * date, increments loginCount and saves; every later lookup by loginCount therefore reads the next
 * day's entry. tapFlg gates the button: at 0 taps are ignored, at 1 a tap shows tomorrow's panel,
 * and at 2 a tap calls MoveToMain and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BonusImage : MonoBehaviour
{
	public void PlaySE()
	{
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.PIKO, 0.7f);
	}
}

/// <summary>
/// ログインボーナス処理
/// </summary>
public class LoginBonus : MonoBehaviour {
	/// <summary>
	/// Cells per calendar page; both the page start and the character's cell are derived from
	/// loginCount using this value.
	/// </summary>
	private const int LOGINBONUS_IN_DISPLAYCOUNT = 10;

	private const string DIR_LOGINBONUS_ICON = "LoginBonus/";
	private const string FILE_LOGINBONUS_CRYSTAL = "crystal";
	private const string FILE_LOGINBONUS_GOLD = "gold";
	private const string FILE_LOGINBONUS_TICKET = "ticket";
	
	GameData gameData;
	bool animationEndFlg;
	public Image taptonext;
	public GameObject[] loginBonus;
	public LoginBonusData logboData;		// ファイルから取得したデータ
	public Transform panelBase;
	public GameObject panelPref;
	public GameObject charaObj;

	private int tapFlg;
	private int charaStartPosiNo;
	/// <summary>
	/// Local positions of the ten cells, with the top row at indices 0 to 4 and the bottom row at 5
	/// to 9; index n is where the character stands on cell n.
	/// </summary>
	private Vector2[] charaPoint = {
		new Vector2(-192.8f, 147.6f),
		new Vector2(-100.0f, 131.4f),
		new Vector2(-4.4f  , 146.9f),
		new Vector2(89.3f  , 132.8f),
		new Vector2(185.9f , 147.3f),
		new Vector2(-191.0f, -24.3f),
		new Vector2(-100.0f, -38.7f),
		new Vector2(-2.8f  , -24.0f),
		new Vector2(89.4f  , -38.7f),
		new Vector2(187.0f , -24.3f)
	};
	/// <summary>
	/// Off-screen points: 0 is left of the top row, 1 right of the top row, and 2 left of the
	/// bottom row.
	/// </summary>
	private Vector2[] charaOutPoint = {
		new Vector2(-297, 127.0f),
		new Vector2(287.2f, 129.5f),
		new Vector2(-287, -47.0f),
		new Vector2(278.1f, -42.4f)
	};

	void Awake()
	{
		// わかりやすいように名前を変更する
		name = "LoginBonusSet";

		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();

		// このボーナスキャンパスの子にする。
		transform.SetParent(GameObject.Find("Canvas").transform,false);

	}
	
	// Use this for initialization
	void Start () {
		// すでに日付が記録されていたら
		if(System.DateTime.Today <= gameData.loginLastDate) {
			// SetBonusData stores today's date in loginLastDate, so a second launch on the same
			// day ends here.
			EndLoginBonus ();
			return;
		}
		
		// ログインボーナスの画面を作る
		MakeLoginBonusField();

		// ログインボーナスのアニメーション
		StartCoroutine(AnimationLoginBonus());
	}
	
	/// <summary>
	/// カレンダーを作成する
	/// </summary>
	private void MakeLoginBonusField()
	{
		// 表示するテキスト
		string bonusText = string.Empty;
		//現在のログイン数
		int iCnt = Mathf.FloorToInt( gameData.loginCount / (float)LOGINBONUS_IN_DISPLAYCOUNT ) * LOGINBONUS_IN_DISPLAYCOUNT;

		//ログイン数をGA記録
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogEvent("LoginBonus",gameData.loginCount.ToString ());
		}

		//ログインゲット済み表示
		charaStartPosiNo = gameData.loginCount % LOGINBONUS_IN_DISPLAYCOUNT;
		
		// ログインボーナス記載
		for(int i = 0;i < LOGINBONUS_IN_DISPLAYCOUNT;i++) {
			Text getText = loginBonus[i].GetComponentInChildren<Text>();
			Image getImage = loginBonus[i].GetComponentInChildren<Image>();
			//既読表示の場合
			if(i < charaStartPosiNo) {
				getImage.enabled = false;
				bonusText = "\r\n" + logboData.sheets[0].list[iCnt+i].loginDay  + "日目";
				
			} else {
				// アイコンのパスを設定
				getImage.sprite = GetLoginBonusSprite(logboData.sheets[0].list[iCnt+i].bonus);
				// 個数を作る
				bonusText = logboData.sheets[0].list[iCnt+i].quantity + logboData.sheets[0].list[iCnt+i].unit;
				// 使われている日と同じくしておく
				bonusText = bonusText + "\r\n" + logboData.sheets[0].list[iCnt+i].loginDay + "日目";
			}
			getText.text = bonusText;
		}
		// With no cell collected on this page, the character waits off-screen to the left;
		// otherwise it stands on the last collected cell.
		if(charaStartPosiNo == 0)
		{
			charaObj.transform.localPosition = charaOutPoint[0];
		}else{
			charaObj.transform.localPosition = charaPoint[charaStartPosiNo - 1];
		}
	}
	
	/// <summary>
	/// ボーナスのスプライトを返す
	/// </summary>
	/// <returns>ボーナスのスプライト</returns>
	/// <param name="bonusImageStr">ボーナス名</param>
	private Sprite GetLoginBonusSprite(string bonusImageStr)
	{
		// 返す値
		Sprite newSprite = null;

		// 場合分け
		switch(bonusImageStr) 
		{
			case FILE_LOGINBONUS_CRYSTAL:
			newSprite = Resources.Load<Sprite>(DIR_LOGINBONUS_ICON + FILE_LOGINBONUS_CRYSTAL);
				break;
			case FILE_LOGINBONUS_GOLD:
				newSprite = Resources.Load<Sprite>(DIR_LOGINBONUS_ICON + FILE_LOGINBONUS_GOLD);
				break;
			case FILE_LOGINBONUS_TICKET:
				newSprite = Resources.Load<Sprite>(DIR_LOGINBONUS_ICON + FILE_LOGINBONUS_TICKET);
				break;
		}

		return newSprite;
	}
	
	/// <summary>
	/// 受付嬢の動作
	/// </summary>
	private IEnumerator AnimationLoginBonus()
	{
		yield return new WaitForSeconds(1);
		charaObj.GetComponent<LoginBonusChara> ().ChangeStatus (LoginBonusChara.CHARA_ACTION.WALK);

		// Cell 5 starts the bottom row, so rather than crossing the grid the character exits right
		// of cell 4, jumps to the left of the bottom row and walks in, taking 0.5 s for each move.
		if(charaStartPosiNo == 5)
		{
			Hashtable hash = new Hashtable();
			hash.Add("x", charaOutPoint[1].x);
			hash.Add("y", charaOutPoint[1].y);
			hash.Add("time", 0.5f);
			hash.Add("islocal", true);
			hash.Add("easetype", iTween.EaseType.linear);
			iTween.MoveTo (charaObj,hash);
			
			yield return new WaitForSeconds(0.5f);
			charaObj.transform.localPosition = charaOutPoint[2];

			Hashtable hash2 = new Hashtable();
			hash2.Add("x", charaPoint[charaStartPosiNo].x);
			hash2.Add("y", charaPoint[charaStartPosiNo].y);
			hash2.Add("time", 0.5f);
			hash2.Add("islocal", true);
			hash2.Add("easetype", iTween.EaseType.linear);
			iTween.MoveTo (charaObj,hash2);
			
			yield return new WaitForSeconds(1);
		} else {
			Hashtable hash = new Hashtable();
			hash.Add("x", charaPoint[charaStartPosiNo].x);
			hash.Add("y", charaPoint[charaStartPosiNo].y);
			hash.Add("time", 1.0f);
			hash.Add("islocal", true);
			hash.Add("easetype", iTween.EaseType.linear);
			iTween.MoveTo (charaObj,hash);

			// In both branches the wait outlasts the tween, so the move has finished before the
			// sparkle starts.
			yield return new WaitForSeconds(1.5f);
		}


		//落ち着いて「キラキラ」アニメーション
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.KIRAKIRA, 0.7f);
		// The cell needs a child named itemImg with an Animator that has a Get trigger; if there
		// is none, Transform.Find returns null and this line throws.
		GameObject targetItemImg = loginBonus[charaStartPosiNo].transform.Find("itemImg").gameObject;
		targetItemImg.GetComponent<Animator>().SetTrigger("Get");
		charaObj.GetComponentInChildren<ParticleSystem>().Play();
		charaObj.GetComponent<LoginBonusChara> ().ChangeStatus (LoginBonusChara.CHARA_ACTION.STOP);

		yield return new WaitForSeconds(1);
		charaObj.GetComponent<LoginBonusChara> ().ChangeStatus (LoginBonusChara.CHARA_ACTION.BANZAI);

		//今回貰えるものパネル作成
		GameObject panelObj = Instantiate(panelPref);
		panelObj.transform.SetParent (panelBase,false);
		Image todayPanelImg = panelObj.transform.Find ("getImg").GetComponentInChildren<Image>();
		Text todayPanelTxt = panelObj.transform.Find ("getTxt").GetComponentInChildren<Text>();
		// Today's entry is list[loginCount] before the increment, shown as day loginCount + 1; for
		// example, loginCount 23 reads entry 23 and says day 24.
		todayPanelImg.sprite = GetLoginBonusSprite(logboData.sheets[0].list[gameData.loginCount].bonus);
		todayPanelTxt.text = (gameData.loginCount+1) + "日目 " + logboData.sheets[0].list[gameData.loginCount].quantity + logboData.sheets[0].list[gameData.loginCount].unit;
		todayPanelTxt.text = todayPanelTxt.text + " プレゼント！";
		tapFlg = 1;
		// This increments loginCount, so each read of list[loginCount] in OnClickLoginBonusButton
		// gets the next day's entry.
		SetBonusData(logboData.sheets[0].list[gameData.loginCount].bonus,logboData.sheets[0].list[gameData.loginCount].quantity);
		
		BlinkTapToNext();
	}
	
	/// <summary>
	/// ボタンが押された時の処理
	/// </summary>
	public void OnClickLoginBonusButton()
	{
		if(tapFlg == 1)
		{
			charaObj.GetComponent<LoginBonusChara> ().ChangeStatus (LoginBonusChara.CHARA_ACTION.STOP);
			StopBlinkTapToNext();
			// キラキラが飛んでいたら、すごく邪魔なので
			charaObj.GetComponentInChildren<ParticleSystem>().Stop();

			// 貰ったアイテムのImageを消す
			GameObject getItemImg = loginBonus[charaStartPosiNo].transform.Find("itemImg").gameObject;
			getItemImg.SetActive(false);
			
			// 明日貰えるものとしてパネル
			GameObject morrowPanelObj = Instantiate(panelPref);
			morrowPanelObj.transform.SetParent (panelBase,false);
			morrowPanelObj.transform.localPosition = new Vector2 (0, -230);
			
			Image morrowPanelImg = morrowPanelObj.transform.Find ("getImg").GetComponentInChildren<Image>();
			Text morrowPanelTxt = morrowPanelObj.transform.Find ("getTxt").GetComponentInChildren<Text>();
			// loginCount was already incremented by SetBonusData, so this reads tomorrow's entry
			// without adding one.
			morrowPanelImg.sprite = GetLoginBonusSprite(logboData.sheets[0].list[gameData.loginCount].bonus);
			morrowPanelTxt.text = "明日は " + logboData.sheets[0].list[gameData.loginCount].quantity + logboData.sheets[0].list[gameData.loginCount].unit;
			morrowPanelTxt.text = morrowPanelTxt.text + " プレゼント！";
			
			//明日ぴょんぴょんするのを作る（最終マスの場合は次の画面にないので作らない）
			if(charaStartPosiNo != 9)
			{
				// Cell 9 is the last on the page and tomorrow falls on the next page, so no Jump
				// trigger is set in that case.
				GameObject tomorrowItemImg = loginBonus[charaStartPosiNo + 1].transform.Find("itemImg").gameObject;
				tomorrowItemImg.GetComponent<Animator>().SetTrigger("Jump");
			}

			tapFlg = 2;
			BlinkTapToNext();
		} else if(tapFlg == 2) {
			EndLoginBonus ();
		}
	}
	
	/// <summary>
	/// ボーナスの内容をスクリプタブルオブジェクトに記録する
	/// </summary>
	/// <param name="type">ボーナスの種類</param>
	/// <param name="quantity">ボーナスの個数</param>
	private void SetBonusData(string type, int quantity)
	{
		// 場合分け
		switch(type) 
		{
			// A type that matches no case adds nothing, but the date, the count and the save below
			// still run.
			case FILE_LOGINBONUS_CRYSTAL:
				gameData.crystal += quantity;
				break;
			case FILE_LOGINBONUS_GOLD:
				gameData.money += quantity;
				break;
			case FILE_LOGINBONUS_TICKET:
				gameData.clothTicket += quantity;
				break;
		}
		// 日付とログインカウントを記録
		gameData.loginLastDate = System.DateTime.Today;
		gameData.loginCount++;
		gameData.Save();
	}

	/// <summary>
	/// TapToNextImageの点滅
	/// </summary>
	private void BlinkTapToNext()
	{
		taptonext.enabled = true;
		
		Hashtable arg = new Hashtable();
		arg.Add("from",0.0f);
		arg.Add("to",1.0f);
		arg.Add("time",1.0f);
		arg.Add("looptype",iTween.LoopType.pingPong); // 帰ってこれるようにする
		arg.Add("onupdate","FadeTapToNextImage");
		// ValueTo tweens from 0 to 1 over one second and back again, calling FadeTapToNextImage by
		// name with each value to set the alpha.
		iTween.ValueTo(this.gameObject, arg);
	}
	
	private void StopBlinkTapToNext()
	{
		// This stops every iTween on this object; the character's MoveTo tweens run on charaObj
		// and keep going.
		iTween.Stop(this.gameObject);
		taptonext.enabled = false;
	}
	
	private void FadeTapToNextImage(float value)
	{
		taptonext.color = new Color(1f,1f,1f,value); // 同じフェード値を代入
	}

	private void EndLoginBonus ()
	{
		// The Canvas object must carry a LoginBonusScene component; otherwise GetComponent returns
		// null and this line throws before Destroy runs.
		GameObject.Find ("Canvas").GetComponent<LoginBonusScene> ().MoveToMain();
		// 自分自身を消す
		Destroy (this.gameObject);	
	}
}
