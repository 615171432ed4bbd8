/*
 * Runs the crystal shop window. Awake renames the object and caches the game data, item and
 * manager components; Start builds the shop item data and spawns the kakinSet lineup. A product
 * tap goes through BuyKakinItemProcess, which shows a shortage, bag-full or confirmation dialog.
 * BuyKakinItem then spends crystals, applies the item, refreshes the crystal display and saves.
 * ReturnKakinselect slides the window away and destroys it when the tween ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// クリスタルショップを管理するクラス
/// </summary>
public class KakinShopManager : MonoBehaviour {

    public GameObject shortageAlert; //クリスタルが足りないことを通知するダイアログプレハブ
    public GameObject buyAlert; //課金アイテムを購入する際に表示される確認画面
    public GameObject bagMaxAlert; //アイテムがいっぱいなため、購入できないことを通知するダイアログプレハブ

    private GameObject game; // GameManagerがアタッチされているオブジェクト
    private GameData gameData; // GameDataスクリプトがアタッチされているオブジェクト
    private GameManager gameManager;

    public GameObject networkOutSet; // ネットワークアウト時に表示する画面
    public GameObject kakinSet; //課金画面
    public Transform kakinSetBase; //課金画面の親

    public GameObject koukokuRestartWindow;

    private LocalizeData localize;
    private ItemController itemController;

    private void Awake()
    {
        // RenkinButton.TapRenkinButton finds this window through GameObject.Find with this name,
        // so the two must match.
        this.name = Constant.GO_MAIN_KAKINSHOP_WINDOW;
        
        // 読み込みに時間がかかる情報や着せ替え情報を取得
        game = GameObject.FindGameObjectWithTag("GameData");
        localize = game.GetComponent<LocalizeData>();
        gameData = game.GetComponent<GameData>();
        itemController = game.GetComponent<ItemController>();

        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        
        // 解析用のログを取得
        if (GoogleAnalytics.instance) {
            GoogleAnalytics.instance.LogScreen("RenkinShop");
        }
    }

    private void Start()
    {
        // The item data is rebuilt before kakinSet is instantiated; BuyKakinItem repeats the same
        // two steps after an item_cd 999 purchase.
        itemController.CreateKakinShopItemData();
        GameObject kakinObj = Instantiate(kakinSet) as GameObject;
        // Passing false keeps the prefab's local layout under kakinSetBase. The fixed name lets
        // BuyKakinItem find and destroy this instance later.
        kakinObj.transform.SetParent(kakinSetBase, false);
        kakinObj.name = "kakinSet";
    }

    /// <summary>
    /// 画面を削除する
    /// </summary>
    private void DestroyWindow()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// 購入アイテム選択時のダイアログを表示する
    /// </summary>
    /// <param name="obj">選択されたアイテムのボタン</param>
    public void BuyKakinItemProcess(GameObject obj)
    {
        // The item comes from the ShopItemData that RenkinButton.UpdateItem filled for this
        // button.
        SaveData.MyItemData itemData = obj.GetComponent<ShopItemData>().shopItem;
        
        // クリスタルの原石が足りない場合はエラー
        if (gameData.crystal < itemData.itemDetail.crystal_price) {
            GameObject koukokuAlert = (GameObject)Instantiate(shortageAlert);
            KakinShopAlert kakinAlert = koukokuAlert.GetComponent<KakinShopAlert>();
            kakinAlert.text.text = "クリスタルの原石が足りません。\r\n\r\nクリスタルショップに\r\n行きますか？";
            return;
        }
        //アイテムが一杯の場合はエラー（ただし、バッグ所持数UPアイテム、服チケ、コーディネート券の場合は許可）
		else if (!itemController.IsItemMax() && itemData.itemDetail.item_cd != 999 && itemData.itemDetail.bug_size == 0 && itemData.itemDetail.coloth_ticket == 0) {
            // Reached when IsItemMax returns false and the item is an ordinary one, meaning not
            // item_cd 999, with zero bag_size and zero coloth_ticket. Items of those three kinds
            // skip this check entirely.
            GameObject successDialog = (GameObject)Instantiate(bagMaxAlert);
            KakinShopAlert kakinAlert = successDialog.GetComponent<KakinShopAlert>();
            kakinAlert.text.text = "アイテムが一杯です。";
            return;
        }//それ以外の場合は、OKボタンと「キャンセル」ボタンが表示された購入確認ダイアログが現れる
        else {
            GameObject successDialog = (GameObject)Instantiate(buyAlert);
            KakinShopAlert kakinAlert = successDialog.GetComponent<KakinShopAlert>();
            kakinAlert.SetBuyItemMsg(itemData);
        }
    }

    /// <summary>
    /// 購入アイテムを選択する
    /// </summary>
    /// <param name="itemData">アイテム情報</param>
    public void BuyKakinItem(SaveData.MyItemData itemData)
    {
        // クリスタルの原石を消費
        gameData.crystal -= itemData.itemDetail.crystal_price;

        // 広告削除フラグ
        if (itemData.itemDetail.item_cd == 999){
            // By this point the price has already been subtracted; the sufficiency check happens
            // in BuyKakinItemProcess. Only the first matching kind applies: item_cd 999 wins over
            // bag_size, which wins over coloth_ticket. Only an item with none of them goes into
            // the bag.
            gameData.koukokuFlg = true;
        }
		// カバンの所持数UP
		else if (itemData.itemDetail.bug_size != 0) {
			// Bag size and costume tickets add to the stored totals and announce the gain through
			// the GameManager's ShowToast message, e.g. bug_size 10 raises maxCarry from 30 to 40.
			gameData.maxCarry += itemData.itemDetail.bug_size;
			gameManager.SendMessage("ShowToast", "カバンの最大所持数+" + itemData.itemDetail.bug_size);
        }
		// コスチュームチケットUP
		else if (itemData.itemDetail.coloth_ticket != 0) {
			gameData.clothTicket += itemData.itemDetail.coloth_ticket;
			gameManager.SendMessage("ShowToast", "服チケット+" + itemData.itemDetail.coloth_ticket);
        }
        else{
            // アイテムバッグに武器を格納し、保存する
            itemController.LootItemToBag(itemData);
        }
        
        // 解析情報
        if (GoogleAnalytics.instance) {
            GoogleAnalytics.instance.LogEvent("課金アイテム", itemData.itemDetail.item_name);
        }

        // The crystal count on screen is refreshed right after the deduction. SaveAllData then
        // persists the crystal, flag and counter changes together.
        UIManager uiMgr = GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>();
        uiMgr.crystal.text = gameData.crystal.ToString();

        // すべてのデータを更新する
        gameData.SaveAllData();

        // もし広告削除アイテムを購入した場合は、リスタート案内のダイアログを表示し、課金ラインナップも消してしまう
        if (itemData.itemDetail.item_cd == 999) {
            Instantiate(koukokuRestartWindow);
            // The old lineup is found by the name given in Start and destroyed. The item data is
            // then rebuilt and a fresh kakinSet is spawned, so the lineup is built again after
            // this purchase.
            Destroy(GameObject.Find("kakinSet"));
            Debug.Log(gameData.koukokuFlg);
            //課金の一覧を更新する
            itemController.CreateKakinShopItemData();
            //課金の一覧も更新する
            GameObject kakinObj = Instantiate(kakinSet) as GameObject;
            kakinObj.transform.SetParent(kakinSetBase, false);
            kakinObj.name = "kakinSet";
        }
    }

    /// <summary>
    /// 戻るボタン
    /// </summary>
    public void ReturnKakinselect()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        // The shop select window's buttons are re-enabled before both windows animate.
        GameObject paramWindow = GameObject.Find(Constant.GO_MAIN_SHOP_SELECT_WINDOW);
        paramWindow.GetComponent<ShopSelectWindow>().BtnActive();

        Hashtable subHash = new Hashtable();
        subHash.Add("y", 854f);
        subHash.Add("time", 0.2f);
        subHash.Add("islocal", true);
        subHash.Add("easetype", iTween.EaseType.linear);
        // This window slides to local y 854 over 0.2 seconds while the select window slides back
        // to y 0 in the same time. When the slide ends, iTween calls the private DestroyWindow by
        // name.
        subHash.Add("oncompletetarget", gameObject);
        subHash.Add("oncomplete", "DestroyWindow");
        iTween.MoveTo(gameObject, subHash);

        Hashtable subHash2 = new Hashtable();
        subHash2.Add("y", 0f);
        subHash2.Add("time", 0.2f);
        subHash2.Add("islocal", true);
        subHash2.Add("easetype", iTween.EaseType.linear);
        iTween.MoveTo(paramWindow, subHash2);
    }
}
