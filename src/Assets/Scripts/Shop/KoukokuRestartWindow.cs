/*
 * A notice popup that attaches itself under ui_popup_place at zero local position and unit scale,
 * and closes with a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class KoukokuRestartWindow : MonoBehaviour {

	void Start () 
	{
		this.transform.SetParent(GameObject.Find("ui_popup_place").transform);
		this.transform.localPosition = Vector2.zero;
		this.transform.localScale = Vector2.one;

	}

	public void CloseWindow()
	{
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

		Destroy(this.gameObject);
	}
}
