/*
 * Binds the horizontal costume scroller to KakinItemController.girlStepClothesDataList. After
 * setup it registers OnUpdateItem, clamps scrolling and sizes the content to the list, and each
 * bound cell is passed to its ClothRoomButton.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClothRoomScrollView : UIBehaviour, IInfiniteScrollSetup {
   
    private KakinItemController kakinItemController;

    public void OnPostSetupItems()
    {
        var scroller = GetComponent<InfiniteScroll>();

        scroller.onUpdateItem.AddListener(OnUpdateItem);

        GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Clamped;

        var r = GetComponent<RectTransform>();
        var s = r.sizeDelta;
        // Content width is item size times entry count, e.g. ItemScale 120 with 5 costumes gives a
        // width of 600.
        s.x = scroller.ItemScale * kakinItemController.girlStepClothesDataList.Count;
        r.sizeDelta = s;
    }
    
    public void OnUpdateItem(int itemCount, GameObject obj)
    {
        kakinItemController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<KakinItemController>();
        
        // Indexes outside the list, such as pooled cells past the last entry, are hidden instead
        // of bound. The cast assumes each entry is a KakinClothesItemData.
        if (itemCount < 0 || itemCount >= kakinItemController.girlStepClothesDataList.Count)
            obj.SetActive(false);
        else
        {
            obj.SetActive(true);
            ClothRoomButton button = obj.GetComponentInChildren<ClothRoomButton>();
            button.UpdateItem(itemCount, (KakinClothesItemData)kakinItemController.girlStepClothesDataList[itemCount]);
        }
    }
}
