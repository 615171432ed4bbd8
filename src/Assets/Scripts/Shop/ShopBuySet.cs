/*
 * Renames itself "BuySet" on Awake, then on Start fills the "BuyItemSet" list with the game data's
 * shop items as buy rows 190 units apart.
 */
using UnityEngine;

public class ShopBuySet : MonoBehaviour
{
	GameData gameData;

	void Awake()
	{
		this.name = "BuySet";
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
	}

	void Start()
	{
		CreateBuyItem();
	}

	/*
	/// 購入アイテムを生成
	*/
	public void CreateBuyItem()
	{
		GameObject.Find("BuyItemSet").GetComponent<ShopInfiniteScroll>().SetUpItem(190, gameData.shopItemList, (int)Constant.SHOP_TYPE.BUY);
	}
}
