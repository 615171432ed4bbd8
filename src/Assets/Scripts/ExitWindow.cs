/*
 * Quit-confirmation popup: on start it renames itself and moves under the popup layer with its
 * scale and position reset, then either quits the application or destroys itself.
 */
using UnityEngine;

public class ExitWindow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// 初期設定
		name = "ExitWindow";
		transform.SetParent (GameObject.Find ("ui_popup_place").transform );
		transform.localScale = Vector2.one;
		transform.localPosition = Vector2.zero;
	}
	
	// ゲーム終了
	public void SelectOk(){
		Application.Quit ();
	}

	// 終了しない
	public void SelectNo(){
		Destroy (gameObject);
	}
}
