/*
 * Confirmation popup for removing the active girl's equipment. Start places it under
 * ui_popup_place and finds GameData. SelectOK clears the equiped flag on the matching bag entry,
 * zeroes the girl's equipment name and stat bonuses, has the item window rebuild its sheets,
 * saves, and closes. SelectNO only closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TakeOffAlert : MonoBehaviour
{
	public Text text;
	private SaveData.MyItemData selectItemData;
	
	private GameObject game;
	private GameData gameData;
	
	
	void Awake()
	{
	}
	
	void Start()
	{
		// SetParent without false keeps the world transform, so scale and position are reset right
		// after it.
		transform.SetParent(GameObject.Find("ui_popup_place").transform);
		transform.localScale = new Vector2(1.0f, 1.0f);
		transform.localPosition = new Vector2(0f, 0f);
		
		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();
	}
	
	
	public void SelectOK()
	{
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
		
		// Clears the equipment fields even when nothing matched in the bag, so equipItemNo 0 again
		// means nothing is equipped.
		gameData.activeGirl.equipItemNo = 0;
		gameData.activeGirl.equipItemName = string.Empty;
		gameData.activeGirl.itemStr = 0;
		gameData.activeGirl.itemInt = 0;
		gameData.activeGirl.itemApeal = 0;
		gameData.activeGirl.itemMoral = 0;
		gameData.activeGirl.itemDex = 0;
		
		GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW).GetComponent<ItemManager>().AfterTakeOffItemList();
		
		gameData.Save();
		
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

		DestroyWindow();
	}
	
	
	public void SelectNO()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		
		DestroyWindow();
	}
	
	
	private void DestroyWindow()
	{
		Destroy(this.gameObject);
	}
}
