/*
 * Town shop menu that opens the individual shop windows. Awake names the menu and parents it under
 * the main window, and Start adds the tutorial panel on a first visit and the current character.
 * Each Open method instantiates its prefab under ui_window_place and calls MoveWindow, which
 * slides this menu out of view and the new window into place. btnFlg blocks other opens until that
 * slide finishes and BtnActive clears it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShopSelectWindow : MonoBehaviour
{
    public GameObject networkOutSet;
    public GameObject shopWindowPref;
    public GameObject kakinShopWindowPref;
    public GameObject reformWindowPref;
    public GameObject clothesWindowPref;

    public Transform charaPlace;

    public Image shopSelectBg;
    public GameObject shopDiscrioption;

    private GameObject game;
    private GameData gameData;
    private bool btnFlg;

    #region UNITY_GENERATED_METHODS

    void Awake()
    {
        // ShopManager.ReturnShopSelect looks up this fixed name to slide the menu back.
        this.name = Constant.GO_MAIN_SHOP_SELECT_WINDOW;

        // Passing false keeps the prefab's local layout instead of its world position under the
        // new parent.
        transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_WINDOW).transform, false);

        game = GameObject.FindGameObjectWithTag("GameData");
        gameData = game.GetComponent<GameData>();

        /// SET SPRITE
        DownloadFileController.Instance.SetSprite(shopSelectBg, "bg_town");

        // GA Google Analytics invocation
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("ShopSelect");
        }

    }

    void Start()
    {
        //ネットワークの状態を調べる
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
        }

        ///チュートリアル用・ショップウインドウ
        if (gameData.shopFirstFlg == true)
        {
            Instantiate(shopDiscrioption);
        }

        // The prefab path is built from the active girl's step, so step 2 gives CHARA_PREFAB +
        // "chara2". The instance is placed at the origin of charaPlace with unit scale.
        GameObject chara = Instantiate(Resources.Load(Constant.CHARA_PREFAB + "chara" + gameData.activeGirl.step.ToString())) as GameObject;
        chara.name = "chara";
        chara.transform.SetParent(charaPlace);
        chara.transform.localScale = Vector2.one;
        chara.transform.localPosition = Vector2.zero;
        chara.GetComponent<CharactorTap>().SetCharaNo(gameData.costumeNo);
    }

    void DestroyWindow()
    {
        Destroy(gameObject);
    }

    #endregion UNITY_GENERATED_METHODS

    public void OpenShopWindow()
    {
        //連タップ防止///
        if (btnFlg == true)
        {
            return;
        }
        btnFlg = true;

        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        GameObject obj = Instantiate(shopWindowPref);
        // SetParent keeps world values here, so scale and local position are reset right after;
        // the window starts at local y 854, above the view.
        obj.transform.SetParent(GameObject.Find("ui_window_place").transform);

        obj.transform.localScale = Vector2.one;

        obj.transform.localPosition = new Vector2(0, 1708 - 854);

        MoveWindow(obj);
    }

    public void OpenKakinShopWindow()
    {
        //連タップ防止///
        if (btnFlg == true)
        {
            return;
        }
        btnFlg = true;

        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        GameObject obj = Instantiate(kakinShopWindowPref);
        obj.transform.SetParent(GameObject.Find("ui_window_place").transform);

        obj.transform.localScale = Vector2.one;

        obj.transform.localPosition = new Vector2(0, 1708 - 854);

        MoveWindow(obj);
    }

    public void OpenKakinReformWindow()
    {
        //連タップ防止///
        if (btnFlg == true)
        {
            return;
        }
        btnFlg = true;

        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        GameObject obj = Instantiate(reformWindowPref);
        obj.transform.SetParent(GameObject.Find("ui_window_place").transform);

        obj.transform.localScale = Vector2.one;

        obj.transform.localPosition = new Vector2(0, 1708 - 854);

        MoveWindow(obj);
    }

    public void OpenKakinClothesWindow()
    {
        //連タップ防止///
        if (btnFlg == true)
        {
            return;
        }
        btnFlg = true;

        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        GameObject obj = Instantiate(clothesWindowPref);
        obj.transform.SetParent(GameObject.Find("ui_window_place").transform);

        obj.transform.localScale = Vector2.one;//ローカルスケール変更

        obj.transform.localPosition = new Vector2(0, 1708 - 854);//ローカルポジション変更

        MoveWindow(obj);
    }

    /*
    /// 物体(2D、3D)動かせます
    */
    void MoveWindow(GameObject window)
    {
        Hashtable hash = new Hashtable();

        // This menu moves to -854 while the new window moves from 854 to 0, both linearly in 0.2
        // s.
        hash.Add("y", -854f);
        hash.Add("time", 0.2f);
        hash.Add("islocal", true);
        hash.Add("easetype", iTween.EaseType.linear);

        //2D用メソッド呼び出し////////////////////////////////////////

        iTween.MoveTo(gameObject, hash);

        hash = new Hashtable();
        hash.Add("y", 0f);
        hash.Add("time", 0.2f);
        hash.Add("islocal", true);
        hash.Add("easetype", iTween.EaseType.linear);

        // BtnActive runs on this menu when the new window arrives, which re-enables the open
        // buttons.
        hash.Add("oncomplete", "BtnActive");
        hash.Add("oncompletetarget", gameObject);

        iTween.MoveTo(window, hash);
    }

    public void BtnActive()
    {
        btnFlg = false;
    }
}
