/*
 * Connects the InfiniteScroll list to EndingSelectManager.endingList. After setup it registers
 * OnUpdateItem and sizes the content to one item height per ending. Each item refresh either hides
 * a recycled row or fills its EndingSelectButton.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using System;
using System.Linq;

public class EndingSelectScrollView : UIBehaviour, IInfiniteScrollSetup
{
    EndingSelectManager endingSelectManager;

    public void OnPostSetupItems()
    {
        var infiniteScroll = GetComponent<InfiniteScroll>();
        infiniteScroll.onUpdateItem.AddListener(OnUpdateItem);
        
        GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;

        // スクロールビューのサイズを設定
        RectTransform rectTransform = GetComponent<RectTransform>();
        Vector2 size = rectTransform.sizeDelta;

        // The height is ItemScale times the entry count, so 4 endings with an ItemScale of 100
        // give 400.
        size.y = infiniteScroll.ItemScale * endingSelectManager.endingList.Count;
        rectTransform.sizeDelta = size;
    }

    // 各アイテムの内容が更新されるたびに呼ばれる
    public void OnUpdateItem(int itemCount, GameObject obj)
    {
        // The manager is looked up by name on every refresh, and the result is also kept in the
        // field that OnPostSetupItems reads.
        endingSelectManager = GameObject.Find("EndingSelectManager").GetComponent<EndingSelectManager>();

        if (itemCount < 0 || itemCount >= endingSelectManager.endingList.Count)
        {
            // 指定したアイテムが無いときは非表示にしておく
            obj.SetActive(false);
            return;
        }
        
        obj.SetActive(true);

        // アイテムの情報を更新
        EndingSelectButton button = obj.GetComponentInChildren<EndingSelectButton>();
        button.UpdateItem(itemCount, endingSelectManager.endingList);
    }
}
