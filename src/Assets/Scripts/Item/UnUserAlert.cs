/*
 * Popup that explains why an item can't be used. ItemManager sets its text through SetMessge,
 * Start centers it under ui_popup_place, and OK plays a sound and destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnUserAlert : MonoBehaviour
{
	public Text message;

	
	
	void Start()
	{
		name = "UnUserAlert";
		transform.SetParent(GameObject.Find("ui_popup_place").transform);
		transform.localPosition = Vector2.zero;
		transform.localScale = Vector2.one;
	}
	
	
	public void SetMessge(string text)
	{
		message.text = text;
	}
	
	
	public void SelectOK()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

		Destroy(this.gameObject);
	}
}
