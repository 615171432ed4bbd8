/*
 * Connects InfiniteScroll to the history list. After setup it subscribes OnUpdateItem and widens
 * the content to one item width per girlAryData entry. Each recycled item whose index falls inside
 * that list is shown and bound to its record, and all others are hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

/// <summary>
/// 現在プレイ中の娘リスト.
/// </summary>
public class HistoryScrollView : UIBehaviour, IInfiniteScrollSetup
{
	private GameData gameData;

	public void OnPostSetupItems()
	{
		var infiniteScroll = GetComponent<InfiniteScroll>();
		infiniteScroll.onUpdateItem.AddListener(OnUpdateItem);

		var scroll = GetComponentInParent<ScrollRect>();
		scroll.movementType = ScrollRect.MovementType.Elastic;

		var t = GetComponent<RectTransform>();
		var s = t.sizeDelta;
		// Uses gameData, which is assigned only in OnUpdateItem, so an item update has to run
		// first.
		s.x = infiniteScroll.ItemScale * gameData.girlAryData.Count;
		t.sizeDelta = s;
	}

	public void OnUpdateItem(int itemCount, GameObject obj)
	{
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		if (itemCount < 0 || itemCount >= gameData.girlAryData.Count)
		{
			obj.SetActive(false);
		}
		else
		{
			obj.SetActive(true);
			var item = obj.GetComponentInChildren<HistoryButton>();
			item.UpdateItem(itemCount, (SaveData.GirlsData)gameData.girlAryData[itemCount]);
		}
	}
}
