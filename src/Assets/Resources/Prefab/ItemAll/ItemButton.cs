/*
 * Fills one list row from an owned item: the item goes into ShopItemData, the icon and name go
 * into the UI, and the equip mark shows only when the item is equipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemButton : MonoBehaviour {
	public Image icon;
	public Text itemName;
    public GameObject equipIcon;

	private int btnNo;

	public void UpdateItem( int count, SaveData.MyItemData itemData) {
			btnNo = count;

			gameObject.GetComponent<ShopItemData>().shopItem = itemData;
			icon.sprite = Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + itemData.itemDetail.icon);

			itemName.text = itemData.itemDetail.item_name;

			if( itemData.equiped){
					equipIcon.SetActive(true);
			}else{
					equipIcon.SetActive(false);
		}
}
}
