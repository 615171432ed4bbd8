// Stand-in for UnityEngine.UI.ScrollRect: moves its content under a drag (PointerInput's Move/Swipe), kept inside the
// view as movementType says, with inertia after release; normalized positions; onValueChanged when the content moves.
// Sizes are RectTransform.sizeDelta and positions the plain world positions of the stand-in (no scale, no anchors).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }

		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		[SerializeField] RectTransform m_Content;
		[SerializeField] RectTransform m_Viewport;
		[SerializeField] bool m_Horizontal = true;
		[SerializeField] bool m_Vertical = true;
		[SerializeField] MovementType m_MovementType = MovementType.Elastic;
		[SerializeField] float m_Elasticity = 0.1f;
		[SerializeField] bool m_Inertia = true;
		[SerializeField] float m_DecelerationRate = 0.135f;
		[SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		[NonSerialized] Vector2 m_Velocity;
		[NonSerialized] bool m_Dragging;
		[NonSerialized] Vector2 m_PointerStart, m_ContentStart;
		[NonSerialized] Vector2 m_PrevPosition;
		[NonSerialized] bool m_HasPrev;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
		public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
		public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
		public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
		public float elasticity { get { return m_Elasticity; } set { m_Elasticity = value; } }
		public bool inertia { get { return m_Inertia; } set { m_Inertia = value; } }
		public float decelerationRate { get { return m_DecelerationRate; } set { m_DecelerationRate = value; } }
		public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public void StopMovement() { m_Velocity = Vector2.zero; }

		// ---- bounds ----
		/// <summary>Lower corner and size of a rectangle along both axes.</summary>
		struct Box { public Vector2 min, size; public Vector2 max { get { return min + size; } } }

		RectTransform View { get { return m_Viewport != null ? m_Viewport : transform as RectTransform; } }

		static Box Of(RectTransform rt)
		{
			Vector2 p = rt.position;
			return new Box { min = new Vector2(p.x - rt.pivot.x * rt.sizeDelta.x, p.y - rt.pivot.y * rt.sizeDelta.y), size = rt.sizeDelta };
		}

		/// <summary>The content's box; along an axis where it is smaller than the view it counts as view-sized, placed by its pivot.</summary>
		Box ContentBox(Box view)
		{
			Box c = Of(m_Content);
			float[] min = { c.min.x, c.min.y }, size = { c.size.x, c.size.y };
			float[] vsize = { view.size.x, view.size.y }, pivot = { m_Content.pivot.x, m_Content.pivot.y };
			for (int a = 0; a < 2; a++)
			{
				float excess = vsize[a] - size[a];
				if (excess <= 0) continue;
				min[a] -= excess * pivot[a];
				size[a] = vsize[a];
			}
			return new Box { min = new Vector2(min[0], min[1]), size = new Vector2(size[0], size[1]) };
		}

		/// <summary>How far the content, moved by delta, must move back to stay over the view (zero when Unrestricted).</summary>
		Vector2 Offset(Vector2 delta)
		{
			if (m_MovementType == MovementType.Unrestricted || m_Content == null || View == null) return Vector2.zero;
			Box view = Of(View), c = ContentBox(view);
			Vector2 min = c.min + delta, max = c.max + delta, offset = Vector2.zero;
			if (m_Horizontal)
			{
				if (min.x > view.min.x) offset.x = view.min.x - min.x;
				else if (max.x < view.max.x) offset.x = view.max.x - max.x;
			}
			if (m_Vertical)
			{
				if (max.y < view.max.y) offset.y = view.max.y - max.y;
				else if (min.y > view.min.y) offset.y = view.min.y - min.y;
			}
			return offset;
		}

		void SetContentPosition(Vector2 position)
		{
			Vector2 now = m_Content.anchoredPosition;
			if (!m_Horizontal) position.x = now.x;
			if (!m_Vertical) position.y = now.y;
			if (position != now) m_Content.anchoredPosition = position;
		}

		// ---- normalized position: 0 = left / bottom edge of the content in view, 1 = right / top ----
		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set { SetNormalized(value.x, 0); SetNormalized(value.y, 1); }
		}
		public float horizontalNormalizedPosition { get { return GetNormalized(0); } set { SetNormalized(value, 0); } }
		public float verticalNormalizedPosition { get { return GetNormalized(1); } set { SetNormalized(value, 1); } }

		static float Axis(Vector2 v, int a) { return a == 0 ? v.x : v.y; }

		float GetNormalized(int a)
		{
			if (m_Content == null || View == null) return 0f;
			Box view = Of(View), c = ContentBox(view);
			float hidden = Axis(c.size, a) - Axis(view.size, a);
			if (hidden <= 0) return Axis(view.min, a) > Axis(c.min, a) ? 1f : 0f;
			return (Axis(view.min, a) - Axis(c.min, a)) / hidden;
		}

		void SetNormalized(float value, int a)
		{
			if (m_Content == null || View == null) return;
			Box view = Of(View), c = ContentBox(view);
			float hidden = Axis(c.size, a) - Axis(view.size, a);
			float move = (Axis(view.min, a) - value * hidden) - Axis(c.min, a);
			if (Mathf.Abs(move) <= 0.01f) return;
			Vector3 p = m_Content.localPosition;
			if (a == 0) { p.x += move; m_Velocity.x = 0; }
			else { p.y += move; m_Velocity.y = 0; }
			m_Content.localPosition = p;
		}

		// ---- dragging ----
		public virtual void OnInitializePotentialDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			m_Velocity = Vector2.zero;
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null) return;
			m_PointerStart = eventData.position;
			m_ContentStart = m_Content.anchoredPosition;
			m_Dragging = true;
		}

		/// <summary>The content follows the pointer; past an edge it stops (Clamped) or stretches less and less (Elastic).</summary>
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null) return;
			Vector2 position = m_ContentStart + (eventData.position - m_PointerStart);
			Vector2 offset = Offset(position - m_Content.anchoredPosition);
			position += offset;
			if (m_MovementType == MovementType.Elastic)
			{
				Box view = Of(View);
				if (offset.x != 0) position.x -= Rubber(offset.x, view.size.x);
				if (offset.y != 0) position.y -= Rubber(offset.y, view.size.y);
			}
			SetContentPosition(position);
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			m_Dragging = false;
		}

		static float Rubber(float over, float viewSize)
		{
			if (viewSize <= 0) return 0;
			return (1 - 1 / (Mathf.Abs(over) * 0.55f / viewSize + 1)) * viewSize * Math.Sign(over);
		}

		// ---- after the frame's scripts: inertia, spring back, onValueChanged ----
		protected virtual void LateUpdate()
		{
			if (m_Content == null) return;
			float dt = Time.unscaledDeltaTime;
			Vector2 offset = Offset(Vector2.zero);
			if (!m_Dragging && (offset != Vector2.zero || m_Velocity != Vector2.zero))
			{
				Vector2 position = m_Content.anchoredPosition;
				float[] pos = { position.x, position.y }, vel = { m_Velocity.x, m_Velocity.y }, off = { offset.x, offset.y };
				for (int a = 0; a < 2; a++)
				{
					if (m_MovementType == MovementType.Elastic && off[a] != 0)
					{
						pos[a] = Spring(pos[a], pos[a] + off[a], ref vel[a], m_Elasticity, dt);
						if (Mathf.Abs(vel[a]) < 1) vel[a] = 0;
					}
					else if (m_Inertia)
					{
						vel[a] *= Mathf.Pow(m_DecelerationRate, dt);
						if (Mathf.Abs(vel[a]) < 1) vel[a] = 0;
						pos[a] += vel[a] * dt;
					}
					else vel[a] = 0;
				}
				position = new Vector2(pos[0], pos[1]);
				m_Velocity = new Vector2(vel[0], vel[1]);
				if (m_MovementType == MovementType.Clamped) position += Offset(position - m_Content.anchoredPosition);
				SetContentPosition(position);
			}
			if (m_Dragging && m_Inertia && m_HasPrev)
			{
				Vector2 v = (m_Content.anchoredPosition - m_PrevPosition) / dt;
				m_Velocity = m_Velocity + (v - m_Velocity) * Mathf.Clamp01(dt * 10);
			}
			if (!m_HasPrev || m_Content.anchoredPosition != m_PrevPosition)
			{
				bool first = !m_HasPrev;
				m_PrevPosition = m_Content.anchoredPosition;
				m_HasPrev = true;
				if (!first) m_OnValueChanged.Invoke(normalizedPosition);
			}
		}

		/// <summary>A critically damped spring from current towards target that takes about smoothTime to settle.</summary>
		static float Spring(float current, float target, ref float velocity, float smoothTime, float dt)
		{
			smoothTime = Mathf.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * dt;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float temp = (velocity + omega * change) * dt;
			velocity = (velocity - omega * temp) * exp;
			return target + (change + temp) * exp;
		}
	}
}
