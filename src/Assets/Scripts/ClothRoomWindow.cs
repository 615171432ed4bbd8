/*
 * Drives the costume-changing window. Awake caches GameData and the item and download controllers
 * from tagged objects. Start builds the clothes list for the active girl's step, spawns a preview
 * character, slides the clothes sheet in and records the current costume as the selection.
 * ChangeCostume previews a costume behind an animated curtain and only touches selectData.
 * DecideButtonProc opens a ClothAlert, and DecideProc writes the choice to GameData, updates the
 * main-screen character and saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClothRoomWindow : MonoBehaviour {

	private GameObject game;
	private GameData gameData;
	private GameObject gameManager;
	private KakinItemController kakinItemController;
	private DownloadFileController downloadFileController;

	public GameObject clothRoomParts;
	public GameObject colorParts;
	public GameObject charactorPlace;
	public GameObject itemPlace;
	public GameObject clothAlert;
    public Button decideBtn;

		public GameObject curtainL;
		public GameObject curtainR;

	private GameObject clothRoomSheet;
	private GameObject colorSheet;

	private GameObject chara;

	public KakinClothesItemData selectData;
	public int selectNo;

	private enum ACTIVE_SHEET
	{
		CLOTH,
		COLOR,
	};
	private ACTIVE_SHEET activeSheet;
	
	private void Awake()
	{
		// Instantiate appends "(Clone)" to names, so the name is reset to a fixed string here.
		this.name = "ClothRoomWindow";
		game = GameObject.FindGameObjectWithTag ("GameData");
		gameData = game.GetComponent<GameData>();
		gameManager = GameObject.FindGameObjectWithTag ("GameManager");
		kakinItemController = gameManager.GetComponent<KakinItemController> ();
		downloadFileController = gameManager.GetComponent<DownloadFileController> ();
	}

	private void Start () {

		// Must run before the loop below, which reads girlStepClothesDataList.
		kakinItemController.CreateGirlStepClothesList (gameData.activeGirl.step);
		// The prefab path ends in the step number, so step 2 loads Constant.CHARA_PREFAB +
		// "chara2".
		chara = Instantiate(Resources.Load(Constant.CHARA_PREFAB + "chara" + gameData.activeGirl.step.ToString() )) as GameObject;
		chara.name = "chara";
		chara.transform.SetParent (charactorPlace.transform, false);
		chara.GetComponent<CharactorTap> ().SetCharaNo (gameData.costumeNo);


		CreateSheets ();
		activeSheet = ACTIVE_SHEET.CLOTH;

		FadeInSheet(clothRoomSheet);

		// If any item matches costumeNo, selectNo becomes costumeNo and the loop stops. Otherwise
		// each miss before that sets it to 0. With itemNos [0,3,5] and costumeNo 5, selectNo goes
		// 0, 0, then 5. With no match it ends at 0. With an empty list it keeps its current value.
		for(int i=0; i < kakinItemController.girlStepClothesDataList.Count; i++){
			KakinClothesItemData itemData = kakinItemController.girlStepClothesDataList[i] as KakinClothesItemData;
			if(itemData.itemNo == gameData.costumeNo){
				SelectInfo (gameData.costumeNo);
				break;
			}else{
				SelectInfo (0);
			}
		}

	}

	/// <summary>
	/// Only records the number; no sprite or button changes here.
	/// </summary>
	public void SelectInfo(int btnNo){
		selectNo = btnNo;
	}

	private void CreateSheets()
	{
		clothRoomSheet = Instantiate(clothRoomParts) as GameObject;
		clothRoomSheet.transform.SetParent(itemPlace.transform, false);
	}


	/// <summary>
	/// Places the sheet at local x=480 and tweens it to x=0 over 0.3 s.
	/// </summary>
	private void FadeInSheet(GameObject obj)
	{
		obj.transform.localPosition = new Vector2(480f, 0);
		Hashtable hash = new Hashtable();
		hash.Add("x", 0f);
		hash.Add("time", 0.3f);
		hash.Add("easetype", iTween.EaseType.easeInOutExpo);
		hash.Add("islocal", true);
		iTween.MoveTo(obj, hash);
	}

	/// <summary>
	/// Tweens from wherever the sheet is to local x=-480, the mirror of FadeInSheet.
	/// </summary>
	private void FadeOutSheet(GameObject obj)
	{
		Hashtable hash = new Hashtable();
		hash.Add("x", -480f);
		hash.Add("time", 0.3f);
		hash.Add("easetype", iTween.EaseType.easeInOutExpo);
		hash.Add("islocal", true);
		iTween.MoveTo(obj, hash);
	}

	public void ReturnStatus()
	{
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		GameObject.Destroy(this.gameObject);
	}

	/// <summary>
	/// The curtains start closing over 0.2 s, and OpenCurtain waits 0.3 s before swapping the
	/// sprite, so the swap happens behind closed curtains.
	/// </summary>
	public void ChangeCostume(KakinClothesItemData data){
		CloseCurtain ();
		selectData = data;
        decideBtn.enabled = true;
		StartCoroutine(OpenCurtain(data));
	}

	/// <summary>
	/// Moves each curtain to local x=∓100 over 0.2 s, linear.
	/// </summary>
	public void CloseCurtain(){
		Hashtable curtainLHash = new Hashtable();
		curtainLHash.Add("x", -100f);
		curtainLHash.Add("time", 0.2f);
		curtainLHash.Add("easetype", iTween.EaseType.linear);
		curtainLHash.Add("islocal", true);
		iTween.MoveTo(curtainL, curtainLHash);

		Hashtable curtainRHash = new Hashtable();
		curtainRHash.Add("x", 100f);
		curtainRHash.Add("time", 0.2f);
		curtainRHash.Add("easetype", iTween.EaseType.linear);
		curtainRHash.Add("islocal", true);
		iTween.MoveTo(curtainR, curtainRHash);
	}

	/// <summary>
	/// Timeline: 0.3 s wait, sprite swap, 0.2 s, curtains tween back to ±445 over 0.2 s, 0.2 s
	/// wait, then the costume buttons are re-enabled.
	/// </summary>
	IEnumerator OpenCurtain(KakinClothesItemData data){
		yield return new WaitForSeconds(0.3f);

		Image charaBody = chara.transform.Find ("CharactorBody").gameObject.GetComponent<Image>();

    Debug.Log(data.itemNo);

		// Item 0 uses the bundled full-body sprite. Other items go through the download controller
		// by name, e.g. step 1 item 4 gives "chara_1_body_4".
		if(data.itemNo == 0){
			charaBody.sprite = Resources.Load<Sprite>(Constant.CHARACTOR_BODY_PATH + "chara" + gameData.activeGirl.step + "body_full");
		}else{
			downloadFileController.SetSprite(charaBody, "chara_" + gameData.activeGirl.step.ToString() + "_body_" + data.itemNo);
		}


		yield return new WaitForSeconds(0.2f);

		Hashtable curtainLHash = new Hashtable();
		curtainLHash.Add("x", -445f);
		curtainLHash.Add("time", 0.2f);
		curtainLHash.Add("easetype", iTween.EaseType.linear);
		curtainLHash.Add("islocal", true);
		iTween.MoveTo(curtainL, curtainLHash);
		
		Hashtable curtainRHash = new Hashtable();
		curtainRHash.Add("x", 445f);
		curtainRHash.Add("time", 0.2f);
		curtainRHash.Add("easetype", iTween.EaseType.linear);
		curtainRHash.Add("islocal", true);
		iTween.MoveTo(curtainR, curtainRHash);

		yield return new WaitForSeconds(0.2f);
		
		// Only enables buttons for item 0 or items in costumeList; others are left as they are.
		GameObject[] btns = GameObject.FindGameObjectsWithTag("CostumeBtn");

		foreach(GameObject btn in btns){
			if( btn.GetComponent<ClothRoomButton>().data.itemNo == 0 ||
			   gameData.costumeList.Contains( btn.GetComponent<ClothRoomButton>().data.itemNo ) ){
				btn.GetComponent<Button> ().enabled = true;
			}
		}

	}

		/// <summary>
		/// Reads selectData.itemName, so a costume must have been selected first.
		/// </summary>
		public void DecideButtonProc(){
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
				GameObject obj = (GameObject)Instantiate (clothAlert);
				obj.GetComponent<ClothAlert> ().SetMsg (selectData.itemName);
		}

		/// <summary>
		/// Updates the "chara" under CharactorSet, which is the main-screen character, not this
		/// window's preview.
		/// </summary>
		public void DecideProc(){
				gameData.costumeNo = selectData.itemNo;
				GameObject.Find("CharactorSet").transform.Find("chara").gameObject.GetComponent<CharactorTap>().ChangeCostume(gameData.activeGirl.step, gameData.costumeNo);

        if (GoogleAnalytics.instance) {
            GoogleAnalytics.instance.LogEvent("着せ替え設定", selectData.itemName);
        }
				gameData.SaveAllData();
    }
}
