/*
 * Keeps the main screen's header texts in step with GameData every frame, and swaps the content
 * window behind a fading black filter when a menu button is clicked. Each click handler plays a
 * sound, fires that button's Animator trigger and starts a Show coroutine. The coroutine fades the
 * filter in, sends DestroyWindow to every known window, instantiates the chosen prefab and fades
 * the filter back out. The shared movingView flag and activeContent value drop clicks during a
 * transition and skip reopening the current content. Other public methods slide the status bars,
 * advance the month, change the heart value and toggle the adventure button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using System;
public class UIManager : MonoBehaviour {
	private GameData gamedata;
	private ItemController itemController;
	/// <summary>
	/// This is the activeGirl object as it was when Start ran; AddHart and SetUpperStatus read and
	/// change the girl through this reference.
	/// </summary>
	private SaveData.GirlsData girl;

	private const float STATUS_WINDOW_PASSIVE_Y = 287f;
	/// <summary>
	/// Pause in seconds before the shutter closes, before the new window is built and before the
	/// shutter opens again.
	/// </summary>
	private const float SHUTTER_WAIT = 0.3f;

	/// <summary>
	/// The values double as indexes into btnAnimators in AnimationMainButtons, so that array must
	/// follow this order. MAIN is the value Start sets before any menu has been chosen.
	/// </summary>
	public enum MAIN_BUTTON {
		HOME		= 0
		,SCHEDULE
		,ADVENTURE
		,BAG
		,ALBUM
		,SHOP
		,CRYSTAL
		,OPTION
		,MAIN
	}
	// インスペクター操作用
	public GameObject[] hartEffect;
	public GameObject ScheduleSet;
	public GameObject AlbumSet;
	public GameObject AdventureSet;
	public GameObject OptionSet;
	public GameObject ItemSet;
	public GameObject ShopSet;
	public GameObject CrystalShopSet;
	public GameObject AchieveWindowPref;
	public GameObject ReviewWindowPref;
	public Text ymd;
	public Text girlsName;
	public Text crystal;
	public Text money;
	public Text favorite;
	public Text renown;
	public GameObject transitionFilter;
	/// <summary>
	/// True while a status or content transition coroutine runs; the click handlers check it and
	/// ignore input until it is cleared.
	/// </summary>
	private bool movingView = false;
	private bool statusView = false;
	public GameObject reviewBtnSet;

	public Transform windowPlaceTransform;		// ステータスウィンドウの配置場所

	public GameObject topStatSet;
	public GameObject bottomStatSet;
	public GameObject statusSet;
	public GameObject statusButton;
	public GameObject underPanel;
	public GameObject btnAdventure;
	public Sprite btnAdvNormal;
	public Sprite btnAdvCharge;
	public Text btnAdvTime;
	public Animator[] btnAnimators;
	/// <summary>
	/// The content shown now. Each Show coroutine stops at once when its own value is already set,
	/// and it only writes its value after the transition has finished.
	/// </summary>
	public MAIN_BUTTON activeContent;


	//　Unityイベント　====================================================
	void Start () {
		// Needs a GameObject tagged GameData that carries both GameData and ItemController;
		// without it, the GetComponent call here throws a NullReferenceException.
		gamedata = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		itemController = GameObject.FindGameObjectWithTag("GameData").GetComponent<ItemController>();
		girl = gamedata.activeGirl;
		activeContent = MAIN_BUTTON.MAIN;
		girlsName.text = gamedata.activeGirl.name;
		// Update also calls this every frame; calling it here fills the texts before the first
		// Update.
		SetUpperStatus();
		CheckReViewSet();
	}

	void Update () {
		// Rewrites every header text each frame, so changes to GameData or the girl show up
		// without an explicit call. This also overwrites whatever another method put into
		// ymd.text.
		SetUpperStatus();
	}

	public void Click_Background() {
		CloseAllWindow();
	}

	// UIボタンイベント　====================================================
	// ステータスビュー開く
	public void Click_Status() {
		if (movingView == false) {
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
			// StartCoroutine runs ShowStatus up to its first yield at once, so movingView is
			// already true when this call returns.
			StartCoroutine("ShowStatus");
		}
	}

	/// <summary>
	/// Slides the top bar to y 520, then 0.1 s later the bottom bar to y -300, then the status
	/// button to x 400 while the status window is instantiated. Each wait matches its 0.1 s tween,
	/// so the moves run one after another. The lock is released 0.2 s after the window appears.
	/// </summary>
	private IEnumerator ShowStatus() {
		movingView = true;
		Hashtable topStatHash = new Hashtable();
		topStatHash.Add("y",520.0f);
		topStatHash.Add("time",0.1f);
		topStatHash.Add("islocal",true);
		topStatHash.Add("easetype",iTween.EaseType.linear);
		iTween.MoveTo(topStatSet,topStatHash);
		yield return new WaitForSeconds(0.1f);

		Hashtable bottomStatHash = new Hashtable();
		bottomStatHash.Add("y",-300.0f);
		bottomStatHash.Add("time",0.1f);
		bottomStatHash.Add("islocal",true);
		bottomStatHash.Add("easetype",iTween.EaseType.linear);
		iTween.MoveTo(bottomStatSet,bottomStatHash);
		yield return new WaitForSeconds(0.1f);

		Hashtable statButtonHash = new Hashtable();
		statButtonHash.Add("x",400.0f);
		statButtonHash.Add("time",0.1f);
		statButtonHash.Add("islocal",true);
		statButtonHash.Add("easetype",iTween.EaseType.linear);
		iTween.MoveTo(statusButton,statButtonHash);

		GameObject.Instantiate(statusSet);
		yield return new WaitForSeconds(0.2f);
		movingView = false;
	}

	public void ShowMain() {
		StartCoroutine("ReShowMainDeta");
	}
	/// <summary>
	/// Reverses ShowStatus in the opposite order, 0.1 s apart: the status button goes back to x
	/// 208.5, then the bottom bar to y 0, then the top bar to y 346.06. It neither reads nor sets
	/// movingView.
	/// </summary>
	private IEnumerator ReShowMainDeta() {
		// ヘッダーボタンをしまう
		Hashtable statButtonHash = new Hashtable();
		statButtonHash.Add("x",208.5f);
		statButtonHash.Add("time",0.1f);
		statButtonHash.Add("islocal",true);
		statButtonHash.Add("easetype",iTween.EaseType.linear);
		iTween.MoveTo(statusButton,statButtonHash);
		yield return new WaitForSeconds(0.1f);
		
		// ボトムステータスバーを閉じる
		Hashtable bottomStatHash = new Hashtable();
		bottomStatHash.Add("y",0f);
		bottomStatHash.Add("time",0.1f);
		bottomStatHash.Add("islocal",true);
		bottomStatHash.Add("easetype",iTween.EaseType.linear);
		iTween.MoveTo(bottomStatSet,bottomStatHash);
		yield return new WaitForSeconds(0.1f);
		
		// トップステータスバーを閉じる
		Hashtable topStatHash = new Hashtable();
		topStatHash.Add("y",346.06f);
		topStatHash.Add("time",0.1f);
		topStatHash.Add("islocal",true);
		topStatHash.Add("easetype",iTween.EaseType.linear);
		iTween.MoveTo(topStatSet,topStatHash);
		yield return new WaitForSeconds(0.1f);
	}

	// スケジュールビュー開く
	public void Click_Menu1() {
		if (movingView == false) {
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
			AnimationMainButtons(MAIN_BUTTON.SCHEDULE);
			StartCoroutine("ShowSchedule");
		}
	}

	/// <summary>
	/// Pattern shared by every Show coroutine. It leaves at once if the content is already active,
	/// though the click's sound and button animation have still played. Otherwise it locks, fades
	/// to black, destroys the old windows and creates the new one while the screen is hidden, then
	/// fades back. It unlocks and records the content 0.2 s later, so 0.3+0.3+0.3+0.2 gives about
	/// 1.1 s per change.
	/// </summary>
	private IEnumerator ShowSchedule() {
		if (activeContent == MAIN_BUTTON.SCHEDULE) yield break;
		movingView = true;
		yield return new WaitForSeconds(SHUTTER_WAIT);
		CloseShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		CloseAllWindow();
		GameObject.Instantiate(ScheduleSet);
		yield return new WaitForSeconds(SHUTTER_WAIT);
		OpenShutter();
		yield return new WaitForSeconds(0.2f);
		movingView = false;
		activeContent = MAIN_BUTTON.SCHEDULE;
	}

	// アドベンチャービュー開く
	public void Click_Menu2() {
		if (movingView == false) {
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
			AnimationMainButtons(MAIN_BUTTON.ADVENTURE);
			StartCoroutine("ShowAdventure");
		}
	}
	/// <summary>
	/// Same steps as ShowSchedule, creating AdventureSet.
	/// </summary>
	private IEnumerator ShowAdventure() {
		if (activeContent == MAIN_BUTTON.ADVENTURE) yield break;
		movingView = true;
		yield return new WaitForSeconds(SHUTTER_WAIT);
		CloseShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		CloseAllWindow();
		GameObject.Instantiate(AdventureSet);
		yield return new WaitForSeconds(SHUTTER_WAIT);
		OpenShutter();
		yield return new WaitForSeconds(0.2f);
		movingView = false;
		activeContent = MAIN_BUTTON.ADVENTURE;
	}
	// アルバムビュー開く
	public void Click_Menu4() {
		if (movingView == false) {
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
			AnimationMainButtons(MAIN_BUTTON.ALBUM);
			StartCoroutine("ShowAlbum");
		}
	}
	/// <summary>
	/// Same steps as ShowSchedule, creating AlbumSet.
	/// </summary>
	private IEnumerator ShowAlbum() {
		if (activeContent == MAIN_BUTTON.ALBUM) yield break;
		movingView = true;
		yield return new WaitForSeconds(SHUTTER_WAIT);
		CloseShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		CloseAllWindow();
		GameObject.Instantiate(AlbumSet);
		yield return new WaitForSeconds(SHUTTER_WAIT);
		OpenShutter();
		yield return new WaitForSeconds(0.2f);
		movingView = false;
		activeContent = MAIN_BUTTON.ALBUM;
	}

	// オプションビュー開く
	public void Click_Menu5() {
		if (movingView == false) {
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
			AnimationMainButtons(MAIN_BUTTON.OPTION);
			StartCoroutine("ShowOption");
		}
	}
	/// <summary>
	/// Same steps as ShowSchedule, creating OptionSet.
	/// </summary>
	private IEnumerator ShowOption() {
		if (activeContent == MAIN_BUTTON.OPTION) yield break;
		movingView = true;
		yield return new WaitForSeconds(SHUTTER_WAIT);
		CloseShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		CloseAllWindow();
		GameObject.Instantiate(OptionSet);
		yield return new WaitForSeconds(SHUTTER_WAIT);
		OpenShutter();
		yield return new WaitForSeconds(0.2f);
		movingView = false;
		activeContent = MAIN_BUTTON.OPTION;
	}


	// アイテムビュー開く
	public void Click_Menu6() {
		if (movingView == false) {
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
			AnimationMainButtons(MAIN_BUTTON.BAG);
			StartCoroutine("ShowItem");
		}

	}
	/// <summary>
	/// Same steps as ShowSchedule, creating ItemSet and recording BAG.
	/// </summary>
	private IEnumerator ShowItem() {
		if (activeContent == MAIN_BUTTON.BAG) yield break;
		movingView = true;
		yield return new WaitForSeconds(SHUTTER_WAIT);
		CloseShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		CloseAllWindow();
		GameObject.Instantiate(ItemSet);
		yield return new WaitForSeconds(SHUTTER_WAIT);
		OpenShutter();
		yield return new WaitForSeconds(0.2f);
		movingView = false;
		activeContent = MAIN_BUTTON.BAG;
	}
	// ショップビュー開く
	public void Click_Menu7() {
		if (movingView == false) {
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
			AnimationMainButtons(MAIN_BUTTON.SHOP);
			StartCoroutine("ShowShop");
		}
	}
	/// <summary>
	/// Same steps as ShowSchedule, creating ShopSet.
	/// </summary>
	private IEnumerator ShowShop() {
		if (activeContent == MAIN_BUTTON.SHOP) yield break;
		movingView = true;
		yield return new WaitForSeconds(SHUTTER_WAIT);
		CloseShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		CloseAllWindow();
		GameObject.Instantiate(ShopSet);
		yield return new WaitForSeconds(SHUTTER_WAIT);
		OpenShutter();
		yield return new WaitForSeconds(0.2f);
		movingView = false;
		activeContent = MAIN_BUTTON.SHOP;
	}


	// クリスタルショップビュー開く
	public void Click_Menu8() {
		if (movingView == false) {
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
			AnimationMainButtons(MAIN_BUTTON.CRYSTAL);
			StartCoroutine("ShowKakinShop");
		}
	}
	/// <summary>
	/// Same steps as ShowSchedule, creating CrystalShopSet and recording CRYSTAL.
	/// </summary>
	private IEnumerator ShowKakinShop() {
		if (activeContent == MAIN_BUTTON.CRYSTAL) yield break;
		movingView = true;
		yield return new WaitForSeconds(SHUTTER_WAIT);
		CloseShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		CloseAllWindow();
		GameObject.Instantiate(CrystalShopSet);
		yield return new WaitForSeconds(SHUTTER_WAIT);
		OpenShutter();
		yield return new WaitForSeconds(0.2f);
		movingView = false;
		activeContent = MAIN_BUTTON.CRYSTAL;
	}

	// トップへ戻る
	public void Click_Top() {
		if (movingView == false) {
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
			AnimationMainButtons(MAIN_BUTTON.HOME);
			StartCoroutine("MoveToTop");
		}
	}
	/// <summary>
	/// Like the Show coroutines but creates nothing between the shutters, so home is whatever
	/// remains after every window has been destroyed.
	/// </summary>
	private IEnumerator MoveToTop() {
		if (activeContent == MAIN_BUTTON.HOME) yield break;
		movingView = true;
		yield return new WaitForSeconds(SHUTTER_WAIT);
		CloseShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		CloseAllWindow();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		OpenShutter();
		yield return new WaitForSeconds(0.2f);
		movingView = false;
		activeContent = MAIN_BUTTON.HOME;
	}

	// 達成状況ボタンクリック
	public void OnClickAchieveIcon() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		// Checks neither movingView nor activeContent, so this window can open during a
		// transition.
		GameObject.Instantiate(AchieveWindowPref);
	}
	// シャッターを閉じるアニメーション
	private void CloseShutter() {
		// The image is enabled before the fade starts; the alpha then goes from 0 to 1 over 0.1 s
		// through ChangeColorTransitionFilter. That is shorter than SHUTTER_WAIT, so the fade has
		// finished before the caller's next step.
		transitionFilter.GetComponent<Image>().enabled = true;
		Hashtable hash = new Hashtable();
		hash.Add("from" , 0.0f);
		hash.Add("to" , 1.0f);
		hash.Add("time" , 0.1f);
		hash.Add("onupdate" , "ChangeColorTransitionFilter");
		iTween.ValueTo(gameObject, hash);
	}

	// シャッターを開けるアニメーション
	private void OpenShutter() {
		// Fades the alpha back to 0 over 0.1 s. On completion, ActiveTransitionFilter disables the
		// image so the filter is no longer drawn over the screen.
		Hashtable hash = new Hashtable();
		hash.Add("from" , 1.0f);
		hash.Add("to" , 0.0f);
		hash.Add("time" , 0.1f);
		hash.Add("onupdate" , "ChangeColorTransitionFilter");
		hash.Add( "oncompletetarget",gameObject);
		hash.Add( "oncomplete","ActiveTransitionFilter");
		iTween.ValueTo(gameObject, hash);
	}

	// ボトムパネルの置き場調整
	public void MoveUnderPanel(Constant.PANEL_TO_INOUT toFlg) {
		// TO_IN moves the panel to MAIN_BOTTOM_PANEL_POSI_NORMAL and any other value to
		// MAIN_BOTTOM_PANEL_POSI_OUT, as a 0.2 s linear move in local space.
		Hashtable hash = new Hashtable();
		hash.Add( "time" , 0.2f);
		hash.Add( "islocal" , true);
		hash.Add( "easetype" , iTween.EaseType.linear);
		if (toFlg == Constant.PANEL_TO_INOUT.TO_IN) {
			hash.Add( "y", Constant.MAIN_BOTTOM_PANEL_POSI_NORMAL);
		} else {
			hash.Add( "y", Constant.MAIN_BOTTOM_PANEL_POSI_OUT);
		}
		iTween.MoveTo(underPanel, hash);
	}

	// ゲッター系アニメーション　=======================================
	private void ChangeColorTransitionFilter(float value) {
		// iTween calls this each frame with the current tweened value. The filter always stays
		// black, and only its alpha changes.
		transitionFilter.GetComponent<Image>().color = new Color(0.0f, 0.0f, 0.0f, value);
	}
	private void ActiveTransitionFilter() {
		transitionFilter.GetComponent<Image>().enabled = false;
	}

	// ステータス描写
	private void SetUpperStatus () {
		// Month is 1-based: month 4 reads WORD_MONTH[3]. A month outside 1 to WORD_MONTH.Length
		// would throw here every frame, because Update calls this method.
		string ymdStr = gamedata.year.ToString () + "年\r\n" + Constant.WORD_MONTH [gamedata.month - 1];

		ymd.text = ymdStr;
		girlsName.text = girl.name;
		// n0 adds group separators and drops decimals, so 1234567 shows as 1,234,567 under an
		// English culture.
		crystal.text = gamedata.crystal.ToString("n0");
		money.text = gamedata.money.ToString("n0");
		favorite.text = girl.hart.ToString("n0");
		renown.text = girl.renown.ToString("n0");
	}
	// メインボタンアニメ
	private void AnimationMainButtons(MAIN_BUTTON btnType) {
		// Only the animator whose index equals the enum value gets the Select trigger, for example
		// SHOP (5) triggers btnAnimators[5]. If the array is shorter than that index, no trigger
		// fires.
		for(int i = 0; i < btnAnimators.Length; i ++) {
			if(i == (int)btnType) {
				btnAnimators[i].SetTrigger("Select");
			}
		}
	}

	// すべてのウィンドウを閉じる
	private void CloseAllWindow() {
		// Each known window is looked up by name and sent DestroyWindow, and that window's own
		// handler removes it. GameObject.Find only sees active objects, so inactive windows are
		// left alone.
		if( GameObject.Find(Constant.GO_MAIN_SCHEDULE_WINDOW) )
		GameObject.Find(Constant.GO_MAIN_SCHEDULE_WINDOW).SendMessage("DestroyWindow");
		if( GameObject.Find(Constant.GO_MAIN_STATUS_WINDOW) )
		GameObject.Find(Constant.GO_MAIN_STATUS_WINDOW).SendMessage("DestroyWindow");
		if( GameObject.Find(Constant.GO_MAIN_ADVENTURE_WINDOW) )
		GameObject.Find(Constant.GO_MAIN_ADVENTURE_WINDOW).SendMessage("DestroyWindow");
		if( GameObject.Find(Constant.GO_MAIN_ALBUM_WINDOW) )
		GameObject.Find(Constant.GO_MAIN_ALBUM_WINDOW).SendMessage("DestroyWindow");
		if( GameObject.Find(Constant.GO_MAIN_OPTION_WINDOW) )
		GameObject.Find(Constant.GO_MAIN_OPTION_WINDOW).SendMessage("DestroyWindow");
		if( GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW) )
		GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW).SendMessage("DestroyWindow");
		if( GameObject.Find(Constant.GO_MAIN_SHOP_SELECT_WINDOW) )
		GameObject.Find(Constant.GO_MAIN_SHOP_SELECT_WINDOW).SendMessage("DestroyWindow");
		if( GameObject.Find(Constant.GO_MAIN_SHOP_WINDOW) )
		GameObject.Find(Constant.GO_MAIN_SHOP_WINDOW).SendMessage("DestroyWindow");
		if( GameObject.Find(Constant.GO_MAIN_KAKINSHOP_WINDOW) )
		GameObject.Find(Constant.GO_MAIN_KAKINSHOP_WINDOW).SendMessage("DestroyWindow");
		if( GameObject.Find(Constant.GO_MAIN_CRYSTALSHOP) )
			GameObject.Find(Constant.GO_MAIN_CRYSTALSHOP).SendMessage("DestroyWindow");
		if( GameObject.Find(Constant.GO_MAIN_KAKINREFORM_WINDOW) )
		GameObject.Find(Constant.GO_MAIN_KAKINREFORM_WINDOW).SendMessage("DestroyWindow");
		if( GameObject.Find(Constant.GO_MAIN_KAKINCLOTHES_WINDOW) )
		GameObject.Find(Constant.GO_MAIN_KAKINCLOTHES_WINDOW).SendMessage("DestroyWindow");
	}

	public void AddMonth() {
		StartCoroutine("AnimationAddMonth");
	}
	private IEnumerator AnimationAddMonth() {
		// Advances GameData first, then fades ymd out over 0.5 s, writes the date and fades it
		// back in over 0.5 s. Because Update rewrites ymd.text from gamedata every frame, the new
		// month text appears as soon as TowardMonth returns; this coroutine drives only the fade.
		gamedata.TowardMonth();
		// アニメーションによるごまかし
		Hashtable hash = new Hashtable();
		hash.Add( "from" , 1.0f);
		hash.Add( "to" , 0.0f);
		hash.Add( "time" , 0.5f);
		hash.Add( "onupdate" , "UpdateMonthAlpha");  
		iTween.ValueTo(gameObject, hash);
		yield return new WaitForSeconds(0.5f);

		ymd.text = gamedata.year.ToString () + "年\r\n" + Constant.WORD_MONTH [gamedata.month - 1];
		
		hash = new Hashtable();
		hash.Add( "from" , 0.0f);
		hash.Add( "to" , 1.0f);
		hash.Add( "time" , 0.5f);
		hash.Add( "onupdate" , "UpdateMonthAlpha");  
		iTween.ValueTo(gameObject, hash);
		yield return new WaitForSeconds(0.5f);
	}

	private void UpdateMonthAlpha(float value) {
		// Tween callback that keeps the date text white and sets only its alpha.
		ymd.color = new Color(1.0f, 1.0f, 1.0f, value); 
	}


	// 好感度増減 ==============================================
	private void SetHartStatus () {
	}

	// 好感度を加算する
	private void AddHart(int num) {
		// Clamps the result to 0..MAX_FAVOR: hart 5 with num -10 gives -5, which becomes 0, and
		// any result above MAX_FAVOR is cut back to MAX_FAVOR.
		girl.hart = girl.hart + num;
		if(girl.hart < 0) girl.hart = 0; 
		if(girl.hart > Constant.MAX_FAVOR) girl.hart = Constant.MAX_FAVOR;
	}

	// 加算する
	public void ActionAddHart(int num) {
		// The string form of StartCoroutine takes one argument, which arrives as num.
		StartCoroutine("AddHartProc", num);
	}
	private IEnumerator AddHartProc(int num) {
		// A negative num shows hartEffect[1], while zero or a positive num shows hartEffect[0].
		// The value is changed and saved at once, and the effect object is destroyed 4 s later.
		// Calls that overlap within those 4 s each keep their own effect.
		GameObject hartEft = null;
		if(num < 0) {
			hartEft = GameObject.Instantiate(hartEffect[1]);
		} else {
			hartEft = GameObject.Instantiate(hartEffect[0]);
		}
		AddHart(num);
		gamedata.Save();
		yield return new WaitForSeconds(4.0f);
		SetHartStatus ();
		Destroy(hartEft);
	}
	public void OnClickReview() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		GameObject.Instantiate(ReviewWindowPref);
	}

	// 評価ボタンを出すか
	public void CheckReViewSet() {
		// Hides the review buttons first and shows them again only when reviewFlg is false and
		// girlAryData holds at least two entries. A later call made after reviewFlg turns true
		// hides them.
		reviewBtnSet.SetActive(false);
		if(gamedata.reviewFlg == false && CheckReviewButtonView()) {
			reviewBtnSet.SetActive(true);
		}
	}
	private bool CheckReviewButtonView() {
		if(gamedata.girlAryData.Count > 1) return true;
		return false;
	}

	// ボタン制御
	public void SetAdvEnable() {
		btnAdventure.GetComponent<Image>().sprite = btnAdvNormal;
		btnAdventure.GetComponent<Animator>().SetTrigger("Normal");
		btnAdvTime.enabled = false;
		btnAdventure.GetComponent<Button>().enabled = true;
	}
	public void SetAdvDisable() {
		// Swaps in the charge sprite, fires the Charge trigger and shows the countdown text. It
		// also disables the Button component, which stops the button from reacting to clicks.
		// SetAdvEnable undoes each of these four changes.
		btnAdventure.GetComponent<Image>().sprite = btnAdvCharge;
		btnAdventure.GetComponent<Animator>().SetTrigger("Charge");
		btnAdvTime.enabled = true;
		btnAdventure.GetComponent<Button>().enabled = false;
	}
	public void SetAdvTimer(float advTime) {
		System.DateTime nowDate = DateTime.Now;
		// The remaining time is advLastDate plus advTime seconds, minus now.
		double num = (gamedata.advLastDate.AddSeconds(advTime) - nowDate).TotalSeconds;
		// With 3725 s left: hour = 1, min = (3725 - 3600) / 60 = 2, and sec = 125 % 60 = 5; only
		// min and sec go into the text.
		int hour  = Mathf.FloorToInt((float)num / 3600f);
		int min  = Mathf.FloorToInt(((float)num - hour * 3600f) / 60f);
		int sec  = Mathf.FloorToInt(((float)num - hour * 3600f) % 60f);
		btnAdvTime.text = string.Format("{0:0 0}  {1:0 0}", min, sec); 
	}

	public void TestManyMusume() {
		// Adds 40 generated GirlsData entries directly to saveData.girlsArray and does not call
		// Save. Random.Range with ints excludes its upper bound, so age is 12 to 22, stages are 1
		// to 5 and most stats run from -1000 to 1000. strength holds the loop index.
		SaveData.GirlsData musume = null;
		int year = gamedata.year;
		int month = gamedata.month;
		for(int i = 0; i < 40; i ++) {
			musume = new SaveData.GirlsData();
			musume.name = "娘っこ" + i.ToString("000");
			musume.age= UnityEngine.Random.Range(12,23);
			musume.ending = 99;
			// Only age 22 gets a random ending from 0 to 19, and every other entry keeps 99. Ages
			// 12 and 13 fall through every branch and get no stage or step values.
			if(musume.age > 21) {
				musume.ending = UnityEngine.Random.Range(0, 20);
				musume.stage_3 = UnityEngine.Random.Range(1, 6);
				musume.stage_2 = UnityEngine.Random.Range(1, 6);
				musume.stage_1 = UnityEngine.Random.Range(1, 6);
				musume.step = 10 + musume.stage_3;
				
			} else if(musume.age > 19) {
				musume.stage_3 = UnityEngine.Random.Range(1, 6);
				musume.stage_2 = UnityEngine.Random.Range(1, 6);
				musume.stage_1 = UnityEngine.Random.Range(1, 6);
				musume.step = musume.stage_3 + 10;

			} else if(musume.age > 16) {
				musume.stage_2 = UnityEngine.Random.Range(1, 6);
				musume.stage_1 = UnityEngine.Random.Range(1, 6);
				musume.step = musume.stage_2 + 5;

			} else if(musume.age > 13) {
				musume.stage_1 = UnityEngine.Random.Range(1, 6);
				musume.step = musume.stage_1;
			}
			musume.strength = i;
			musume.intelligence = UnityEngine.Random.Range(-1000, 1001);		// 知力
			musume.dextality = UnityEngine.Random.Range(-1000, 1001);				// 器用
			musume.appeal = UnityEngine.Random.Range(-1000, 1001);				// 感応
			musume.moral = UnityEngine.Random.Range(-1000, 1001);				// 人望
			musume.renown	= UnityEngine.Random.Range(0, 1001);				// 名声
			musume.bust = UnityEngine.Random.Range(50, 120);
			musume.waist = UnityEngine.Random.Range(50, 120);
			musume.hip = UnityEngine.Random.Range(50, 120);
			musume.height = UnityEngine.Random.Range(100, 200);
			musume.weight = UnityEngine.Random.Range(50, 120);


			// year carries over between iterations, so each endYear builds on the previous one.
			// Starting from year 1, ages 15 and then 20 give endYears 4 and 12.
			year = year + musume.age - 12;
			musume.endYear = year;
			musume.endMonth = month;
			gamedata.saveData.girlsArray.Add (musume);
		}
	}
}
