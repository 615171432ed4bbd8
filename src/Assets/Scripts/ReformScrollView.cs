/*
 * Binds background items to the infinite-scroll cells. After setup, it subscribes OnUpdateItem and
 * sizes the content to fit every item. Each cell update is passed to that cell's ReformButton.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ReformScrollView : UIBehaviour, IInfiniteScrollSetup
{
		private KakinItemController kakinItemController;

		public void OnPostSetupItems()
		{
				var script = GetComponent<InfiniteScroll>();
				script.onUpdateItem.AddListener(OnUpdateItem);

				GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Clamped;
		
				var rect = GetComponent<RectTransform>();
				var size = rect.sizeDelta;
				// The content width is the item size times the item count, e.g. 120 × 10 = 1200.
				size.x = script.ItemScale * kakinItemController.reformDataList.Count;
				rect.sizeDelta = size;
		}
		
		public void OnUpdateItem(int itemCount, GameObject obj)
		{
				kakinItemController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<KakinItemController>();
				// Indices outside reformDataList hide the cell instead of binding it.
				if(itemCount < 0 || itemCount >= kakinItemController.reformDataList.Count){
						obj.SetActive(false);
						return;
				}else{
						obj.SetActive(true);
				}
		
				ReformButton item = obj.GetComponentInChildren<ReformButton>();
				item.UpdateItem(itemCount, (KakinReformItemData)kakinItemController.reformDataList[itemCount]);
		}



}
