/*
 * Shows a combo count under "uiStat", with thousands separators, and triggers its pop-up
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboText : MonoBehaviour 
{
	public Text comboText;

	public Animator animator;

	void Awake () 
	{
		transform.SetParent(GameObject.Find("uiStat").transform , false);
	}
	
	public void SetCombo(int cnt)
	{
		comboText.text = cnt.ToString("n0") + "\r\nCombo!!";
		animator.SetTrigger("Animation");
	}

	private void DestroyObject()
	{
		Destroy(gameObject);
	}
}
