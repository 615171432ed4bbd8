/*
 * Drives the item shop window. Start builds the buy data and instantiates a buy sheet and a sell
 * sheet under shopPlace, showing only the buy sheet, and the tab methods swap which sheet is
 * active. Item buttons report taps to BuyItemProcess or SellItemProcess, which either show an
 * alert from shortageAlert or open a confirm popup through SendMessage. BuyItem or SellItem then
 * changes GameData's money and item lists, saves, and rebuilds the sheets. The remaining methods
 * are iTween slides that move this window or a sheet vertically and may destroy it at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Which sheet is shown; the tab handlers use it to ignore a tap on the tab that is already
    /// active.
    /// </summary>
    enum ACTIVE_SHEET { BUY, SELL };

    /*座標ポジション */
    const float POSITION_ACTIVE_X = 155;

    const float POSITION_PASSIVE_X_L = -500;
    const float POSITION_PASSIVE_X_R = 500;

    /// <summary>
    /// Local y values above and below the visible area, where the slides start or end.
    /// </summary>
    const float POSITION_PASSIVE_Y_UPPER = 1708;
    const float POSITION_PASSIVE_Y_BOTTOM = -1708;

    const float WINDOW_MOVE_SPEED = 0.3f;

    /// <summary>
    /// Index into tabBuySprites and tabSellSprites: element 0 is the selected look and element 1
    /// the unselected one.
    /// </summary>
    const int TAB_ON = 0;

    const int TAB_OFF = 1;

    public GameObject buySet;
    public GameObject sellSet;

    public Transform shopPlace;

    public GameObject shortageAlert;
    public GameObject buyAlert;
    public GameObject sellAlert;

    public Image tabBuyImage;
    public Image tabSellImage;

    public Sprite[] tabBuySprites;
    public Sprite[] tabSellSprites;

    private GameObject game;
    private GameData gameData;

    public Transform baseTrans;
    
    public int sellPage = 1;

    LocalizeData localize;
    ItemController itemController;


    ACTIVE_SHEET activeSheet;

    GameObject sheet_buy;
    GameObject sheet_sell;

    #region UNITY_GENERATED_METHODS

    void Awake()
    {
        // The fixed name lets ShopProcess reach this window through GameObject.Find and
        // SendMessage.
        this.name = Constant.GO_MAIN_SHOP_WINDOW;
        game = GameObject.FindGameObjectWithTag("GameData");
        localize = game.GetComponent<LocalizeData>();
        gameData = game.GetComponent<GameData>();
        itemController = game.GetComponent<ItemController>();

    }

    //ゲーム開始時

    void Start()
    {
          activeSheet = ACTIVE_SHEET.BUY;

        // Runs before MakeTwoSheets, so the buy data is in place before the sheets are
        // instantiated.
        itemController.CreateShopBuyItemData();

        MakeTwoSheets();

        // Both sheets are created active, so their Awake runs on instantiation, which is where
        // ShopSellSet renames itself. The sell sheet is then hidden so the buy tab shows first.
        sheet_sell.SetActive(false);
    }

    #endregion UNITY_GENERATED_METHODS


    /*
     * 購入または売却のウインドウに切り替える
     */

    public void SelectWindowBuy()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        // A tap on the tab that is already shown only plays the sound.
        if (activeSheet == ACTIVE_SHEET.BUY)
        {
            return;
        }

        sheet_sell.SetActive(false);
        sheet_buy.SetActive(true);

        activeSheet = ACTIVE_SHEET.BUY;

        tabBuyImage.sprite = tabBuySprites[TAB_ON];

        tabSellImage.sprite = tabSellSprites[TAB_OFF];
    }

    public void SelectWindowSell()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        if (activeSheet == ACTIVE_SHEET.SELL)
            return;

        sheet_buy.SetActive(false);
        sheet_sell.SetActive(true);

        activeSheet = ACTIVE_SHEET.SELL;

        tabBuyImage.sprite = tabBuySprites[TAB_OFF];

        tabSellImage.sprite = tabSellSprites[TAB_ON];
    }

    #region スプレッドシート生成

    //２つのシートを作る

    void MakeTwoSheets()
    {
        MakeBuySheet();

        MakeSellSheet();
    }

    //購入シートを作る

    void MakeBuySheet()
    {
        sheet_buy = Instantiate(buySet);

        // Passing false keeps the prefab's local position, rotation and scale under shopPlace
        // instead of its world values.
        sheet_buy.transform.SetParent(shopPlace, false);

        sheet_buy.SetActive(true);
    }
    //売却シートを作る

    void MakeSellSheet()
    {
        sheet_sell = Instantiate(sellSet);

        sheet_sell.transform.SetParent(shopPlace, false);

        sheet_sell.SetActive(true);
    }
    #endregion 生成
    
    #region HIDE_SHEET処理


    //シートをフェードインさせる

    void FadeInSheet(GameObject obj, bool flg)
    {
        obj.SetActive(true);

        // Starts the sheet above the view at x 16, then tweens its local y to POSITION_ACTIVE_X
        // (155) over 0.3 s.
        obj.transform.localPosition = new Vector2(16, POSITION_PASSIVE_Y_UPPER);

        Hashtable hash = new Hashtable();

        hash.Add("y", POSITION_ACTIVE_X);
        hash.Add("time", WINDOW_MOVE_SPEED);
        hash.Add("easetype", iTween.EaseType.easeInOutExpo);

        //購入シートの画面遷移時は売却情報を再生成
        if (flg)
        {
            // With flg set, iTween calls CreateSellShopDate on this window, passing obj, once the
            // slide ends.
            hash.Add("oncompletetarget", gameObject);
            hash.Add("oncomplete", "CreateSellShopDate");
            hash.Add("oncompleteparams", obj);
        }


        hash.Add("islocal", true);

        iTween.MoveTo(obj, hash);
    }

    void FadeOutSheet(GameObject obj)
    {
        Hashtable hash = new Hashtable();

        // Slides the sheet to local y -1708 without hiding or destroying it.
        hash.Add("y", POSITION_PASSIVE_Y_BOTTOM);
        hash.Add("time", WINDOW_MOVE_SPEED);
        hash.Add("easetype", iTween.EaseType.easeInOutExpo);
        hash.Add("islocal", true);
        iTween.MoveTo(obj, hash);
    }

    void HideSheet(GameObject obj)
    {
    }

    void CreateSellShopDate()
    {
    }

    #endregion HIDE_SHEET処理

    #region FADE_IN/OUT_WINDOW

    void FadeInWindow()
    {
        Hashtable hash = new Hashtable();

        hash.Add("y", POSITION_PASSIVE_Y_UPPER);
        hash.Add("time", WINDOW_MOVE_SPEED);
        hash.Add("easetype", iTween.EaseType.easeInOutExpo);
        hash.Add("islocal", true);

        // MoveFrom jumps the window to y 1708 and eases it back to where it was, so it slides in
        // from above.
        iTween.MoveFrom(gameObject, hash);
    }

    void FadeOutWindow()
    {
        Hashtable hash = new Hashtable();

        hash.Add("y", POSITION_PASSIVE_Y_BOTTOM);
        hash.Add("time", WINDOW_MOVE_SPEED);
        hash.Add("easetype", iTween.EaseType.easeInOutExpo);
        hash.Add("oncompletetarget", gameObject);
        hash.Add("oncomplete", "DestroyWindow");
        hash.Add("islocal", true);

        // Once the window reaches -1708, iTween calls DestroyWindow on it, which removes the
        // window.
        iTween.MoveTo(gameObject, hash);
    }

    void DestroyWindow()
    {
        Destroy(gameObject);
    }

    #endregion FADE_IN/OUT_WINDOW

    #region 購入売却処理

    public void BuyItemProcess(GameObject obj)
    {
        SaveData.MyItemData itemData = obj.GetComponent<ShopItemData>().shopItem;
        // The checks run in order: money first, then the IsItemMax result, and the buy confirm
        // popup is created only when both pass. The alerts are parented to this window with their
        // scale reset to one, because SetParent without a second argument keeps world scale.
        if (gameData.money < itemData.itemDetail.buying_price)
        {
            GameObject msgWindow = Instantiate(shortageAlert);
            msgWindow.transform.SetParent(gameObject.transform);
            msgWindow.transform.localScale = Vector2.one;
            msgWindow.GetComponent<ShopAlert>().text.text = "お金が足りません。";
        }
        else if (itemController.IsItemMax() == false)
        {
            GameObject msgWindow = Instantiate(shortageAlert);
            msgWindow.transform.SetParent(gameObject.transform);
            msgWindow.transform.localScale = Vector2.one;
            msgWindow.GetComponent<ShopAlert>().text.text = "カバンが一杯です。";
        }
        else
        {
            GameObject msgWindow = Instantiate(buyAlert);
            // The confirm popup receives the item through SendMessage; nothing is charged until
            // BuyItem runs.
            msgWindow.SendMessage("SetBuyItemMsg", itemData);
        }
    }

    public void SellItemProcess(GameObject obj)
    {
        // The item number is read from the ShopItemData on the tapped object or on a parent of it.
        // It is then resolved to the bag's own entry in gameData.itemList.
        long itemNo = obj.GetComponentInParent<ShopItemData>().shopItem.itemNo;

        SaveData.MyItemData itemData = GetItemData(itemNo, gameData.itemList);

        // Equipped items only get a notice that names the item; the sell popup opens only for
        // unequipped ones.
        if (itemData.equiped)
        {
            GameObject msgWindow = Instantiate(shortageAlert);
            msgWindow.transform.SetParent(gameObject.transform);
            msgWindow.transform.localScale = Vector2.one;
            msgWindow.GetComponent<ShopAlert>().text.text = "【" + obj.GetComponentInParent<ShopItemData>().shopItem.itemDetail.item_name + "】\r\nは装備中のアイテムです。\r\n\r\n装備から外して\r\n売却してください。";
        }
        else
        {
            GameObject msgWindow = Instantiate(sellAlert);
            msgWindow.SendMessage("SetSellItemMsg", itemData);
        }

    }

    /// <summary>
    /// Linear search that returns the first entry with the same itemNo, or null when none matches,
    /// as with an empty list.
    /// </summary>
    SaveData.MyItemData GetItemData(long itemNo, ArrayList procItemList)
    {
        for (int i = 0; i < procItemList.Count; i++)
        {
            if ((procItemList[i] as SaveData.MyItemData).itemNo == itemNo)
            {
                return (procItemList[i] as SaveData.MyItemData);
            }
        }
        return null;
    }

    public void BuyItem(SaveData.MyItemData itemData)
    {

        // Steps run in order: money and bag first, then removal of the shop entry, then bag data
        // and save. This way the saved state and both rebuilt sheets reflect the purchase.
        gameData.money -= itemData.itemDetail.buying_price;

        itemController.LootItemToBag(itemData);
        GameObject.Find("GameManager").GetComponent<AchieveManager>().AchieveCheckAfterShopBuy();

        //アイテムをshopから削除
        for (int i = 0; i < gameData.shopItemList.Count; i++)
        {
            // Removes only the first shop entry with this itemNo.
            if (itemData.itemNo == (gameData.shopItemList[i] as SaveData.MyItemData).itemNo)
            {
                gameData.shopItemList.RemoveAt(i);

                break;
            }
        }

        itemController.CreateBagItemData();
        gameData.SaveAllData();
        //購入シートを再生成

        RemakeBuySheet();

        // The sell sheet is rebuilt as well, because the bought item is now in the bag; true makes
        // it return to hidden afterwards.
        RemakeSellSheet(true);

    }

    public void SellItem(SaveData.MyItemData itemData)
    {
        // Credits selling_price and removes the first bag entry with this itemNo; the buy sheet is
        // left as it is.
        gameData.money += itemData.itemDetail.selling_price;

        //アイテムをインベントリから削除
        for (int i = 0; i < gameData.itemList.Count; i++)
        {
            if (itemData.itemNo == (gameData.itemList[i] as SaveData.MyItemData).itemNo)
            {
                gameData.itemList.RemoveAt(i);

                break;
            }
        }
        itemController.CreateBagItemData();
        gameData.SaveAllData();
        //ItemList一覧を再生成
        RemakeSellSheet(false);
    }


    void RemakeBuySheet()
    {
        Transform itemParent = GameObject.Find("BuyItemSet").transform;

        // Destroy takes effect at the end of the frame, so childCount and the indexes stay stable
        // during this loop; children named BuyItem are kept.
        for (var i = 0; i < itemParent.transform.childCount; i++)
        {
            Transform trans = itemParent.transform.GetChild(i);

            if (trans.name != "BuyItem")
            {
                Destroy(trans.gameObject);
            }
        }

        sheet_buy.GetComponent<ShopBuySet>().CreateBuyItem();
    }

    void RemakeSellSheet(bool buyFlg)
    {
        // GameObject.Find only sees active objects, so the hidden SellSet is switched on while
        // SellPanel is looked up and switched off again afterwards.
        if (buyFlg)
        {
            //購入時は売却シートを表示状態にする
            GameObject.Find("shop_place").transform.Find("SellSet").gameObject.SetActive(true);
        }
        Transform itemParent = GameObject.Find("SellPanel").transform.Find("SellItemSet");

        for (var i = 0; i < itemParent.transform.childCount; i++)
        {
            Transform trans = itemParent.transform.GetChild(i);

            if (trans.name != "SellItem")
            {
                Destroy(trans.gameObject);
            }
        }
        if (buyFlg)
        {
            //購入時は売却シートを非表示状態に戻す
            GameObject.Find("shop_place").transform.Find("SellSet").gameObject.SetActive(false);
        }
        // buyFlg is passed on, so CreateSellItem also leaves SellSet hidden after a purchase.
        sheet_sell.GetComponent<ShopSellSet>().CreateSellItem(buyFlg);
    }
    void DestroyBuySheet()
    {
        Destroy(sheet_buy);
    }

    void DestroySellSheet()
    {
        Destroy(sheet_sell);
    }

    #endregion 購入売却処理

    #region RETURN SHOP_SELECT

    public void ReturnShopSelect()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        GameObject shopSelectWindow = GameObject.Find(Constant.GO_MAIN_SHOP_SELECT_WINDOW);

        Hashtable hash = new Hashtable();

        // Reverses the opening slide from ShopSelectWindow. This window goes from 0 to local y 854
        // (1708 - 854) and is then destroyed, while the select window returns from -854 to 0, both
        // in 0.2 s.
        hash.Add("y", 1708f - 854f);
        hash.Add("time", 0.2f);
        hash.Add("islocal", true);
        hash.Add("easetype", iTween.EaseType.linear);

        hash.Add("oncompletetarget", gameObject);
        hash.Add("oncomplete", "DestroyWindow");

        iTween.MoveTo(gameObject, hash);

        //2D用メソッド呼び出し////

        hash = new Hashtable();
        hash.Add("y", 0f);
        hash.Add("time", 0.2f);
        hash.Add("islocal", true);
        hash.Add("easetype", iTween.EaseType.linear);

        iTween.MoveTo(shopSelectWindow, hash);
    }

    #endregion RETURN SHOP_SELECT
}
