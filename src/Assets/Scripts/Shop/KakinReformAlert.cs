/*
 * A confirmation popup for buying a background. In Start it attaches itself to "ui_popup_place" at
 * unit scale and the local origin. Yes sends SetReformBg or BuyReformBg to the reform window
 * depending on decideFlg. Yes and No both destroy the popup after Constant.SOUND_WAIT.
 */
using UnityEngine;
using UnityEngine.UI;

public class KakinReformAlert : MonoBehaviour {
	public Text text;

    private bool decideFlg = false;

	// Use this for initialization
	void Start () {
		this.transform.SetParent(GameObject.Find("ui_popup_place").transform);
		this.transform.localScale = Vector2.one;
		this.transform.localPosition = Vector2.zero;
	}
	
	public void SetMsg(string buyItemName)
    {
        transform.Find("Text").GetComponent<Text>().text = "【" + buyItemName + "】を\r\nクリスタルの原石と交換します。\r\nよろしいですか？" + "\r\n\r\n" + "背景の変更はステータスの\r\n" + "模様替えから行えます。" + "\r\n\r\n<color=\"red\">" + "※ゲームのデータを削除すると、\r\n購入した背景の情報も\r\n消えてしまいます。\r\nご注意下さい。</color>";
	}


	// はいボタンを押したときの処理
	public void SelectOK(){
        // The window is found by name, so a window renamed in its Start must already exist when
        // Yes is tapped.
        if (decideFlg)
        {
            GameObject.Find(Constant.GO_MAIN_KAKINREFORM_WINDOW).SendMessage("SetReformBg");
        }
        else {
            GameObject.Find(Constant.GO_MAIN_KAKINREFORM_WINDOW).SendMessage("BuyReformBg");
        }

        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT ,0.7f);
        // Invoke delays destruction by Constant.SOUND_WAIT seconds instead of destroying the popup
        // in the same frame as the button sound.
        Invoke("DestroyWindow", Constant.SOUND_WAIT);
	}

    // いいえボタンを押したときの処理
    public void SelectNO()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
        //特になにもしない。ウィンドウを閉じるだけ
        Invoke("DestroyWindow", Constant.SOUND_WAIT);
    }

	private void DestroyWindow(){
		Destroy(this.gameObject);
	}
}
