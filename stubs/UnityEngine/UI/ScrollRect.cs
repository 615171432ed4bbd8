// Stand-in for UnityEngine.UI.ScrollRect: its content follows a drag (PointerInput's Move/Swipe), kept over the view
// unless movementType is Unrestricted. Sizes are RectTransform.sizeDelta, positions the world positions in the view's units.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }

		public RectTransform content;
		public bool horizontal = true;
		public bool vertical = true;
		public MovementType movementType = MovementType.Elastic;

		[System.NonSerialized] Vector2 m_PointerStart, m_ContentStart;
		[System.NonSerialized] bool m_Dragging;

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (content == null) return;
			m_PointerStart = eventData.position;
			m_ContentStart = content.anchoredPosition;
			m_Dragging = true;
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!m_Dragging) return;
			Vector2 position = m_ContentStart + (eventData.position - m_PointerStart);
			if (!horizontal) position.x = content.anchoredPosition.x;
			if (!vertical) position.y = content.anchoredPosition.y;
			content.anchoredPosition = position;
			if (movementType != MovementType.Unrestricted) content.anchoredPosition += Back();
		}

		public virtual void OnEndDrag(PointerEventData eventData) { m_Dragging = false; }

		/// <summary>How far the content must move back to cover the view along the scrolled axes.</summary>
		Vector2 Back()
		{
			RectTransform view = (RectTransform)transform;
			Vector2 back = Vector2.zero;
			Vector3 s = view.lossyScale;
			if (horizontal) back.x = Back(content.position.x / s.x, content.pivot.x, content.sizeDelta.x, view.position.x / s.x, view.pivot.x, view.sizeDelta.x);
			if (vertical) back.y = Back(content.position.y / s.y, content.pivot.y, content.sizeDelta.y, view.position.y / s.y, view.pivot.y, view.sizeDelta.y);
			return back;
		}

		static float Back(float pos, float pivot, float size, float viewPos, float viewPivot, float viewSize)
		{
			float min = pos - pivot * size, viewMin = viewPos - viewPivot * viewSize;
			float over = Mathf.Max(0, viewSize - size);
			min -= over * pivot;
			size += over;
			if (min > viewMin) return viewMin - min;
			if (min + size < viewMin + viewSize) return viewMin + viewSize - (min + size);
			return 0;
		}
	}
}
