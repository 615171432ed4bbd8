/*
 * A popup placed under ui_popup_place as soon as it wakes; closing it returns to the main menu
 * through UIManager.Click_Menu8.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ネットワークアウト時に表示される画面
/// </summary>
public class NetworkOutWindow : MonoBehaviour {


	// Use this for initialization
	void Awake () {
		this.transform.SetParent(GameObject.Find("ui_popup_place").transform);
		this.transform.localPosition = Vector2.zero;
		this.transform.localScale = Vector2.one;
	}
	
	public void CloseKakin()
	{
		// Destroy takes effect at the end of the frame, so the UIManager call below still runs.
		Destroy(this.gameObject);
		//メインメニューを更新する
		UIManager uiManager = GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>();
		uiManager.Click_Menu8(); //クリスタルを表示させたまま戻る
	}
}
