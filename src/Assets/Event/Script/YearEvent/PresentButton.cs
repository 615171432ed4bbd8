/*
 * Fills one button with an owned item: it hands the item data to the attached ShopItemData and
 * shows the item's name and its icon sprite loaded from Resources, hiding the icon when the item
 * code is 1000.
 */
using UnityEngine;
using UnityEngine.UI;

public class PresentButton : MonoBehaviour
{
    public Image icon;
    public Text itemName;

    private int btnNo;

    public void UpdateItem(int count, SaveData.MyItemData itemData)
    {
        this.btnNo = count;
        gameObject.GetComponent<ShopItemData>().shopItem = itemData;
        
        // 現金アイコンの時
        if (itemData.itemDetail.item_cd == 1000)
        {
            this.icon.enabled = false;
        }
        else
        {
            this.icon.sprite = Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + itemData.itemDetail.icon);
        }
        this.itemName.text = itemData.itemDetail.item_name;
    } 
}
