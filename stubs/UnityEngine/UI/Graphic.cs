// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic: the drawable UI components; here they hold what would be drawn (color...).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = Color.white;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }

		/// <summary>Sizes the RectTransform to the graphic's own size (what it shows); nothing for a graphic without one.</summary>
		public virtual void SetNativeSize() { }
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
