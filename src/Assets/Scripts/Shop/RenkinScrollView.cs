/*
 * Binds the vertical crystal shop scroller to ItemController.renkinShopItemList. It works like the
 * costume scroller but sets height instead of width, and it passes each bound cell's item to its
 * RenkinButton.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RenkinScrollView : UIBehaviour, IInfiniteScrollSetup {
   
   private ItemController itemController;
    
   public void OnPostSetupItems()
    {
        var scroller = GetComponent<InfiniteScroll>();

        scroller.onUpdateItem.AddListener(OnUpdateItem);

        GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Clamped;

        var r = GetComponent<RectTransform>();
        var s = r.sizeDelta;
        // Content height is item size times item count, e.g. ItemScale 90 with 6 items gives a
        // height of 540.
        s.y = scroller.ItemScale * itemController.renkinShopItemList.Count;
        r.sizeDelta = s;
    }
    
    public void OnUpdateItem(int itemCount, GameObject obj)
    {

        itemController = GameObject.FindGameObjectWithTag("GameData").GetComponent<ItemController>();

        // Indexes outside the list are hidden rather than bound. The cast assumes each entry is a
        // SaveData.MyItemData.
        if (itemCount < 0 || itemCount >= itemController.renkinShopItemList.Count)
            obj.SetActive(false);
        else
        {
            obj.SetActive(true);
            RenkinButton button = obj.GetComponentInChildren<RenkinButton>();
            button.UpdateItem(itemCount, (SaveData.MyItemData)itemController.renkinShopItemList[itemCount]);
        }

    }
}
