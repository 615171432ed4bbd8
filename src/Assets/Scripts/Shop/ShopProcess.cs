/*
 * Handles taps and presses on shop item rows. A tap forwards the row to ShopManager's
 * BuyItemProcess or SellItemProcess, while a press held for DETAIL_VIEW_TIME opens the item's
 * detail view. BtnDown marks the press, and Update times it against LongPressButton.isPressed and
 * clears the state on release.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopProcess : MonoBehaviour
{
    ItemController itemController;
    ShopManager shopManager;

    LongPressButton longPress;

    //タイマー
    float timer;
    //詳細表示までの時間
    const float DETAIL_VIEW_TIME = 0.1f;

    /// <summary>
    /// Set by BtnDown and cleared in Update on release; while it is set, BuyItem and SellItem do
    /// nothing.
    /// </summary>
    bool longtapFlg;

    /// <summary>
    /// Limits the detail view to one opening per press.
    /// </summary>
    bool detailFlg;

    bool disableFlg = false;

    int shopFlg;

    void Start()
    {
        itemController = GameObject.FindGameObjectWithTag("GameData").GetComponent<ItemController>();
        shopManager = GameObject.Find(Constant.GO_MAIN_SHOP_WINDOW).GetComponent<ShopManager>();
        
        longPress = gameObject.GetComponent<LongPressButton>();
    }

    //アイテムがタップされたとき
    public void BuyItem()
    {
        //長押しチェック
        if (longtapFlg)
            return;
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
        GameObject.Find(Constant.GO_MAIN_SHOP_WINDOW).SendMessage("BuyItemProcess", gameObject);
    }

    public void SellItem()
    {
        if (longtapFlg)
            return;

        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        GameObject.Find(Constant.GO_MAIN_SHOP_WINDOW).SendMessage("SellItemProcess",gameObject);
    }

    /*
    /// 買取に使用できない状態
    */
    public void DisableButton()
    {
        this.disableFlg = true;
        // Greys the row to 40% brightness and turns off its Button; after this, disableFlg makes
        // BtnDown ignore presses.
        GetComponent<Image>().color = new Color(0.4f, 0.4f, 0.4f, 1f);
        GetComponent<Button>().enabled = false;
    }


    /*
    /// ボタンを押したときに押下中状態になる
    */
    public void BtnDown()
    {
        if (this.disableFlg == true)
        {
            return;
        }

        longtapFlg = true;
       }

    void Update()
    {
        if (!longtapFlg)
            return;

        if (longtapFlg && longPress.isPressed && !detailFlg)
        {

            timer += Time.deltaTime;
            // Time adds up only while the button stays pressed; once it reaches 0.1 s, the detail
            // opens and the sound plays once.
            if (timer >= DETAIL_VIEW_TIME)
            {
                Debug.Log("詳細表示");

                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
                itemController.ShowItemDetail(gameObject.GetComponent<ShopItemData>().shopItem.itemDetail);

                detailFlg = true;
            }
        }
        else if (longtapFlg && !longPress.isPressed)
        {
            longtapFlg = false;
            detailFlg = false;
 
            // Resetting the timer makes every new press count from zero.
            timer = 0;
        }
    }
}
