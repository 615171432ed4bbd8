/*
 * A costume-change confirmation popup. On Start it moves itself under the ui_popup_place area, and
 * SetMsg writes the chosen costume's name into its text. OK tells ClothRoomWindow to run
 * DecideProc and ReturnStatus, then destroys the popup; NO only plays the sound and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClothAlert : MonoBehaviour
{
    public Text text; // 表示テキスト

    private void Start()
    {
        // The reparent comes before the scale and position reset, so those values are relative to
        // the popup area.
        gameObject.transform.SetParent(GameObject.Find("ui_popup_place").transform);
        gameObject.transform.localScale = Vector2.one;
        gameObject.transform.localPosition = Vector2.zero;
    }

    /// <summary>
    /// メッセージをセットする
    /// </summary>
    /// <param name="itemName">コスチューム名</param>
    public void SetMsg(string itemName)
    {
        transform.Find("Text").GetComponent<Text>().text = "コスチュームを\r\n【" + itemName + "】\r\nに変更しますか。";
        transform.Find("Text").GetComponent<Text>().fontSize = 25;
    }

    /// <summary>
    /// OKボタンを押した時の処理
    /// </summary>
    public void SelectOK()
    {
        //着替えする
        GameObject.Find("ClothRoomWindow").SendMessage("DecideProc");
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
        GameObject.Find("ClothRoomWindow").GetComponent<ClothRoomWindow>().ReturnStatus();
        Destroy(gameObject);
    }
    /// <summary>
    /// NOボタンを押した時の処理
    /// </summary>
    public void SelectNO()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        Destroy(gameObject);
    }
}
