/*
 * Runs a birthday present step: it opens alerts for an offered item or amount of gold, and when
 * one is given it updates GameData, sends the result to the EventWindow object and destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventBirthManager : MonoBehaviour {

	private GameObject game;
	private GameData gameData;
	ItemController itemController;
	private LocalizeData localize;
	public GameObject presentAlert;
	private bool presentItemFirstflg = true;
	
	
	void Awake () {
		game = GameObject.FindGameObjectWithTag("GameData");
		localize = game.GetComponent<LocalizeData>();
		gameData = game.GetComponent<GameData>();
		itemController = game.GetComponent<ItemController>();
        itemController.CreatePresentItemData ();
    }
	
	void Start () {
		name = "BirthEvent";
		transform.localPosition = Vector2.zero;
		transform.localScale = Vector2.one;
	}
	
	public void PresentItem(GameObject obj){
		GameObject alert = Instantiate(presentAlert) as GameObject;
		alert.SendMessage("SetPresentItemMsg",obj.GetComponent<ShopItemData>().shopItem);
	}
	
	public void PresentGold(int gold){
		GameObject alert = Instantiate(presentAlert) as GameObject;
		alert.SendMessage("SetPresentGoldMsg",gold);
	}
	
	public void RemovePresentItem(SaveData.MyItemData itemData){
		for(int i=0;i<gameData.itemList.Count;i++){
			// Only the first entry with a matching itemNo is removed, so one of several copies is
			// given away.
			if(itemData.itemNo == (gameData.itemList[i] as SaveData.MyItemData).itemNo){
				gameData.itemList.RemoveAt(i);
				break;
			}
		}
		
		// Sent before Destroy, which takes effect at the end of the frame, so EventWindow still
		// receives the item data.
		GameObject.Find("EventWindow").SendMessage("BirthDayEndProcess",itemData);
		Destroy(gameObject);
	}

	public void ExpendGold(int gold){
		gameData.money -= gold;
		GameObject.Find("EventWindow").SendMessage("BirthDayEndProcessGold",gold);
		Destroy(gameObject);
	}

}
