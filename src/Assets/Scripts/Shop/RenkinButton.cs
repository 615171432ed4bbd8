/*
 * One cell of the crystal shop scroll list. RenkinScrollView binds an item through UpdateItem,
 * which stores it in the sibling ShopItemData and fills the icon, name and price. A short tap
 * forwards the button to the shop window's BuyKakinItemProcess. Holding it down shows the item
 * details instead, timed in Update from BtnDown and the LongPressButton's isPressed state.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// クリスタルショップなどを表示するスクロールビューのボタンを管理するクラス
/// </summary>
public class RenkinButton : MonoBehaviour
{


    public Image icon; // アイテムアイコン
    public Text itemName; // アイテム名
    public Text crystalNum; // 必要クリスタル数
    private ItemController itemController;
    private LongPressButton longPress; // ロングプレス情報
    private float timer; // タイマー
    private const float DETAIL_VIEW_TIME = 0.1f; // 長押しで詳細情報が表示されるまでの時間
    private int btnNo; // ボタン番号
    private bool longtapFlg; // 長押しが発生したかどうかのフラグ
    private bool detailFlg; // アイテム詳細情報が発生したかどうかのフラグ
    private bool disableFlg; // スクリプト停止フラグ

    private void Start()
    {
        itemController = GameObject.FindGameObjectWithTag("GameData").GetComponent<ItemController>();

        longPress = gameObject.GetComponent<LongPressButton>();
    }

    /// <summary>
    /// ボタンのアイテム情報を更新する
    /// </summary>
    /// <param name="count">ボタン番号</param>
    /// <param name="itemData">アイテム情報</param>
    public void UpdateItem(int count, SaveData.MyItemData itemData)
    {
        btnNo = count;
        // KakinShopManager reads the item back from this ShopItemData when the button is tapped.
        gameObject.GetComponent<ShopItemData>().shopItem = itemData;

        // The icon is loaded from Resources at Constant.ICON_ITEM_DIR followed by the item's icon
        // name.
        icon.sprite = Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + itemData.itemDetail.icon);
        itemName.text = itemData.itemDetail.item_name;
        crystalNum.text = itemData.itemDetail.crystal_price.ToString();
    }

    /// <summary>
    /// クリスタルショップの商品ボタンをタップした際の処理
    /// </summary>
    public void TapRenkinButton()
    {
        // 長押ししていない場合のみ処理を走らす
        if (!longtapFlg)
        {
            // Runs only while longtapFlg is clear; Update clears it once LongPressButton.isPressed
            // turns false.
            SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

            // クリスタルショップの購入処理を呼び出す
            GameObject.Find(Constant.GO_MAIN_KAKINSHOP_WINDOW).SendMessage("BuyKakinItemProcess", gameObject);
        }
    }

    /// <summary>
    /// ボタン押下
    /// </summary>
    public void BtnDown()
    {
        if (disableFlg) return;
        longtapFlg = true;
    }

    /// <summary>
    /// 長押し時間判定用Update
    /// </summary>
    private void Update()
    {
        // 長押しフラグがFalseの場合は何もしない
        if (!longtapFlg) return;

        // 長押ししていて、一定時間以上押されていた場合はアイテムの詳細情報を表示する
        if (longtapFlg && longPress.isPressed && !detailFlg)
        {
            // Time adds up only while the press lasts. At 60 frames per second, about 0.0167
            // seconds each, the 0.1-second DETAIL_VIEW_TIME is reached on the sixth frame.
            // detailFlg then keeps the details from being shown twice in one press.
            timer += Time.deltaTime;

            if (timer >= DETAIL_VIEW_TIME)
            {
                // アイテム情報を表示する
                itemController.ShowItemDetail(gameObject.GetComponent<ShopItemData>().shopItem.itemDetail);
                detailFlg = true;
            }
        }
        // 長押しが続いていない場合は、すべての情報をリセットし、画面スクロール有効にする
        else if (longtapFlg && !longPress.isPressed)
        {
            // Releasing resets all three values, so the next press starts a fresh count.
            longtapFlg = false;
            detailFlg = false;
            timer = 0;
        }
    }
}
