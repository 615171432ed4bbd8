// Stand-in for UnityEngine.Physics2D, Collider2D and BoxCollider2D: point queries over the rectangles of the active box colliders.
using System;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		/// <summary>True when the world point lies inside the collider.</summary>
		public virtual bool OverlapPoint(Vector2 point) { return false; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 offset = Vector2.zero;

		/// <summary>The box centred at the transform's position plus offset, scaled by the transform's scale.</summary>
		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 scale = transform.lossyScale;
			float w = Math.Abs(size.x * scale.x), h = Math.Abs(size.y * scale.y);
			Vector3 p = transform.position;
			float cx = p.x + offset.x * scale.x, cy = p.y + offset.y * scale.y;
			return point.x >= cx - w / 2 && point.x <= cx + w / 2 && point.y >= cy - h / 2 && point.y <= cy + h / 2;
		}
	}

	public static class Physics2D
	{
		/// <summary>The enabled collider of an active scene object under the point; of several, the one with the lowest z.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			Collider2D best = null;
			float bestZ = 0;
			foreach (GameObject go in EngineLoop.AllSceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
				{
					Collider2D col = c as Collider2D;
					if (col == null || !col.enabled || !col.OverlapPoint(point)) continue;
					float z = go.transform.position.z;
					if (best == null || z < bestZ) { best = col; bestZ = z; }
				}
			}
			return best;
		}
	}
}
