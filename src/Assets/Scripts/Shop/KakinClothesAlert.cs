/*
 * Confirmation popup for exchanging crystals for a costume set. On Start it attaches itself to
 * ui_popup_place, and SetMsg fills the prompt with the item name. SelectOK forwards the choice by
 * SendMessage to the clothes window, then the popup destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class KakinClothesAlert : MonoBehaviour {

    public Text text;
    private bool decideFlg;

    // Use this for initialization
    void Start() {
        transform.SetParent(GameObject.Find("ui_popup_place").transform);
        transform.localScale = Vector2.one;
        transform.localPosition = Vector2.zero;
    }

    public void SetMsg(string buyItemName) {
        transform.Find("Text").GetComponent<Text>().text = "【" + buyItemName + "】の\r\nコスチュームセットを\r\nクリスタルの原石と交換します。\r\nよろしいですか？\r\n\r\nクリスタルの原石で交換した\r\nコスチュームは全ての成長過程で\r\n使用できます。\r\n\r\nコスチュームの変更はステータスの\r\n着せ替えから行えます。\r\n\r\n<color=\"red\">※ゲームのデータを削除すると、\r\n購入したコスチュームの情報も\r\n消えてしまいます。\r\nご注意下さい。</color>";
    }

    public void SelectOK(){
        // decideFlg picks which method name is sent: SetCostume when true, BuyCostume otherwise.
        // The target window must define that method.
        if (decideFlg){
            GameObject.Find(Constant.GO_MAIN_KAKINCLOTHES_WINDOW).SendMessage("SetCostume");
        }else{
            GameObject.Find(Constant.GO_MAIN_KAKINCLOTHES_WINDOW).SendMessage("BuyCostume");
        }
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
        DestroyWindow();
    }

    public void SelectNO(){
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
        DestroyWindow();
    }

    void DestroyWindow(){
        Destroy(this.gameObject);
    }

}
