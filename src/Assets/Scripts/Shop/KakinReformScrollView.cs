/*
 * Feeds an InfiniteScroll with reform shop rows. Entry 0 of crystalReformDataList is never shown
 * as a row, so row i displays entry i + 1 and the content height covers Count − 1 rows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class KakinReformScrollView : UIBehaviour, IInfiniteScrollSetup {
    private KakinItemController kakinItemController;

		// リストサイズが変わったので描画等の調整を行う
	public void OnPostSetupItems() {
		InfiniteScroll infiniteScroll = GetComponent<InfiniteScroll>();
      
		// ボタンに情報がセットされたときに実行してほしい処理を登録
		infiniteScroll.onUpdateItem.AddListener(OnUpdateItem);
		
		// スクロールビューを下記のmovementTypeに変更
		GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;
		
		// スクロールビューのサイズの変更
		RectTransform rectTransform = GetComponent<RectTransform>();
		Vector2 sizeDelta = rectTransform.sizeDelta;
		// With an ItemScale of 100 and 5 entries, for example, the height becomes 100 × 4 = 400.
		sizeDelta.y = infiniteScroll.ItemScale * (kakinItemController.crystalReformDataList.Count - 1);
		rectTransform.sizeDelta = sizeDelta;
		

	}

	// 指定したインデックス番号の更新が走るときに呼ばれるメソッド
    public void OnUpdateItem(int itemCount, GameObject obj)
    {
        // The controller is looked up again on every row update instead of being cached once.
        kakinItemController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<KakinItemController>();

		// infinite の場合
		// item count はindex番号をそのまま渡す
		// normal の場合
		// item count はindex番号に高さに関する数値が加算される
			
		// リストの上限設定
		if (itemCount < 0 || itemCount >= kakinItemController.crystalReformDataList.Count - 1)
        {
			// デフォルトを隠す
			obj.SetActive(false);
		} else {
			// アクティブにして中身を変更
			obj.SetActive(true);
			KakinRefromButton data = obj.GetComponentInChildren<KakinRefromButton>();
			// The button receives the row index, and the data comes from the entry one index
			// further on.
			data.UpdateItem(itemCount, (KakinReformItemData)kakinItemController.crystalReformDataList[itemCount + 1]);
		}
	}
}
