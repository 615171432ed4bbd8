/*
 * Holds the item of one shop row; ShopInfiniteScroll sets it on each clone.
 */
using UnityEngine;

// ボタン1個に入るアイテム情報
public class ShopItemData : MonoBehaviour {
	public SaveData.MyItemData shopItem;
}
