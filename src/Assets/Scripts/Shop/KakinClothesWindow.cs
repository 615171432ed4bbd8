/*
 * Runs the crystal costume shop and the costume gacha tab. Picking a row previews that entry of
 * kakinItemController.crystalClothesDataList on a character instantiated in Start, with a fade-in,
 * and enables the decide button. DecideButtonProcess opens either a shortage popup or a purchase
 * confirmation. BuyCostume then spends the crystals, adds the item to gameData.costumeList,
 * removes the entry from the shop list, rebuilds the item parts and saves. selectNo is shared by
 * all three steps, and BuyCostume depends on costume_crystal having been set by
 * DecideButtonProcess for the same selection.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class KakinClothesWindow : MonoBehaviour {
	private GameObject game;
	private GameData gameData;

	private KakinItemController kakinItemController;
	private DownloadFileController downloadFileController;

	public GameObject charactorPlace;
    public GameObject decideBtn;
	public GameObject crystal;
    public GameObject shortageAlert;
	public GameObject costumeAlert;
	public Text crystalNum;

	public GameObject crystalObj;//クリスタルショップのオブジェクト
	public GameObject crystalParts;
	public Image crystalTabImg;
	public Sprite[] crystalTab;

	public GameObject wearAlert;

	//ガチャショップ
	public GameObject gachaObj;//ガチャショップのオブジェクト
	public Text ticketNum;
	public Text acquisitionRate;
	public GameObject gachaShortageAlert;
	public GameObject gachaAlert;
	public Image gachaTabImg;
	public Sprite[] gachaTab;
	public GameObject acquisitionPref;

	/// <summary>
	/// Hidden from the Inspector, these are the gold and ticket costs. GachaGold and GachaTicket
	/// compare them with the player's money and clothTicket and put them into the confirmation
	/// text.
	/// </summary>
	[HideInInspector]
	public int gachaGold = 5000;
	[HideInInspector]
	public int ticket = 3;

	private int selectNo = 0;
    private bool decideFlg = false;
    /// <summary>
    /// Price cached by DecideButtonProcess and subtracted by BuyCostume, so the two must run in
    /// that order for the same selectNo.
    /// </summary>
    private int costume_crystal = 0;

    private GameObject chara = null;

	/// <summary>
	/// Kept here so recycled item buttons can ask which one to highlight; BuyCostume resets it to 0
	/// so no row stays highlighted.
	/// </summary>
	public int selectBtnNo = 0;//選んだキャラのボタンの情報を保持しておく変数
	
	//初期化処理
	void Awake(){
		// Both lookups throw if no object carries the tag, because GetComponent is called on the
		// result without a check.
		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();
        kakinItemController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<KakinItemController>();
		downloadFileController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<DownloadFileController>();

		if(GoogleAnalytics.instance){
			GoogleAnalytics.instance.LogScreen("KakinClothes");
		}
	}
	
	// 実行開始
	void Start () {
		// The fixed name lets popups and buttons reach this window through GameObject.Find with
		// the same constant.
		this.name = Constant.GO_MAIN_KAKINCLOTHES_WINDOW;

		//キャラクターの読み込み
		chara = Instantiate(Resources.Load(Constant.CHARA_PREFAB + "chara" + gameData.activeGirl.step)) as GameObject;
        chara.name = "chara";
        chara.transform.SetParent(charactorPlace.transform, false);
		// The preview stays hidden until ChangeCostume shows it for a selected item.
		charactorPlace.SetActive(false);

		// Named "crystalParts" so that BuyCostume can find this instance by name, destroy it and
		// build a fresh one.
		GameObject parts = Instantiate(crystalParts);
		parts.transform.SetParent(crystalObj.transform, false);
		parts.name = "crystalParts"; 
        // Disabling the Button component, not the object, keeps the button visible but ignores
        // taps until SelectButton enables it.
        decideBtn.GetComponent<Button>().enabled = false;

		ticketNum.text = "×" + gameData.clothTicket.ToString();

		SetAcquisitionRate();
	}

	//戻るボタンを押したときの処理
	public void ReturnKakinselect() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		GameObject window = GameObject.Find(Constant.GO_MAIN_SHOP_SELECT_WINDOW);
		window.GetComponent<ShopSelectWindow>().BtnActive();
		// Slides this window to local y 854 over 0.2 s and destroys it on completion, while the
		// second tween brings the shop select window back to y 0 at the same time.
		Hashtable ht = new Hashtable();
		ht.Add("y", 854f);
		ht.Add("time", 0.2f);
		ht.Add("islocal", true);		
		ht.Add("easetype", iTween.EaseType.linear);
		ht.Add("oncompletetarget", gameObject);
		ht.Add("oncomplete", "DestroyWindow");
		iTween.MoveTo(gameObject, ht);
		
		ht = new Hashtable();
		ht.Add("y", 0f);
		ht.Add("time", 0.2f);
		ht.Add("islocal", true);		
		ht.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(window, ht);
	}

	/// <summary>
	/// Private, but iTween reaches it by name through the "oncomplete" entry.
	/// </summary>
	private void DestroyWindow()
	{
		Destroy (this.gameObject);
	}

	//ボタンを押したときの処理
	public void SelectButton(int btnNo){
		//情報行列にボタン番号を入れ直して、描き直す	
		selectNo = btnNo;
		
		ChangeCostume();
        decideBtn.GetComponent<Button>().enabled = true;
	}

	//クリスタル服の着せ替え表示
	private void ChangeCostume(){
        //クリスタル服の一時変更
        KakinClothesItemData data = (KakinClothesItemData)kakinItemController.crystalClothesDataList[selectNo];

		// Body and face start fully transparent so the tween below fades them in from alpha 0.
		chara.transform.Find("CharactorBody").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
		chara.transform.Find("CharactorFace").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

		charactorPlace.SetActive(true);
		chara.GetComponent<CharactorTap>().SetCharaNo(data.itemNo);

		// Tweens a value from 0 to 1 over 0.4 s and passes each step to FadeChara as the alpha.
		Hashtable ht = new Hashtable();
		ht.Add ("from", 0f);
		ht.Add ("to", 1f);
		ht.Add ("time", 0.4f);
		ht.Add ("onupdate", "FadeChara");
		ht.Add ("oncompletetarget", gameObject);
		ht.Add ("oncomplete", "VanishChara");
		iTween.ValueTo(gameObject, ht);

		charactorPlace.transform.Find("chara").gameObject.GetComponent<CharactorTap>().ChangeCostume(gameData.activeGirl.step, data.itemNo);
	}

	/// <summary>
	/// value is the alpha supplied by the iTween ValueTo in ChangeCostume, from 0 up to 1.
	/// </summary>
	public void FadeChara(float value){
		chara.transform.Find("CharactorBody").GetComponent<Image>().color = new Color(1f, 1f, 1f, value);
		chara.transform.Find("CharactorFace").GetComponent<Image>().color = new Color(1f, 1f, 1f, value);
	}

	//決定ボタンを押したときの処理
    public void DecideButtonProcess()
    {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		KakinClothesItemData data = (KakinClothesItemData)kakinItemController.crystalClothesDataList[selectNo];
		costume_crystal = data.buyCrystalNum;

		//クリスタルが足りない場合は「足りませんポップアップ」出す
		if (gameData.crystal < costume_crystal) {

			GameObject alert = Instantiate (shortageAlert);
			alert.GetComponent<KakinShopAlert>().text.text = "クリスタルの原石が足りません。" + "\r\n\r\nクリスタルショップに\r\n行きますか？";
        }
        else
        {
			GameObject alert = Instantiate (costumeAlert);
			alert.GetComponent<KakinClothesAlert>().SetMsg(data.itemName);
        }
	}

    /// <summary>
    /// Deducts the price cached by DecideButtonProcess and uses selectNo as the list index, so it
    /// must follow that call for the same selection.
    /// </summary>
    public void BuyCostume(){
        //購入処理
        gameData.crystal -= costume_crystal;
        selectBtnNo  = 0;

        //ここで、クリスタル服の購入処理を行う。
        KakinClothesItemData data = (KakinClothesItemData)kakinItemController.crystalClothesDataList [selectNo];

		if(GoogleAnalytics.instance){
			GoogleAnalytics.instance.LogEvent("着せ替え購入", data.itemName);//Googleアナリティクス着せ替え購入
		}

		gameData.costumeList.Add (data.itemNo);

        // The old parts are found by the name set in Start and replaced by a new instance under
        // crystalObj.
        Destroy(GameObject.Find("crystalParts"));
        GameObject parts = Instantiate(crystalParts);
        parts.transform.SetParent(crystalObj.transform, false);
		parts.name = "crystalParts"; 

        // Hiding the preview and disabling decide forces a new selection, because selectNo no
        // longer refers to the bought item once it is removed below.
        charactorPlace.SetActive(false);
        decideBtn.GetComponent<Button>().enabled = false;
		CreateWearAlert("今すぐ" + "\r\n【" + data.itemName + "】に\r\n着せ替えますか？", data);

		// RemoveAt shifts every later entry down by one. Removing index 2 from five entries, for
		// example, moves the old entry 3 to index 2.
		kakinItemController.crystalClothesDataList.RemoveAt(selectNo);

		// gameData receives the same list object that was just shortened, then everything is
		// saved.
		gameData.crystalClothesDataList = kakinItemController.crystalClothesDataList;
		gameData.SaveAllData();
    }

	//服を着せ替えるかどうか選択するウィンドウ
	public void CreateWearAlert(string msg, KakinClothesItemData itemData){
		GameObject alert = Instantiate (wearAlert);
		alert.GetComponent<WearAlert> ().SetData (msg, itemData);
	}

	//ガチャショップのボタン
	public void GachaBtn(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		//ガチャを出す
		gachaObj.transform.SetSiblingIndex(1);
		crystalObj.transform.SetSiblingIndex(0);
		crystalTabImg.sprite = crystalTab[1];
		gachaTabImg.sprite = gachaTab[0];
	}

	//クリスタルショップのボタン
	public void CrystalBtn(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		//クリスタルショップを出す
		gachaObj.transform.SetSiblingIndex(0);
		crystalObj.transform.SetSiblingIndex(1);
		crystalTabImg.sprite = crystalTab[0];
		gachaTabImg.sprite = gachaTab[1];
	}

	//ガチャ５０００Ｇボタン
	public void GachaGold(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		Debug.Log(gachaGold);
		// Equal money is enough. The gold confirmation is flagged 0 here and the ticket
		// confirmation 1, so GachaAlert can tell the two payments apart.
		if(gameData.money >= gachaGold){
			//ガチャ実行ウィンドウ
			GameObject gachaAlert = Instantiate(this.gachaAlert) as GameObject;
			GachaAlert alertObj = gachaAlert.GetComponent<GachaAlert>();
			alertObj.SetMsg(gachaGold.ToString() + "Gで\r\nガチャを回します。\r\n\r\nよろしいですか？");
			alertObj.SetFlg(0);
			gachaAlert.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);
		}else{
			//Ｇが足りない
			GameObject gachaShortageAlert = Instantiate(this.gachaShortageAlert) as GameObject;
			GachaAlert alertObj = gachaShortageAlert.GetComponent<GachaAlert>();
			alertObj.SetMsg("お金が足りません。");
			gachaShortageAlert.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);	
		}
	}

	//チケットボタン
	public void GachaTicket(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		// Same check for tickets: with the default ticket cost of 3, having exactly 3 tickets
		// opens the confirmation.
		if(gameData.clothTicket >= ticket){
			//ガチャ実行ウィンドウ
			GameObject gachaAlert = Instantiate(this.gachaAlert) as GameObject;
			GachaAlert alertObj = gachaAlert.GetComponent<GachaAlert>();
			alertObj.SetMsg("仕立て屋チケット" + ticket.ToString() + "枚で\r\nガチャを回します。\r\n\r\nよろしいですか？");
			alertObj.SetFlg(1);
			gachaAlert.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);
		}else{
			//仕立て屋チケットが足りません
			GameObject gachaShortageAlert = Instantiate(this.gachaShortageAlert) as GameObject;
			GachaAlert alertObj = gachaShortageAlert.GetComponent<GachaAlert>();
			alertObj.SetMsg("仕立て屋チケットが足りません。");
			gachaShortageAlert.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);	
		}
	}

	/// <summary>
	/// Stores the tapped button's number so that reused buttons can turn their selector back on.
	/// </summary>
	public void SelectInfo(int btnNo){
		selectBtnNo = btnNo;
	}

	/// <summary>
	/// Counts gacha items whose itemNo is in costumeList. If 3 of 10 are owned, the label shows
	/// "3/10". Repeated entries in costumeList are not counted twice, because each gacha item is
	/// checked only once with Contains.
	/// </summary>
	public void SetAcquisitionRate(){
		int num = 0;
		for (int i = 0; i < kakinItemController.gachaClothesDataList.Count; i++) {
			KakinClothesItemData item = (KakinClothesItemData)kakinItemController.gachaClothesDataList[i];
			if(gameData.costumeList.Contains(item.itemNo)){
				num ++;
			}
		}

		acquisitionRate.text = num.ToString() + "/" + kakinItemController.gachaClothesDataList.Count.ToString();
	}

	public void CreateAcquisitionWindow(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

		GameObject window = Instantiate(acquisitionPref) as GameObject;
		window.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);
	}
}
