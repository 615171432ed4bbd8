/*
 * Rebuilds the shop list on each SetUpItem call. It hides the template child, destroys every other
 * child, then clones the template once per item, filling its item reference, icon, name and price.
 * BUY type shows the buying price; any other type shows the selling price.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

// ショップのアイテム一覧（子の "BuyItem" / "SellItem" をひな形に並べる）
public class ShopInfiniteScroll : MonoBehaviour
{
	public void SetUpItem(int itemSize, ArrayList items, int type)
	{
		bool buyFlg = (type == (int)Constant.SHOP_TYPE.BUY);
		GameObject itemBase = transform.Find(buyFlg ? "BuyItem" : "SellItem").gameObject;
		itemBase.SetActive(false);
		foreach (Transform old in transform) if (old.gameObject != itemBase) Destroy(old.gameObject);

		for (int i = 0; i < items.Count; i++)
		{
			SaveData.MyItemData itemData = items[i] as SaveData.MyItemData;

			GameObject obj = Instantiate(itemBase);
			obj.name = itemBase.name + i;
			obj.transform.SetParent(transform, false);
			// Rows stack downward from the template; with itemSize 190, row 2 sits 380 below it.
			obj.transform.localPosition = itemBase.transform.localPosition + new Vector3(0, -itemSize * i, 0);

			obj.GetComponent<ShopItemData>().shopItem = itemData;
			obj.transform.Find("Icon").GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + itemData.itemDetail.icon);
			obj.transform.Find("ItemName").GetComponent<Text>().text = itemData.itemDetail.item_name;
			obj.transform.Find("Price").GetComponent<Text>().text = (buyFlg ? itemData.itemDetail.buying_price : itemData.itemDetail.selling_price) + " Gold";
			obj.SetActive(true);
		}
	}
}
