/*
 * Confirmation popup shown before a gacha draw. The opener sets the message and the payment mode.
 * On confirm, pursueGacha takes the cost out of GameData, logs the choice to Google Analytics,
 * runs GachaManager.GachaProc on the sewing object and destroys the popup. Gold is charged by
 * KakinClothesWindow.gachaGold, and tickets by its ticket count, which also refreshes the
 * ticket_num label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaAlert : MonoBehaviour
{
    public Text text;
    private int  flg;

    GameData gameData;
    KakinClothesWindow kakinClothWindow;

    void Start()
    {
        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
        // Looked up by name, so an active KakinClothesWindow object must be in the scene when the
        // popup starts; its gachaGold and ticket set the cost.
        kakinClothWindow = GameObject.Find("KakinClothesWindow").GetComponent<KakinClothesWindow>();
    }


    /// SET ALERT MESSAGE
    public void SetMsg (string msg)
    {
        text.text = msg;
    }

    /// <summary>
    /// ガチャ可能な手段から、どういった支払法を行うか定義する
    /// </summary>
    /// <param name="flg"> flg:0=お金 / flg:1=チケット </param>
    public void SetFlg(int flg)
    {
        this.flg = flg;
    }

    /// 閉じるボタンを押したとき
    public void CloseBtn()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
        DestoryObj();
    }

    /// チャレンジボタンを押したとき
    public void pursueGacha()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        // Only 0 pays with gold; any other value pays with tickets.
        if (this.flg == 0)
        {
            //GoogleAnalytics
            if (GoogleAnalytics.instance)
            {
                GoogleAnalytics.instance.LogScreen("Gacha_Gold");
            }

            gameData.money -= kakinClothWindow.gachaGold;
        }
        else
        {
            //GoogleAnalytics
            if (GoogleAnalytics.instance)
            {
                GoogleAnalytics.instance.LogScreen("Gacha_Ticket");
            }

            gameData.clothTicket -= kakinClothWindow.ticket;
            GameObject.Find("ticket_num").GetComponent<Text>().text = "×" + gameData.clothTicket;
        }

        GameObject.Find("sewing").GetComponent<GachaManager>().GachaProc();
        DestoryObj();
    }

    /// オブジェクトを破棄
    void DestoryObj()
    {
        Destroy(gameObject);
    }
}
