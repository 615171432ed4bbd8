// Stand-in for UnityEngine.UI.Image: shows a Sprite (art is a blank placeholder here), tinted by color, filled by fillAmount.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[System.NonSerialized] Sprite m_OverrideSprite;
		[SerializeField] float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		/// <summary>Shown instead of sprite while set; reads back what is shown.</summary>
		public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } set { m_OverrideSprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

		/// <summary>The RectTransform takes the size of the sprite shown, in pixels.</summary>
		public override void SetNativeSize()
		{
			Sprite s = overrideSprite;
			RectTransform rt = rectTransform;
			if (s == null || rt == null) return;
			// Raw sprite pixels here; Unity's Image also scales by the sprite's pixels per unit
			// against the canvas.
			rt.sizeDelta = new Vector2(s.rect.width, s.rect.height);
		}
	}
}
