/*
 * Shows a stack of achievement toasts that slide in, stay for a time that grows with each added
 * toast, then slide out and destroy their host. Start slides toastPlace up to its base height and
 * sets a deadline three seconds ahead. AddAchieveItem pushes that deadline back two seconds per
 * toast and builds the toast row. Update polls the deadline and starts the closing slide once, and
 * the slide's completion callback destroys the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class AchieveSet : MonoBehaviour {

    public GameObject achieveItemPref;          //実績達成トーストのプレハブ
    public Sprite[] rewardIconSprites;          //報酬トーストのアイコン
    public GameObject toastPlace;               //トースト表示場所
    /// <summary>
    /// Deadline polled by Update. Start assigns it outright, so seconds added before Start runs are
    /// not kept.
    /// </summary>
    private DateTime closeTime;                 //トースト制限時間
    /// <summary>
    /// Set when closing starts so ProcClose runs only once; toasts added after that no longer delay
    /// the close.
    /// </summary>
    private bool closeFlg = false;              //トーストが閉じたかのフラグ
    private float viewTime = 3f;                //トースト閉じるまでの時間
    private float viewTimeOnce = 2f;            //トースト追加されるごとに加算される表示時間
    private Vector2 basePosi = new Vector2(0, 36f); //トーストの基準位置
    private Vector2 closePosi = new Vector2(0, 660f);  //閉じる位置

    //親オブジェクトの設定
    void Start() {
        gameObject.name = "AchieveSet";
        gameObject.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);

        //基準位置に表示する
        Hashtable openParam = new Hashtable();
        openParam.Add("y", basePosi.y);
        openParam.Add("time", 1.0f);
        openParam.Add("islocal", true);
        openParam.Add("easetype", iTween.EaseType.easeInOutCubic);
        iTween.MoveTo(toastPlace, openParam);

        //表示時間を決定する
        closeTime = DateTime.Now.AddSeconds(viewTime);
    }

    //表示時間が過ぎたら閉じる
    void Update() {
        if (closeFlg) { return; }
        if(DateTime.Now >= closeTime) {
            closeFlg = true;
            ProcClose();
        }
    }

    //トーストビューを追加する
    public void AddAchieveItem(AchieveManager.REWARD_TYPE rewardType, int rewardCount, string achieveMsg) {
        // With two toasts added after Start, the toast closes 3 + 2 + 2 = 7 seconds after Start.
        closeTime = closeTime.AddSeconds(viewTimeOnce); //表示時間を加算

        GameObject go = Instantiate(achieveItemPref) as GameObject; //トーストのインスタンスを作成しアタッチ
        go.name = "achieveItem";
        go.transform.SetParent(GameObject.Find("toastPlace").transform, false);
        // The reward type's enum value indexes rewardIconSprites, so the sprite order must follow
        // the enum order.
        go.transform.Find("toastIcon").GetComponent<Image>().sprite = rewardIconSprites[(int)rewardType];
        go.transform.Find("iconQuantity").GetComponent<Text>().text = "x" + rewardCount.ToString("n0");
        go.transform.Find("achieveMsg").GetComponent<Text>().text = achieveMsg + " 達成！";
    }

    //画面を閉じる
    private void ProcClose() {
        Hashtable closeParam = new Hashtable();
        closeParam.Add("y", closePosi.y);
        closeParam.Add("time", 1.0f);
        closeParam.Add("islocal", true);
        closeParam.Add("easetype", iTween.EaseType.easeInOutCubic);
        // When the one-second slide out ends, iTween calls DestroyAchieveSet by name on this
        // object.
        closeParam.Add("oncompletetarget", this.gameObject);
        closeParam.Add("oncomplete", "DestroyAchieveSet");
        iTween.MoveTo(toastPlace, closeParam);
    }

    //親データを破棄する
    void DestroyAchieveSet() {
        Destroy(gameObject);
    }
}
