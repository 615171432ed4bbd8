/*
 * Quit-confirmation popup that attaches itself to the popup layer on wake and plays a select sound
 * on either button, then quits the application or removes itself.
 */
using UnityEngine;

public class GameEndWindow : MonoBehaviour {

	void Awake(){
		// 初期設定
		name = "ExitWindow";
		transform.SetParent (GameObject.Find (Constant.MAIN_PARENT_POPUP).transform , false);
	}

	public void OnClickNo(){
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.SELECT, 0.7f);

		Destroy (gameObject);
	}

	public void OnClickYes(){
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.SELECT, 0.7f);
		Application.Quit ();
	}
}
