/*
 * Runs the bag window, which lists the player's items on three sheets (equip, use, other), shows
 * one sheet at a time, and turns a tapped item into the matching confirmation popup. Awake finds
 * the shared GameData object and its components. Start asks ItemController to rebuild its bag
 * lists before the sheets are instantiated under scrollBase. UseItem and EquipItem change
 * gameData.activeGirl and gameData.itemList, then rebuild the lists and sheets and save.
 * activeSheet records the visible sheet, and SetAlbumTab keeps the tab animators in step with it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class ItemManager : MonoBehaviour
{
	private const float POSITION_ACTIVE_X = 0f;
	private const float POSITION_PASSIVE_X_L = -500f;
	private const float POSITION_PASSIVE_X_R = 500f;
	
	/// <summary>
	/// A sheet slides in from local y=900 down to y=0 and leaves by sliding down to y=-900.
	/// </summary>
	private const float POSITION_PASSIVE_Y_UPPER = 900f;
	private const float POSITION_PASSIVE_Y_BOTTOM = -900f;
	/// <summary>
	/// This is used as iTween's "time", so it is a duration in seconds, not a speed.
	/// </summary>
	private const float WINDOW_MOVE_SPEED = 0.3f;
	
	
	private const float SIZE_ITEM_WIDTH = 420.0f;
	private const float SIZE_ITEM_HEIGHT = 100.0f;
	
	
	
	/// <summary>
	/// NONE matches no tab; ReCreateSheets sets it briefly so that the Select methods pass their
	/// early-return check.
	/// </summary>
	private enum ACTIVE_SHEET
	{
		EQUIP = 0,
		USE = 1,
		OTHER = 2,
		NONE = 3
	}
	
	
	/// <summary>
	/// Compared as an int against itemDetail.item_type; ItemProcess opens a popup only for equip
	/// and useItem.
	/// </summary>
	public enum ItemType
	{
		equip = 0,
		useItem = 1,
		other = 2,
		selling = 3
	}
	
	
	public GameObject EquipItemSet;
	public GameObject UseItemSet;
	public GameObject OtherItemSet;
	public Text maxCarryNum;
	public Text nowCarryNum;
	public GameObject equipAlert;
	public GameObject useAlert;
	public GameObject takeOffAlert;
	public GameObject unUserAlert;
	
	
	public Image equipItemButtonImage;
	public Image useItemButtonImage;
	public Image otherItemButtonImage;
	
	
	
	private GameObject game;
	private ItemController itemController;
	private GameData gameData;
	private GameManager gameManager;
	private bool equipItemFirstflg = true;
	private bool useItemFirstflg = true;
	private bool otherItemFirstflg = true;
	
	
	public Transform scrollBase;
	/// <summary>
	/// Tab images in the order equip, use, other; SetAlbumTab indexes 0 to 2 and expects an
	/// Animator on each one.
	/// </summary>
	public Image[] buttons;
	
	
	/// <summary>
	/// Filled by JudgeUseItem with the text of the last failed check, and read by ItemProcess when
	/// unUseFlg is set.
	/// </summary>
	private string unUseMessage = string.Empty;
	/// <summary>
	/// JudgeUseItem sets this but never clears it, so ItemProcess has to reset it after showing the
	/// refusal.
	/// </summary>
	private bool unUseFlg;
	
	
	
	
	private LocalizeData localize;

	private ACTIVE_SHEET activeSheet;

	private GameObject sheet_equip;
	private GameObject sheet_use;
	private GameObject sheet_other;
	
	
	void Awake()
	{
		// The fixed name lets ItemProcess and TakeOffAlert find this window with GameObject.Find;
		// passing false to SetParent keeps the local layout.
		name = Constant.GO_MAIN_ITEM_WINDOW;
		transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_WINDOW).transform, false);
		// If no object carries the GameData or GameManager tag, the Find returns null and the
		// chained GetComponent calls throw.
		game = GameObject.FindGameObjectWithTag ("GameData");
		localize = game.GetComponent <LocalizeData> ();
		gameData = game.GetComponent<GameData>();
		itemController = game.GetComponent<ItemController>();
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		
		// Screen logging is skipped when no analytics instance exists.
		if (GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen ("Bag");
		}
	}
	
	
	void Start()
	{
		maxCarryNum.text = gameData.maxCarry.ToString();
		nowCarryNum.text = gameData.itemList.Count.ToString();
		
		// Rebuilds ItemController's bag lists from gameData before the sheets are created.
		itemController.CreateBagItemData();
		
		activeSheet = ACTIVE_SHEET.EQUIP;
		SetAlbumTab();
		
		MakeTreeSheets();
		
		// The equip sheet slides in while the other two slide down, which matches activeSheet
		// being EQUIP.
		FadeInSheet(sheet_equip);
		FadeOutSheet(sheet_use);
		FadeOutSheet(sheet_other);
	}
	
	
	
	/// <summary>
	/// Fires a Select trigger on the active tab and Normal triggers on the other two; with NONE it
	/// fires no triggers.
	/// </summary>
	private void SetAlbumTab()
	{
		switch (activeSheet)
		{
		case ACTIVE_SHEET.EQUIP:
			buttons[0].GetComponent<Animator>().SetTrigger("Bag_Tab_Equip_Select");
			buttons[1].GetComponent<Animator>().SetTrigger("Bag_Tab_Use_Normal");
			buttons[2].GetComponent<Animator>().SetTrigger("Bag_Tab_Other_Normal");
			break;
		case ACTIVE_SHEET.USE:
			buttons[0].GetComponent<Animator>().SetTrigger("Bag_Tab_Equip_Normal");
			buttons[1].GetComponent<Animator>().SetTrigger("Bag_Tab_Use_Select");
			buttons[2].GetComponent<Animator>().SetTrigger("Bag_Tab_Other_Normal");
			break;
		case ACTIVE_SHEET.OTHER:
			buttons[0].GetComponent<Animator>().SetTrigger("Bag_Tab_Equip_Normal");
			buttons[1].GetComponent<Animator>().SetTrigger("Bag_Tab_Use_Normal");
			buttons[2].GetComponent<Animator>().SetTrigger("Bag_Tab_Other_Select");
			break;
		}
	}
	
	
	private void DestroyWindow()
	{
		Destroy (this.gameObject);
	}
	



	
	/// <summary>
	/// Each call instantiates new copies of the three sheet prefabs and overwrites the sheet
	/// fields, so callers must remove the old copies first, as ReCreateSheets does.
	/// </summary>
	private void MakeTreeSheets()
	{
		sheet_equip = Instantiate (EquipItemSet);
		sheet_equip.transform.SetParent(scrollBase, false);
		
		sheet_use = Instantiate (UseItemSet);
		sheet_use.transform.SetParent(scrollBase, false);
		
		sheet_other = Instantiate (OtherItemSet);
		sheet_other.transform.SetParent(scrollBase, false);
	}
	
	
	private void ReCreateSheets()
	{
		// Removes every child of scrollBase, which includes the previous sheets; Destroy takes
		// effect at the end of the frame.
		foreach(Transform n in scrollBase.transform)
		{
			Destroy (n.gameObject);
		}
		
		MakeTreeSheets();
		
		switch (activeSheet)
		{
		case ACTIVE_SHEET.EQUIP:
			// Moving away from the current value lets SelectWindowEquip run its full path and
			// slide the fresh sheet in; this also plays the select sound.
			activeSheet = ACTIVE_SHEET.NONE;
			SelectWindowEquip();
			break;
		case ACTIVE_SHEET.USE:
			activeSheet = ACTIVE_SHEET.NONE;
			SelectWindowUse();
			break;
		case ACTIVE_SHEET.OTHER:
			activeSheet = ACTIVE_SHEET.NONE;
			SelectWindowOther();
			break;
		}
	}
	
	
	
	public void ItemProcess(GameObject obj)
	{
		
		// The tapped button must carry ShopItemData; its shopItem is the bag entry that is acted
		// on.
		SaveData.MyItemData item = obj.GetComponent<ShopItemData>().shopItem;
		
		switch (item.itemDetail.item_type)
		{
			case ((int)ItemType.equip):
				// For an equipped item, the take-off popup shows the active girl's current
				// equipment name; otherwise the equip popup receives the item.
				if (item.equiped)
				{
					GameObject TakeOffAlert = (GameObject)Instantiate(takeOffAlert);
					TakeOffAlert.GetComponent<TakeOffAlert>().text.text = "【" + gameData.activeGirl.equipItemName + "】\r\nを外します。\r\n\r\nよろしいですか？";
				}
				else
				{
					GameObject EquipAlert = (GameObject)Instantiate(equipAlert);
					EquipAlert.GetComponent<ItemAlert>().SetSelectItme(item);
				}
				break;
			case ((int)ItemType.useItem):
				// Checks the item before any popup opens: a failed check shows the refusal
				// message, and a passing one opens the use confirmation.
				JudgeUseItem(item);
				if (unUseFlg)
				{
					GameObject UnUserAlert = (GameObject)Instantiate(unUserAlert);
					UnUserAlert.GetComponent<UnUserAlert>().SetMessge(unUseMessage);
					// Clearing the flag here means the next JudgeUseItem call starts clean.
					unUseFlg = false;
				}
				else
				{
					GameObject UserAlert = (GameObject)Instantiate(useAlert);
					UserAlert.GetComponent<ItemAlert>().SetSelectItme(item);
				}
				break;
			// Items of type other or selling produce no reaction when tapped.
			case ((int)ItemType.other):
				break;
			default:
				break;
		}
	}
	
	
	/// <summary>
	/// Linear search of itemList by itemNo that returns the first match, or null when nothing
	/// matches.
	/// </summary>
	private SaveData.MyItemData GetItemData(long itemNo)
	{
		SaveData.MyItemData result = null;
		
		for (int i = 0; i < gameData.itemList.Count; i++)
		{
			if (itemNo == ((SaveData.MyItemData)gameData.itemList[i]).itemNo)
			{
				result = (SaveData.MyItemData)gameData.itemList[i];
				break;
			}
		}
		return result;
	}
	
	
	
	
	/// <summary>
	/// Applies each nonzero effect to the active girl, removes the item from the bag, rebuilds the
	/// lists and sheets, updates the count, saves, and shows a toast. Each effect overwrites
	/// toastMsg, so only the last applied effect is announced: an item with height 2 and bust 1
	/// toasts the bust text.
	/// </summary>
	private void UseItem(SaveData.MyItemData useItem)
	{
		string toastMsg = string.Empty;
		
		if (useItem.itemDetail.rst_fatigue != 0)
		{
			gameData.activeGirl.fatigue = gameData.activeGirl.fatigue + useItem.itemDetail.rst_fatigue;
			// Fatigue is floored at zero: fatigue 5 with rst_fatigue -10 gives -5, which becomes
			// 0. The toast shows the absolute value, 10.
			if (gameData.activeGirl.fatigue < 0)
			{
				gameData.activeGirl.fatigue = 0;
			}
			
			toastMsg = "疲労度" + Mathf.Abs(useItem.itemDetail.rst_fatigue).ToString() + "回復";
		}
		
		if (useItem.itemDetail.height != 0)
		{
			gameData.activeGirl.height = gameData.activeGirl.height + useItem.itemDetail.height;
			if (useItem.itemDetail.height > 0)
			{
				toastMsg = "身長+" + useItem.itemDetail.height.ToString();
			}
			else
			{
				toastMsg = "身長" + useItem.itemDetail.height.ToString();
			}
		}
		
		if (useItem.itemDetail.weight != 0)
		{
			gameData.activeGirl.weight = gameData.activeGirl.weight + useItem.itemDetail.weight;
			if (useItem.itemDetail.weight > 0)
			{
				toastMsg = "体重+" + useItem.itemDetail.weight.ToString();
			}
			else
			{
				toastMsg = "体重" + useItem.itemDetail.weight.ToString();
			}
		}
		
		if (useItem.itemDetail.bust != 0)
		{
			gameData.activeGirl.bust = gameData.activeGirl.bust + useItem.itemDetail.bust;
			if (useItem.itemDetail.bust > 0)
			{
				toastMsg = "バスト+" + useItem.itemDetail.bust.ToString();
			}
			else
			{
				toastMsg = "バスト" + useItem.itemDetail.bust.ToString();
			}
		}
		
		if (useItem.itemDetail.waist != 0)
		{
			gameData.activeGirl.waist = gameData.activeGirl.waist + useItem.itemDetail.waist;
			if (useItem.itemDetail.waist > 0)
			{
				toastMsg = "ウエスト+" + useItem.itemDetail.waist.ToString();
			}
			else
			{
				toastMsg = "ウエスト" + useItem.itemDetail.waist.ToString();
			}
		}

		
		if (useItem.itemDetail.hip != 0)
		{
			gameData.activeGirl.hip = gameData.activeGirl.hip + useItem.itemDetail.hip;
			if (useItem.itemDetail.hip > 0)
			{
				toastMsg = "ヒップ+" + useItem.itemDetail.hip.ToString();
			}
			else
			{
				toastMsg = "ヒップ" + useItem.itemDetail.hip.ToString();
			}
		}
		
		if (useItem.itemDetail.rst_adventure_cd)
		{
			// Sets the last adventure time exactly Constant.ADV_RESET_TIME hours in the past, and
			// the toast reports that adventuring is available again.
			gameData.advLastDate = System.DateTime.Now.AddHours(-1 * Constant.ADV_RESET_TIME);
			
			toastMsg = "冒険に行けるようになりました";
		}
		
		if (useItem.itemDetail.bug_size != 0)
		{
			gameData.maxCarry = gameData.maxCarry + useItem.itemDetail.bug_size;
			
			toastMsg = "カバンの最大所持数+" + useItem.itemDetail.bug_size.ToString();
		}
		
		
		// Removes only the first entry whose itemNo matches.
		for (int i = 0; i < gameData.itemList.Count; i++)
		{
			if (useItem.itemNo == ((SaveData.MyItemData)gameData.itemList[i]).itemNo)
			{
				gameData.itemList.RemoveAt(i);
				break;
			}
		}
		
		// The lists are rebuilt before the sheets are recreated, so the new sheets read a bag
		// without the used item.
		itemController.CreateBagItemData();
		ReCreateSheets();
		
		nowCarryNum.text = gameData.itemList.Count.ToString();
		
		gameData.SaveAllData();
		
		// SendMessage calls the method named ShowToast on the GameManager object and passes it the
		// text.
		gameManager.SendMessage("ShowToast", toastMsg);
	}
	





	
	/// <summary>
	/// Tests each nonzero effect against the Constant limits without changing any data. Every
	/// failed check sets unUseFlg, and each later failure overwrites unUseMessage, so the last
	/// failed check is the one reported. The limit checks are strict, so a result exactly equal to
	/// a MIN or MAX value passes.
	/// </summary>
	private void JudgeUseItem(SaveData.MyItemData useItem)
	{
		if (useItem.itemDetail.rst_fatigue != 0 && gameData.activeGirl.fatigue == 0)
		{
			unUseFlg = true;
			unUseMessage = "疲労度が0の時は\r\n【" + useItem.itemDetail.item_name + "】\r\nは使用できません。";
		}
		
		if (useItem.itemDetail.height != 0)
		{
			// Compares the projected value, current plus change, and not the change alone.
			float girlHeight = gameData.activeGirl.height + useItem.itemDetail.height;
			if (girlHeight < Constant.MIN_GIRL_HEIGHT)
			{	
				unUseFlg = true;
				unUseMessage = "身長が" + Constant.MIN_GIRL_HEIGHT + "cm以下になるの場合は\r\n【" + useItem.itemDetail.item_name + "】\r\nは使用できません。";
			}
			else if (girlHeight > Constant.MAX_GIRL_HEIGHT)
			{
				unUseFlg = true;
				unUseMessage = "身長が" + Constant.MAX_GIRL_HEIGHT + "cm以上になるの場合は\r\n【" + useItem.itemDetail.item_name + "】\r\nは使用できません。";
			}
		}
		
		if (useItem.itemDetail.weight != 0)
		{
			float girlWeight = gameData.activeGirl.weight + useItem.itemDetail.weight;
			if (girlWeight < Constant.MIN_GIRL_WEIGHT)
			{
				unUseFlg = true;
				unUseMessage = "体重が" + Constant.MIN_GIRL_WEIGHT + "kg以下になるの場合は\r\n【" + useItem.itemDetail.item_name + "】\r\nは使用できません。";
			}
			else if (girlWeight > Constant.MAX_GIRL_WEIGHT)
			{
				unUseFlg = true;
				unUseMessage = "体重が" + Constant.MAX_GIRL_WEIGHT + "kg以上になるの場合は\r\n【" + useItem.itemDetail.item_name + "】\r\nは使用できません。";
			}
		}

		
		if (useItem.itemDetail.bust != 0)
		{
			float girlBust = gameData.activeGirl.bust + useItem.itemDetail.bust;
			if (girlBust < Constant.MIN_GIRL_BUST)
			{
				unUseFlg = true;
				unUseMessage = "バストが" + Constant.MIN_GIRL_BUST + "cm以下になるの場合は\r\n【" + useItem.itemDetail.item_name + "】\r\nは使用できません。";
			}
			else if (girlBust > Constant.MAX_GIRL_BUST)
			{
				unUseFlg = true;
				unUseMessage = "バストが" + Constant.MAX_GIRL_BUST + "cm以上になるの場合は\r\n【" + useItem.itemDetail.item_name + "】\r\nは使用できません。";
			}
		}
		
		
		if (useItem.itemDetail.waist != 0)
		{
			float girlWaist = gameData.activeGirl.waist + useItem.itemDetail.waist;
			if (girlWaist < Constant.MIN_GIRL_WAIST)
			{
				unUseFlg = true;
				unUseMessage = "ウェストが" + Constant.MIN_GIRL_WAIST + "cm以下になるの場合は\r\n【" + useItem.itemDetail.item_name + "】\r\nは使用できません。";
			}
			else if (girlWaist > Constant.MAX_GIRL_WAIST)
			{
				unUseFlg = true;
				unUseMessage = "ウェストが" + Constant.MAX_GIRL_WAIST + "cm以上になるの場合は\r\n【" + useItem.itemDetail.item_name + "】\r\nは使用できません。";
			}
		}
		
		
		if (useItem.itemDetail.hip != 0)
		{
			float girlHip = gameData.activeGirl.hip + useItem.itemDetail.hip;
			if (girlHip < Constant.MIN_GIRL_HIP)
			{
				unUseFlg = true;
				unUseMessage = "ヒップが" + Constant.MIN_GIRL_HIP + "cm以下になるの場合は\r\n【" + useItem.itemDetail.item_name + "】\r\nは使用できません。";
			}
			else if (girlHip > Constant.MAX_GIRL_HIP)
			{
				unUseFlg = true;
				unUseMessage = "ヒップが" + Constant.MAX_GIRL_HIP + "cm以上になるの場合は\r\n【" + useItem.itemDetail.item_name + "】\r\nは使用できません。";
			}
		}
		
		if (useItem.itemDetail.rst_adventure_cd)
		{
			// Refuses the cooldown reset when UIManager's adventure-time button is disabled, a
			// state the message describes as adventuring already being available. The call throws
			// if no Set_UI object exists.
			if (!GameObject.Find("Set_UI").GetComponent<UIManager>().btnAdvTime.enabled)
			{
				unUseFlg = true;
				unUseMessage = "冒険に行ける状態のため\r\n【" + useItem.itemDetail.item_name + "】は\r\n使えません。";
			}
		}
	}
	
	
	void EquipItem(SaveData.MyItemData euipItem)
	{
		// equipItemNo 0 means nothing is equipped; otherwise the previously equipped bag entry
		// loses its equiped flag first.
		if (gameData.activeGirl.equipItemNo != 0)
		{
			for (int i = 0; i < gameData.itemList.Count; i++)
			{
				if (gameData.activeGirl.equipItemNo == ((SaveData.MyItemData)gameData.itemList[i]).itemNo)
				{
					((SaveData.MyItemData)gameData.itemList[i]).equiped = false;
					break;
				}
			}
		}
		
		// Looks the item up again in itemList and marks that entry equipped. If the number is not
		// in the list, myItem is null and the next line throws.
		SaveData.MyItemData myItem = GetItemData (euipItem.itemNo);
		
		myItem.equiped = true;
		gameData.activeGirl.equipItemNo = myItem.itemNo;
		gameData.activeGirl.equipItemName = myItem.itemDetail.item_name;
		// Copies the item's stat bonuses onto the girl so they stay in effect while it is
		// equipped; TakeOffAlert sets them back to 0.
		gameData.activeGirl.itemStr = myItem.itemDetail.up_str;
		gameData.activeGirl.itemInt = myItem.itemDetail.up_int;
		gameData.activeGirl.itemApeal = myItem.itemDetail.up_apl;
		gameData.activeGirl.itemMoral = myItem.itemDetail.up_mrl;
		gameData.activeGirl.itemDex = myItem.itemDetail.up_dex;
		
		ReCreateSheets ();

		gameData.SaveAllData();
	}
	
	
	/// <summary>
	/// TakeOffAlert calls this after unequipping so the sheets redraw with the new equipped state.
	/// </summary>
	public void AfterTakeOffItemList()
	{
		ReCreateSheets ();
	}
	
	
	
	
	
	
	private void FadeInSheet(GameObject obj)
	{
		// Jumps the sheet to the top position first, so it always slides in from above, whatever
		// its last position was.
		obj.transform.localPosition = new Vector2                   (POSITION_ACTIVE_X, POSITION_PASSIVE_Y_UPPER);
		Hashtable tparam = new                Hashtable ();
		
		tparam.Add                            ("y", 0.0f);
		tparam.Add                            ("time", WINDOW_MOVE_SPEED);
		tparam.Add                            ("easetype", iTween.EaseType.easeInOutExpo);
		tparam.Add                            ("islocal", true);
		iTween.MoveTo                         (obj, tparam);
	}
	
	
	private void FadeOutSheet(GameObject obj)
	{
		// No start position is set; the sheet tweens from wherever it is down to y=-900.
		Hashtable tparam = new                Hashtable ();
		
		tparam.Add                            ("y", POSITION_PASSIVE_Y_BOTTOM);
		tparam.Add                            ("time", WINDOW_MOVE_SPEED);
		tparam.Add                            ("easetype", iTween.EaseType.easeInOutExpo);
		tparam.Add                            ("islocal", true);
		iTween.MoveTo                         (obj, tparam);
	}
	
	
	private void FadeInWindow()
	{	
		Hashtable tparam = new                Hashtable ();
		
		tparam.Add                            ("y", POSITION_PASSIVE_Y_UPPER);
		tparam.Add                            ("time", WINDOW_MOVE_SPEED);
		tparam.Add                            ("easetype", iTween.EaseType.easeInOutExpo);
		tparam.Add                            ("islocal", true);
		// MoveFrom animates the whole window from y=900 to its current position.
		iTween.MoveFrom                       (gameObject, tparam);
	}
	
	
	private void FadeOutWindow()
	{	
		Hashtable tparam = new                Hashtable ();
		
		tparam.Add                            ("y", POSITION_PASSIVE_Y_BOTTOM);
		tparam.Add                            ("time", WINDOW_MOVE_SPEED);
		tparam.Add                            ("easetype", iTween.EaseType.easeInOutExpo);
		// After the slide ends, iTween calls DestroyWindow on this window by name.
		tparam.Add                            ("oncompletetarget", gameObject);
		tparam.Add                            ("oncomplete", "DestroyWindow");
		tparam.Add                            ("islocal", true);
		iTween.MoveTo                         (gameObject, tparam);
	}
	
	
	public void SelectWindowEquip()
	{
		// The select sound plays even when the tab is already active; in that case nothing else
		// happens.
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		
		if (activeSheet == ACTIVE_SHEET.EQUIP)
		{
			return;
		}
		
		FadeOutSheet(sheet_use);
		FadeOutSheet(sheet_other);
		
		FadeInSheet(sheet_equip);
		
		activeSheet = ACTIVE_SHEET.EQUIP;
		SetAlbumTab();
	}
	
	
	public void SelectWindowUse()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		
		if (activeSheet == ACTIVE_SHEET.USE)
		{
			return;
		}
		
		FadeOutSheet(sheet_equip);
		FadeOutSheet(sheet_other);
		
		FadeInSheet(sheet_use);
		
		activeSheet = ACTIVE_SHEET.USE;
		SetAlbumTab();
	}

	
	public void SelectWindowOther()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

		if (activeSheet == ACTIVE_SHEET.OTHER)
		{
			return;
		}
		
		FadeOutSheet(sheet_equip);
		FadeOutSheet(sheet_use);
		
		FadeInSheet(sheet_other);
		
		activeSheet = ACTIVE_SHEET.OTHER;
		SetAlbumTab();
	}
	
	
	/// <summary>
	/// Counts the itemList entries whose item_type equals the given type; an empty bag gives 0.
	/// </summary>
	private int GetItemCount(ItemType itemType)
	{
		int count = 0;
		
		for (int j = 0; j < gameData.itemList.Count; j++)
		{
			if (((SaveData.MyItemData)gameData.itemList[j]).itemDetail.item_type == (int)itemType)
			{
				count++;
			}
		}
		
		return count;
	}
}
