/*
 * Runs the main game screen. Awake finds or creates the GameData object. Start restores character,
 * tutorial and background state and saves, then StartProc fetches the adventure cooldown before
 * fading out the black start filter. Update checks the cooldown every second, counts play time and
 * opens the exit window on Escape or Menu. PassTime is the monthly step: it ages the girl through
 * GrowupProc, which may start a stage change or the ending, and it saves at the end.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public GameObject gameDataTest;

	AchieveManager acheieveManager;
	private float timer;
	private const float TIME_SECOND = 1.0f;

	public bool test;

	public GameObject gameObj;
	private GameData gameData;

	public GameObject tutorialSet;
	public GameObject endingSet;
	public GameObject endingBeforeMonth;
	private EventController eventController;
	public GameObject startFilter;
	private DownloadFileController downloadFileController;

	public GameObject testFilterPref;

	public GameObject toast;

	public GameObject exitWindow;

	private UIManager ui;

		//背景
	public Image mainBackGound;
	public Image bgBack;//背景画像
	public Image bgLight;//後光

	public bool TestFlg;

	/// <summary>
	/// Cooldown length in seconds between adventures; it stays 0 until GetNetworkAdvTime finishes.
	/// </summary>
	private float adventureTime = 0;

	private float playTimeTimer;
	private float PLAYTIME_COUNT_TIME = 60;

	public GameObject gameFirstFilter;

	void Awake(){

				gameFirstFilter.GetComponent<Image>().color = new Color(0,0,0,1);

		Application.targetFrameRate = 25;
		// Vertical sync is turned off so the 25 fps target is not overridden by the display
		// refresh.
		QualitySettings.vSyncCount = 0;

		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("GameMain");
		}

		//GameDataを探す
		//なければ、テストデータを入れる
		//GameDataには、各種データ
		//SaveDataには、ゲームデータと設定データ
		if (GameObject.FindGameObjectWithTag("GameData")) {
			gameObj = GameObject.FindGameObjectWithTag("GameData");
		} else {

						// With no GameData object in the scene, a test prefab is spawned and
						// loaded so that the screen still has data.
						Instantiate(gameDataTest);
						gameObj = GameObject.FindGameObjectWithTag("GameData");
						gameObj.GetComponent<GameData>().Load();
		}
			ui = GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>();
			eventController = gameObj.GetComponent<EventController>();
			downloadFileController = this.gameObject.GetComponent<DownloadFileController>();
	}

	void Start () {
		 gameData = gameObj.GetComponent<GameData>();
		acheieveManager = this.GetComponent<AchieveManager>();

		SoundManager.Instance.PlayBGM ( SoundManager.ENUM_BGM.MAIN);
		// The character prefab is chosen by the current step, e.g. step 7 loads chara7 under
		// Constant.CHARA_PREFAB.
		Instantiate( Resources.Load(Constant.CHARA_PREFAB + "chara" + gameData.activeGirl.step));

		if(gameData.saveData.firstFlg){
				GameObject tutorial = Instantiate(tutorialSet) as GameObject;
				tutorial.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform,false);
		}else if(!gameData.saveData.firstFlg && gameData.saveData.tutoFlg_adv){

				GameObject tutorial = Instantiate(tutorialSet) as GameObject;
				tutorial.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform,false);
				// A resumed adventure tutorial jumps to story count 6, the same value PassTime
				// uses.
				tutorial.GetComponent<TutorialManager>().SetTutorialStoryCount(6);
		}

		if(gameData.endingFlg){
				GrowupProc();
		}

		GameObject.FindGameObjectWithTag("InfoBoard").GetComponent<InfoBoardManager>().CheckNewInfo();
		ChangeBgColor();

    SetMainBg( gameData.reformNo);

		acheieveManager.AchieveCheckEnding();

		gameData.Save();

				StartCoroutine( StartProc() );
	}

		IEnumerator StartProc(){
				// Waits for the cooldown download so the first check uses the fetched value. It
				// then tweens the filter alpha from 1 to 0 over one second, calling
				// FadeFirstFilter on each step and DestroyFirstFilter at the end.
				yield return StartCoroutine ("GetNetworkAdvTime");

				CheckAdventureTimer();

				Hashtable hash = new Hashtable();
				hash.Add("from", 1f);
				hash.Add("to", 0f);
				hash.Add("time", 1f);
				hash.Add("onupdate", "FadeFirstFilter");
				hash.Add("oncompletetarget",gameObject);
				hash.Add("oncomplete", "DestroyFirstFilter");

				iTween.ValueTo(gameObject, hash);
		}

		private void FadeFirstFilter(float value){
				gameFirstFilter.GetComponent<Image>().color = new Color(0,0,0,value);
		}
		private void DestroyFirstFilter(){
				Destroy(gameFirstFilter);
		}

		/// <summary>
		/// メイン背景画像更新 //
		/// </summary>
		private void SetMainBg(int bgNo)
		{
		    // Background 0 is loaded from Resources; every other number is set through
		    // DownloadFileController.
		    if (bgNo == 0)
		    {
		        mainBackGound.sprite = Resources.Load<Sprite>(Constant.REFROM_IMG_PATH + "bg_home_0");
		    }
		    else
		    {
		        downloadFileController.SetSprite(mainBackGound, "bg_home_" + bgNo);
		    }
		}

		private void VanishStartFilter(){
				Destroy(startFilter);
		}

		IEnumerator GetNetworkAdvTime ()
		{
			// A request error or a blank body falls back to Constant.ADV_CHARGE_TIME. Otherwise
			// the body is parsed with invariant culture, so a decimal point is read the same way
			// on every device locale.
			WWW www = new WWW (Constant.ADV_CHARGE_TIME_DATA);
			yield return www;
			if (! string.IsNullOrEmpty (www.error)) {
				// エラー発生
				adventureTime = Constant.ADV_CHARGE_TIME;
				www.Dispose();

				yield break;
			}
			if (www.text == null || www.text.Trim().Equals(string.Empty)) {
				// 読み込みできてない
				adventureTime = Constant.ADV_CHARGE_TIME;
			} else {
				adventureTime = float.Parse(www.text, System.Globalization.CultureInfo.InvariantCulture);
			}
			www.Dispose();

		}

	void Update () {

				// Resetting to 0 instead of subtracting drops any overshoot, so checks run about
				// once a second.
				timer += Time.deltaTime;
				if( timer >= TIME_SECOND){
						timer = 0;
						CheckAdventureTimer();
				}

				//プレイ時間処理
				playTimeTimer += Time.deltaTime;

				// Every 60 seconds of play adds one to playTime and rechecks play-time
				// achievements.
				if ( playTimeTimer >= PLAYTIME_COUNT_TIME){
						playTimeTimer = 0;
						gameData.playTime++;// 1分増やす

						acheieveManager.AchieveCheckPlayTime();
				}

				if (Input.GetKeyUp (KeyCode.Escape)|| Input.GetKeyUp (KeyCode.Menu)) {

						// The name check stops repeated presses from stacking exit windows while
						// one named ExitWindow exists.
						if( !GameObject.Find("ExitWindow")){
							Instantiate(exitWindow);
						}
				}

		}

		public void ChangeBtnAdvToCharge()
		{
			ui.SetAdvDisable ();
		}

		private void CheckAdventureTimer()
		{
						// Compares seconds since gameData.advLastDate with adventureTime. E.g. 420
						// seconds elapsed against 600 keeps the button disabled and shows a timer;
						// 600 or more enables it.
						DateTime nowDate = DateTime.Now;
						TimeSpan span = nowDate - gameData.advLastDate;
						double totalSeconds = span.TotalSeconds;

						if (totalSeconds >= adventureTime) {
							// 待ち時間がたせた
							ui.SetAdvEnable ();
						} else {
							// 待ち時間をタイマーに設定
							ui.SetAdvDisable ();
							// The timer receives the full cooldown length, not the time remaining.
							ui.SetAdvTimer(adventureTime);
						}
		}

		//月を進ませる
		public void PassTime(){

				//まだ、そうなしならフラグを落とす
				if( gameData.saveData.firstFlg){
					gameData.saveData.firstFlg = false;
					gameData.Save();
				}

				// During the adventure tutorial, the tutorial moves to story count 6 and shows its
				// message before the month advances.
				if(gameData.saveData.tutoFlg_adv &&
				   GameObject.FindGameObjectWithTag("Tutorial")){
						GameObject.FindGameObjectWithTag("Tutorial").GetComponent<TutorialManager>().SetTutorialStoryCount(6);
						GameObject.FindGameObjectWithTag("Tutorial").GetComponent<TutorialManager>().SetTutorialMessage();
						GameObject.FindGameObjectWithTag ("UI").GetComponent<UIManager> ().MoveUnderPanel (Constant.PANEL_TO_INOUT.TO_IN);
				}

				//1ヶ月経過でBGMリスタートのみ（バトルBGMから戻るため）
						SoundManager.Instance.PlayBGM (SoundManager.ENUM_BGM.MAIN);

				//ゲームマネージャー側で日付処理
				ui.AddMonth();


				//年齢や流派判定処理
				JudgeEndingBeforeMonth();
				// JudgeEndingBeforeMonth runs first, so it sees the age before GrowupProc's
				// January increment.
				GrowupProc ();

				//表情ロード
				GameObject.Find("chara").SendMessage("ChangeBaseFace");

				//報告書チェック
				ui.CheckReViewSet();

				// The cooldown is fetched again every month, so a changed server value takes
				// effect without a restart.
				StartCoroutine ("GetNetworkAdvTime");


				GameObject.FindGameObjectWithTag("InfoBoard").GetComponent<InfoBoardManager>().CheckNewInfo();
    		ChangeBgColor();

				//実績解除（全体処理
				acheieveManager.AchieveCheckAfterMonth();
				gameData.Save();
		}

		//成長処理
		private void GrowupProc(){
				// Age 20 or more shows the ending at once. In January the age also rises, and ages
				// 14, 16 and 18 start stage changes 0, 1 and 2; e.g. age 13 in January becomes 14
				// and runs ChangeCharaStage(0).
				SaveData.GirlsData gData = gameData.activeGirl;

				//エンディング
				if(gData.age >= 20){
						Instantiate(endingSet);
				}

		//1月になった時のみ、処理する
		if ( gameData.month == 1 ) {
				//イベント用の年齢処理
				gData.age++;

				switch (gData.age) {

									case 14:
											StartCoroutine("ChangeCharaStage", 0);
											break;

									case 16:
											StartCoroutine("ChangeCharaStage", 1);
											break;

									case 18:
											StartCoroutine("ChangeCharaStage", 2);
											break;

									case 20:
											Instantiate(endingSet);
											break;

									default:
											break;
								}
							}
			 }


		//後ひと月で終了する際に処理
		private void JudgeEndingBeforeMonth(){
				// Shows the final-month notice when the girl is 19 in December.
				SaveData.GirlsData gData = gameData.activeGirl;


				if( gData.age == 19 && gameData.month == 12){
						GameObject ending_b = Instantiate (endingBeforeMonth) as GameObject;
						ending_b.transform.SetParent(GameObject.Find("ui_popup_place").transform);
				}
		}

		//キャラクターステージ切り替え
		//girls.ステージNoの判別
		private IEnumerator ChangeCharaStage( int stageNo){

				SaveData.GirlsData girls = gameData.activeGirl;

				int nowStep = girls.step;

				// ステータス最高値を求める
				int maxNum = girls.strength; // 現在のステ最高値
				// The highest base stat picks the branch, without item bonuses. Strict comparisons
				// keep the earlier stat on ties, e.g. strength 50, intelligence 50 and dexterity
				// 60 give index 3, and a full tie gives strength, index 1.
				int index  = 1; // ステ番号
				if (girls.intelligence > maxNum) {
						maxNum = girls.intelligence;
						index  = 2;
				}
				if (girls.dextality > maxNum) {
						maxNum = girls.dextality;
						index  = 3;
				}
				if (girls.appeal > maxNum) {
						maxNum = girls.appeal;
						index  = 4;
				}
				if (girls.moral > maxNum) {
						maxNum = girls.moral;
						index  = 5;
				}

				int girlStep = 0;


				// Steps are 1 to 5 for stage 0, 6 to 10 for stage 1 and 11 to 15 for stage 2; e.g.
				// stage 1 with index 3 gives step 8. unlockStageData records the branch in a
				// zero-based column.
				switch ( stageNo) {

									case 0:
											girls.stage_1 = index;
											girlStep = index;
											gameData.unlockStageData[0 ,index - 1] = true;

												if(TestFlg){
													Instantiate(testFilterPref);
												}

											break;

									case 1:
											girls.stage_2 = index;
											girlStep = 5 + index;
											gameData.unlockStageData[1 ,index - 1] = true;

											break;

									case 2:
											girls.stage_3 = index;
											girlStep = 10 + index;
											gameData.unlockStageData[2 ,index - 1] = true;

											break;
							}

							//キャラ変身
							girls.step = girlStep;

							// The old character fades for 0.5 seconds, any MessageSet is removed,
							// and then the prefab for the new step is spawned.
							GameObject.Find("chara").SendMessage("FadeOutChara");

							yield return new WaitForSeconds(0.5f);

							//必ずメッセージボックス削除
							if(GameObject.Find("MessageSet")){
							Destroy(GameObject.Find("MessageSet"));
							}

							Instantiate( Resources.Load(Constant.CHARA_PREFAB + "chara" + girls.step));
						}

		private void ChangeBgColor(){

				// Hour ranges from Constant are tested in order, and the first match sets the
				// tint. An hour that matches none leaves the colors as they were. Only the evening
				// branch recolors the light.
				if(Constant.TIME_YORU_START1 <= DateTime.Now.Hour && DateTime.Now.Hour < Constant.TIME_YORU_END1){

						//夜
						bgBack.color = new Color(0.4f,0.4f,1.0f);
						bgLight.enabled = false;

				}else if(Constant.TIME_YORU_START2 <= DateTime.Now.Hour && DateTime.Now.Hour < Constant.TIME_YORU_END2){

						//夜
						bgBack.color = new Color(0.4f,0.5f,1.0f);
						bgLight.enabled = false;

				}else if(Constant.TIME_ASA_START <= DateTime.Now.Hour && DateTime.Now.Hour < Constant.TIME_ASA_END){

						//朝
						bgBack.color = new Color(0.8f,1f,1f);
						bgLight.enabled = true;
				}else if(Constant.TIME_HIRU_START <= DateTime.Now.Hour && DateTime.Now.Hour < Constant.TIME_HIRU_END){

						//昼
						bgBack.color = new Color(1.0f,1.0f,1.0f);
						bgLight.enabled = true;
				}else if(Constant.TIME_YUUGATA_START <= DateTime.Now.Hour && DateTime.Now.Hour < Constant.TIME_YUUGATA_END){

						//夕
						bgBack.color = new Color(1.0f,0.8f,0.5f);
						bgLight.enabled = true;
						bgLight.color = new Color(1.0f,0.8f,0);//野原のみ
				}
		}

		/// <summary>
		/// トースト表示 //
		/// </summary>
		public void ShowToast(string message)
		{
		    var toastObject = Instantiate(toast) as GameObject;
		    toastObject.SendMessage("SetMessage", message);
		}
}
