// Stand-in for InfiniteScroll (the uGUI recycling list plug-in) and its IInfiniteScrollSetup: copies of a template item laid out
// under the scroll content, filled by the setup scripts beside it, and reused with a new index as the content scrolls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>Implemented by the scripts on the InfiniteScroll's object: each item is handed to OnUpdateItem as it is made,
/// then OnPostSetupItems is called once all are made.</summary>
public interface IInfiniteScrollSetup
{
	void OnPostSetupItems();
	void OnUpdateItem(int itemCount, GameObject obj);
}

public class InfiniteScroll : UIBehaviour
{
	public enum Direction { Vertical, Horizontal }

	/// <summary>Raised with (index, item) when an item is moved to a new index while scrolling.</summary>
	[Serializable]
	public class OnItemPositionChange : UnityEvent<int, GameObject> { }

	// inspector fields
	public RectTransform itemBase;
	public int instantiateItemCount = 9;
	public Direction direction;
	public OnItemPositionChange onUpdateItem = new OnItemPositionChange();

	[NonSerialized] LinkedList<RectTransform> m_Items = new LinkedList<RectTransform>();
	[NonSerialized] int m_FirstIndex;
	[NonSerialized] float m_Covered;
	[NonSerialized] float m_Origin;

	/// <summary>The size of one item along the scroll direction (the template's).</summary>
	public float ItemScale
	{
		get
		{
			if (itemBase == null) return 0f;
			return direction == Direction.Vertical ? itemBase.sizeDelta.y : itemBase.sizeDelta.x;
		}
	}

	/// <summary>How far the content has moved towards the later items (up for a vertical list, left for a horizontal one).</summary>
	float Travel
	{
		get
		{
			Vector3 p = transform.localPosition;
			return direction == Direction.Vertical ? p.y : -p.x;
		}
	}

	Vector2 ItemPosition(int index)
	{
		float along = ItemScale * index;
		return direction == Direction.Vertical ? new Vector2(0f, -along) : new Vector2(along, 0f);
	}

	protected override void Start()
	{
		if (itemBase == null)
		{
			Debug.LogError("InfiniteScroll: no item base on " + name);
			return;
		}
		IInfiniteScrollSetup[] setups = GetComponents<IInfiniteScrollSetup>();

		ScrollRect scroll = GetComponentInParent<ScrollRect>();
		if (scroll != null)
		{
			scroll.horizontal = direction == Direction.Horizontal;
			scroll.vertical = direction == Direction.Vertical;
			if (transform is RectTransform) scroll.content = (RectTransform)transform;
		}

		itemBase.gameObject.SetActive(false);
		for (int i = 0; i < instantiateItemCount; i++)
		{
			RectTransform item = Instantiate(itemBase);
			item.SetParent(transform, false);
			item.name = i.ToString();
			item.anchoredPosition = ItemPosition(i);
			m_Items.AddLast(item);
			item.gameObject.SetActive(true);
			foreach (IInfiniteScrollSetup setup in setups) setup.OnUpdateItem(i, item.gameObject);
		}
		foreach (IInfiniteScrollSetup setup in setups) setup.OnPostSetupItems();
		m_Origin = Travel;
	}

	/// <summary>Moves items that scrolled out of view at one end to the other end, with their new index.</summary>
	void Update()
	{
		float scale = ItemScale;
		if (scale <= 0f || m_Items.Count == 0) return;
		float travel = Travel - m_Origin;
		while (travel - m_Covered > scale * 2f)
		{
			m_Covered += scale;
			RectTransform item = m_Items.First.Value;
			m_Items.RemoveFirst();
			m_Items.AddLast(item);
			int index = m_FirstIndex + m_Items.Count;
			m_FirstIndex++;
			item.anchoredPosition = ItemPosition(index);
			onUpdateItem.Invoke(index, item.gameObject);
		}
		while (travel - m_Covered < 0f)
		{
			m_Covered -= scale;
			RectTransform item = m_Items.Last.Value;
			m_Items.RemoveLast();
			m_Items.AddFirst(item);
			m_FirstIndex--;
			item.anchoredPosition = ItemPosition(m_FirstIndex);
			onUpdateItem.Invoke(m_FirstIndex, item.gameObject);
		}
	}
}
