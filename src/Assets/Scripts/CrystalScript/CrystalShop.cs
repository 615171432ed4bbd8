/*
 * Runs the crystal shop window, which sells four consumable crystal packs through Unity IAP and
 * grants one free crystal per day for watching a video ad. The store controller lives in static
 * fields, so Awake starts Unity IAP only while none is held. OnInitialized stores the controller,
 * caches localized prices in GameData, shows them and lifts the loading filter; later openings
 * reuse that cache at once. Purchase buttons pass an index to OnClickPurchase, and the store
 * answers through ProcessPurchase, which adds crystals and saves.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;
using UnityEngine.UI;


public class CrystalShop : MonoBehaviour,IStoreListener {
    private GameData gameData;              //ゲームデータ
    public GameObject loadFilter;           //ロードフィルター
    /// <summary>
    /// Static so the store connection outlives each shop window; IsInitialized requires both this
    /// and the extension provider.
    /// </summary>
    private static IStoreController m_StoreController;          //課金の制御
    private static IExtensionProvider m_StoreExtensionProvider;
    public GameObject crystalRewardWindow; //クリスタル動画報酬ウィンドウ
    public Text[] priceTexts;
    public GameObject btnMovieCrystal;

    private static string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    //********************　クリックイベント　********************
    //クリックされたボタンによって、課金を実行する商品IDが決定される
    private static string crystal_10 = "crystal_10";
    private static string crystal_55 = "crystal_55";
    private static string crystal_120 = "crystal_120";
    private static string crystal_380 = "crystal_380";
    private static string productName_10 = "pokega2_crystal_10";
    private static string productName_55 = "pokega2_crystal_55";
    private static string productName_120 = "pokega2_crystal_120";
    private static string productName_380 = "pokega2_crystal_380";

    /// <summary>
    /// Button index 0 to 3 selects the 10, 55, 120 or 380 pack; any other index leaves the id
    /// empty, so no pack is selected.
    /// </summary>
    public void OnClickPurchase(int no) {
        string productID = string.Empty;
        switch (no) {
            case 0:
                productID = crystal_10;
                break;
            case 1:
                productID = crystal_55;
                break;
            case 2:
                productID = crystal_120;
                break;
            case 3:
                productID = crystal_380;
                break;
            default:
                break;
        }
        BuyProductID(productID);
    }

    //********************　初期設定　********************

    //商品を購入できる状態にするための初期設定を行う
    void Awake() {
        gameObject.name = Constant.GO_MAIN_CRYSTALSHOP;
        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();

        //親オブジェクトの設定
        gameObject.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_WINDOW).transform, false);

        //クリスタル動画ボタンが押せるかどうかを決める
        CheckCrystalMovieButton();

        //ページを開くたびに実行するとエラーが発生するため、一度目のみ動かすようにした
        if (m_StoreController==null) {
            InitializePurchasing();
        }else {
            //ショップページを閉じてもデータが保持されているため、一度目以外はすぐにロードを削除する
            SetPurchasePrice();
            loadFilter.SetActive(false);
        }
    }

    public void InitializePurchasing() {
        if (IsInitialized()) {
            return;
        }
        // Initialization is asynchronous and ends in OnInitialized or OnInitializeFailed.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(publicKey);
        builder.AddProduct(crystal_10, ProductType.Consumable, new IDs { { productName_10, "GooglePlay" } });
        builder.AddProduct(crystal_55, ProductType.Consumable, new IDs { { productName_55, "GooglePlay" } });
        builder.AddProduct(crystal_120, ProductType.Consumable, new IDs { { productName_120, "GooglePlay" } });
        builder.AddProduct(crystal_380, ProductType.Consumable, new IDs { { productName_380, "GooglePlay" } });
        UnityPurchasing.Initialize(this, builder);
    }
    private bool IsInitialized() {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Only logs unless the store is initialized and the product exists and is available; the
    /// outcome arrives later in ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    void BuyProductID(string productId) {
        try {
            if (IsInitialized()) {
                Product product = m_StoreController.products.WithID(productId);
                if (product != null && product.availableToPurchase) {
                    m_StoreController.InitiatePurchase(product);
                } else {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            } else {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        } catch (Exception e) {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    public void RestorePurchases() {
        if (!IsInitialized()) {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring runs only on iOS and macOS players, through the Apple extension; on other
        // platforms it only logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        } else {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //********************　IStoreListenerの実装　********************

    //初期設定が完了した（初期設定時に実行される）
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        // Prices are copied by position in controller.products.all, so crystalPrice_platform needs
        // at least as many slots as there are products, and priceTexts at least as many as
        // crystalPrice_platform.
        for (int i = 0; i < controller.products.all.Length; i++) {
            gameData.crystalPrice_platform[i] = controller.products.all[i].metadata.localizedPriceString;
        }
        SetPurchasePrice();

        //ロードフィルターを解除する
        loadFilter.SetActive(false);
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        // Only logs, so the load filter stays shown.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    //課金終了後、購入された商品IDに応じてクリスタルを付与する
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
        // IDs are compared ordinally, i.e. case-sensitively. Only the 55, 120 and 380 packs send
        // an analytics event.
        if (String.Equals(args.purchasedProduct.definition.id, crystal_10, StringComparison.Ordinal)) {   //クリスタル10を購入
            gameData.crystal = gameData.crystal + 10;
        } else if (String.Equals(args.purchasedProduct.definition.id, crystal_55, StringComparison.Ordinal)) {  //クリスタル55を購入
            if (GoogleAnalytics.instance) {
                //クリスタル55の購入を伝える
                GoogleAnalytics.instance.LogEvent("課金", "クリスタル55個");
            }
            gameData.crystal = gameData.crystal + 55;
        } else if (String.Equals(args.purchasedProduct.definition.id, crystal_120, StringComparison.Ordinal)) {  //クリスタル120を購入
            if (GoogleAnalytics.instance) {
                //クリスタル120の購入を伝える
                GoogleAnalytics.instance.LogEvent("課金", "クリスタル120個");
            }
            gameData.crystal = gameData.crystal + 120;
        } else if (String.Equals(args.purchasedProduct.definition.id, crystal_380, StringComparison.Ordinal)) {  //クリスタル380を購入
            if (GoogleAnalytics.instance) {
                //クリスタル380の購入を伝える
                GoogleAnalytics.instance.LogEvent("課金", "クリスタル380個");
            }
            gameData.crystal = gameData.crystal + 380;
        }else {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        //クリスタルを保存する
        gameData.Save();
        // Save runs and Complete is returned for every id, including unrecognized ones; Complete
        // tells Unity IAP the purchase needs no further processing.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    void SetPurchasePrice() {
        for (int i = 0; i < gameData.crystalPrice_platform.Length; i++) {
            priceTexts[i].text = gameData.crystalPrice_platform[i];
        }
    }

    //クリスタル動画を見たかチェックをし、表示非表示処理をする
    void CheckCrystalMovieButton() {
        // The button starts hidden and is shown only when today's date is later than the stored
        // claim date. Since CrystalReward stores DateTime.Today, a claim on one day hides the
        // button until the next calendar day.
        btnMovieCrystal.SetActive(false);
        DateTime today = System.DateTime.Today;
        if (today > gameData.crystalMovieTime) {
            btnMovieCrystal.SetActive(true);
        }
    }

    //クリスタル動画再生ボタンがクリックされたら動画を再生する
    public void OnClickMovieCrystal() {
        // The ad manager is looked up by tag on each click.
        UnityAdsManager unityAdsManager = GameObject.FindGameObjectWithTag("AdManager").GetComponent<UnityAdsManager>();
        unityAdsManager.ShowUnityAdsCrystal();
    }

    //ウィンドウを表示する
    public void ShowCrystalRewardWindow() {
        // Spawns the reward popup, which reparents itself in its own Awake.
        Instantiate(crystalRewardWindow);
    }

    //クリスタル獲得アクション処理
    public void CrystalReward() {
        // Hiding the button here keeps the reward from being claimed again in the same window.
        btnMovieCrystal.SetActive(false);   //動画ボタンを消す

        //クリスタル動画報酬の分のクリスタルを付与する
        gameData.crystal = gameData.crystal + 1;

        //クリスタル動画報酬を受け取ったことを記録する
        gameData.crystalMovieTime = DateTime.Today;

        //獲得SEを鳴らす
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.CRYSTAL, 0.7f);

        //獲得トーストを表示する
        GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().ShowToast("クリスタルの原石を1つ手に入れました。");

        //クリスタルを保存する
        gameData.Save();
    }

    //ショップページのみを消す
    public void DestroyWindow() {
        // Destroys only this window; the static store state remains for the next opening.
        Destroy(this.gameObject);
    }
}
