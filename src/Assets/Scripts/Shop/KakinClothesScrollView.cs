/*
 * Feeds the crystal clothes list into an InfiniteScroll, leaving out the list's first entry.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class KakinClothesScrollView : UIBehaviour, IInfiniteScrollSetup {

    private KakinItemController kakinItemController;

    public void OnPostSetupItems() {
        var infiniteScroll = GetComponent<InfiniteScroll>();
        infiniteScroll.onUpdateItem.AddListener(OnUpdateItem);
        GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;
        var rt = GetComponent<RectTransform>(); 
        var size = rt.sizeDelta;
        // The content height covers Count - 1 items because entry 0 is not shown. With 6 entries
        // and an ItemScale of 100, the height is 500.
        size.y = infiniteScroll.ItemScale * (kakinItemController.crystalClothesDataList.Count - 1);
        rt.sizeDelta = size;
    }

    public void OnUpdateItem(int itemCount, GameObject obj) {
        kakinItemController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<KakinItemController>();
        // Slot indexes outside 0 to Count - 2 are hidden, and slot i shows list entry i + 1. With
        // 6 entries, slots 0 to 4 show entries 1 to 5.
        if (itemCount < 0 || itemCount >= kakinItemController.crystalClothesDataList.Count - 1) {
            obj.SetActive(false);
            return;
        }
        obj.SetActive(true);
        var item = obj.GetComponentInChildren<KakinClothesButton>();
        item.UpdateItem(itemCount, (KakinClothesItemData)kakinItemController.crystalClothesDataList[itemCount + 1]);
    }

}
