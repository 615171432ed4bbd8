/*
 * Drives the background-change window. Start slides the sheet in, copies the current main
 * background into the preview and selects the saved reformNo. ChangeRoom only previews the chosen
 * item. DecideButtonProc asks for confirmation through ReformAlert. DecideProc saves reformNo and
 * copies the preview sprite to the main background.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ReformWindow : MonoBehaviour {

	private const string DEFAULT_ROOM_BG_NAME = "bg_home_0";

	private GameObject game;
	private GameData gameData;
	private GameObject gameManager;
	private KakinItemController kakinItemController;
	private DownloadFileController downloadFileController;

	public GameObject roomChangeParts;
	public GameObject itemPlace;
	public Image roomBg;
	public GameObject reformAlert;
	public Button decideBtn;	
	public int selectNo;

	private GameObject roomChangeSheet;

	public KakinReformItemData selectData;
	
	private void Awake()
	{
		// ReformAlert and ReformButton look this window up by the name "ReformWindow".
		this.name = "ReformWindow";
		game = GameObject.FindGameObjectWithTag ("GameData");
		gameData = game.GetComponent<GameData>();
		gameManager = GameObject.FindGameObjectWithTag ("GameManager");
		kakinItemController = gameManager.GetComponent<KakinItemController> ();
		downloadFileController = gameManager.GetComponent<DownloadFileController> ();
	}

	private void Start()
	{
		roomChangeSheet = Instantiate(roomChangeParts) as GameObject;
		roomChangeSheet.transform.SetParent(itemPlace.transform, false);
		
		FadeInSheet(roomChangeSheet);

		// The preview starts from whatever the main background currently shows.
		roomBg.sprite = GameObject.Find("background").transform.Find("bg").GetComponent<Image>().sprite;
		SelectInfo(gameData.reformNo);
	}

	public void SelectInfo(int btnNo){
		selectNo = btnNo;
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

	public void ReturnStatus()
	{
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		GameObject.Destroy (this.gameObject); ;
	}

	/// <summary>
	/// Preview only; nothing is saved until DecideProc.
	/// </summary>
	public void ChangeRoom(KakinReformItemData data){
		selectData = data;
		decideBtn.enabled = true;
		ChangeRoomProc (data);
	}

	private void ChangeRoomProc(KakinReformItemData data){
		// Item 0 loads bg_home_0 from Resources. Others are downloaded by name, e.g. item 3 gives
		// "bg_home_3".
		if (data.itemNo == 0) {
			roomBg.sprite = Resources.Load<Sprite> (Constant.REFROM_IMG_PATH + DEFAULT_ROOM_BG_NAME);
		} else {
			downloadFileController.SetSprite (roomBg, "bg_home_" + data.itemNo);
		}
	}

		public void DecideButtonProc(){
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
				GameObject obj = (GameObject)Instantiate (reformAlert);
				obj.GetComponent<ReformAlert> ().SetMsg (selectData.itemName);
		}
		
		public void DecideProc(){
				gameData.reformNo = selectData.itemNo;
				// Applies the preview sprite itself, so the main background matches what was shown
				// here.
				GameObject.Find("background").transform.Find("bg").GetComponent<Image>().sprite = roomBg.sprite;
				if (GoogleAnalytics.instance) {
						GoogleAnalytics.instance.LogEvent ("模様替え設定", selectData.itemName);
				}
				gameData.SaveAllData();
		}
}
