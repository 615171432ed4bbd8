/*
 * Feeds the equipment list into an InfiniteScroll. After setup it registers OnUpdateItem, clamps
 * the parent ScrollRect and sizes the content to the list. Each recycled row is then filled from
 * ItemController.equipItemList, or hidden when it has no item.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class EquipItemScrollView : UIBehaviour, IInfiniteScrollSetup
{

		private ItemController itemController;

    public void OnPostSetupItems()
    {
        var iScroll = GetComponent<InfiniteScroll>();
        iScroll.onUpdateItem.AddListener(OnUpdateItem);

		GetComponentInParent<ScrollRect> ().movementType = UnityEngine.UI.ScrollRect.MovementType.Clamped;

        // サイズ設定もここで
        var rectTransform = GetComponent<RectTransform>();
        var originalSizeDelta = rectTransform.sizeDelta;
				// Content height is row size times item count, e.g. ItemScale 120 with 7 items
				// gives 840.
				originalSizeDelta.y = iScroll.ItemScale * itemController.equipItemList.Count; // 無限にスクロール出来るように、データの数にあわせて、コンテンツの領域を広くする
        rectTransform.sizeDelta = originalSizeDelta;
    }

    public void OnUpdateItem(int itemCount, GameObject obj)
    {

				//アクティブアイテムのみ取得
				itemController = GameObject.FindGameObjectWithTag ("GameData").GetComponent<ItemController> ();

				// Indexes outside the list hide the row instead of reading past the end.
				if (itemCount < 0 || itemCount >= itemController.equipItemList.Count)
				{
					obj.SetActive(false);
					return;
				}


				obj.SetActive(true);
				ItemButton itemSet = obj.GetComponentInChildren<ItemButton>();
				itemSet.UpdateItem( itemCount, (SaveData.MyItemData)itemController.equipItemList[itemCount]);

    }
}
