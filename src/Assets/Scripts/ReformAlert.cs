/*
 * Confirmation popup for changing the main background. Start attaches it under ui_popup_place at
 * unit scale and the origin. OK tells ReformWindow to apply and close, then removes the popup. NO
 * only removes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReformAlert : MonoBehaviour {

	public Text text;

	void Start(){
		this.transform.SetParent (GameObject.Find("ui_popup_place").transform);
		this.transform.localScale = Vector2.one;
		this.transform.localPosition = Vector2.zero;
	}

	public void SetMsg(string itemName){
		this.transform.Find ("Text").GetComponent<Text> ().text = "メイン背景を\r\n【" + itemName + "】\r\nに変更しますか。";
		this.transform.Find ("Text").GetComponent<Text> ().fontSize = 25;
	}

	public void SelectOK(){
		// DecideProc must run before ReturnStatus, which destroys the window holding selectData.
		GameObject.Find ("ReformWindow").SendMessage ("DecideProc");
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		GameObject.Find ("ReformWindow").GetComponent<ReformWindow> ().ReturnStatus ();
		GameObject.Destroy (gameObject);
	}

	public void SelectNO(){
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		GameObject.Destroy (gameObject);
	}
}
