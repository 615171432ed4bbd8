/*
 * Feeds ItemController.presentItemList into an InfiniteScroll the same way as the equipment list.
 * It fills each row's PresentButton and hides rows past the end.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

// OnPostSetupItemsに反応するサンプル
public class PresentScrollView : UIBehaviour, IInfiniteScrollSetup
{

		private ItemController itemController;

    public void OnPostSetupItems()
    {
        var iScroll = GetComponent<InfiniteScroll>();
        iScroll.onUpdateItem.AddListener(OnUpdateItem);

		GetComponentInParent<ScrollRect>().movementType = UnityEngine.UI.ScrollRect.MovementType.Clamped;
        // サイズ設定もここで
        var rectTransform = GetComponent<RectTransform>();
        var originalSizeDelta = rectTransform.sizeDelta;
				// Height is row size times entry count. The list built by CreatePresentItemData
				// always starts with the give-nothing entry, so it has at least one row.
				originalSizeDelta.y = iScroll.ItemScale * itemController.presentItemList.Count; // 無限にスクロース出来るように、データの数にあわせて、コンテンツの領域を広くする
        rectTransform.sizeDelta = originalSizeDelta;
    }

    public void OnUpdateItem(int itemCount, GameObject obj)
    {
				//アクティブアイテムのみ取得
				itemController = GameObject.FindGameObjectWithTag ("GameData").GetComponent<ItemController> ();

				// The controller is fetched again on every row update, and indexes outside the
				// list hide the row.
				if (itemCount < 0 || itemCount >= itemController.presentItemList.Count)
				{ 
					obj.SetActive(false);
					return;
				}

				obj.SetActive(true);
				PresentButton itemSet = obj.GetComponentInChildren<PresentButton>();
				itemSet.UpdateItem( itemCount, (SaveData.MyItemData)itemController.presentItemList[itemCount]);

    }
}
