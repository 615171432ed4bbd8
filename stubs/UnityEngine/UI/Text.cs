// Stand-in for UnityEngine.UI.Text: the string a label shows, with its color and size.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		[SerializeField] int m_FontSize = 14;

		/// <summary>The text shown; null is kept as "" as in Unity.</summary>
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
	}
}
