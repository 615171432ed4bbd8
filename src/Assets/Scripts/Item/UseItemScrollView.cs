/*
 * Feeds the use-item list into an InfiniteScroll. After setup it registers OnUpdateItem, makes the
 * parent ScrollRect elastic, and sizes the content at one ItemScale per item.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class UseItemScrollView : UIBehaviour, IInfiniteScrollSetup
{
	private ItemController itemController;
	
	public void OnPostSetupItems()
	{
		var infiniteScroll = GetComponent<InfiniteScroll> ();
		infiniteScroll.onUpdateItem.AddListener (OnUpdateItem);
		
		GetComponentInParent<ScrollRect> ().movementType = ScrollRect.MovementType.Elastic;

		var rt = GetComponent<RectTransform> ();
		var size = rt.sizeDelta;
		// Depends on OnUpdateItem having already assigned itemController. With ItemScale 100 and 4
		// items, the content height is 400.
		size.y = infiniteScroll.ItemScale * itemController.useItemList.Count;
		rt.sizeDelta = size;
	}
	
	
	public void OnUpdateItem(int itemCount, GameObject obj)
	{
		itemController = GameObject.FindGameObjectWithTag("GameData").GetComponent<ItemController>();
		
		// Indices outside 0 to Count-1 hide the slot; with 3 items, slot index 3 is deactivated.
		if (itemCount < 0 || itemCount >= itemController.useItemList.Count)
		{
			obj.SetActive (false);
		}
		else
		{
			obj.SetActive (true);
			var item = obj.GetComponentInChildren<ItemButton> ();
			item.UpdateItem(itemCount, (SaveData.MyItemData)itemController.useItemList[itemCount]);
		}
	}
}
