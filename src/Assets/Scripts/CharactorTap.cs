/*
 * Drives an on-screen character portrait: it loads face sprites, picks a body sprite, fades the
 * character in and out, and reacts to taps on the head, bust or other areas with a random face, a
 * timed message bubble and sometimes a heart change. Tap and idle reactions come from rows of
 * tapData and faceData filtered to the girl's current step in Start, so Start must run before any
 * tap or Update pick. The actionFlg field is shared by the taps, Update and the ChangeFace
 * coroutine so that only one reaction runs at a time. The albumFlg field switches the object into
 * a static album display that ignores taps and the idle timer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class CharactorTap : MonoBehaviour {

    //タップした際のSEやボイスが鳴る頻度(%)
    private const int TAP_PROBABILITY = 40;
    //撫でた際のSEやボイスが鳴る頻度(%)
    private const int AUTO_PROBABILITY = 50;


    public CharaTapData tapData;
    public CharaFaceData faceData;

    /// <summary>
    /// Save data of the active girl, read for step and fatigue; it is set in Start, so
    /// ChangeBaseFace and the step filters need Start to have run first.
    /// </summary>
    private SaveData.GirlsData girl;

    //タップされた後に元に戻る表情のスプライト
    public Image charactorBaseBody;

    //タップされた後に元に戻る部位のスプライト
    public Image charactorBaseFace;

    public Button[] anyButton;


    private UIManager ui;
    private GameData gameData;
    private VoiceManager voice;

    public GameObject charaMessagePref;

    /// <summary>
    /// Filled by InitFaceSprite with one sprite per FACE_SPRITS suffix, in the same order as
    /// FACE_TYPE, so a face number or a FACE_TYPE cast indexes it directly; FACE_SPRITS is static
    /// and already set when this instance field is sized.
    /// </summary>
    Sprite[] sprite_faces = new Sprite[FACE_SPRITS.Length];
    //表情のスプライト名
    private static string[] FACE_SPRITS = {
                                              "_0_full",    //通常
                                              "_1_full",    //笑顔
                                              "_2_full",    //怒る
                                              "_3_full",    //泣き顔
                                              "_4_full",    //照れ顔
                                              "_5_full",    //疲れた
                                              "_6_full",    //驚く
                                              "_7_full",    //憂鬱
                                          };

    //ランダムで切り替わる基本表情変更のタイマー
    float randomFaceChangeTime;

    //randomFaceChange一定の時間でに入っている時間
    float timer;

    //タップした時のデータを格納
    ArrayList tapDatas;

    //時間経過で変わる表情データを格納
    ArrayList faceDatas;

    //現在の年齢を格納
    int girlStep;

    //表情変更中か
    bool actionFlg = false;

    //アルバムのキャラかどうか
    bool albumFlg;

    /// <summary>
    /// Minimum and maximum seconds for the idle face timer; float Random.Range can return either
    /// end, e.g. 20 to 60 seconds between idle reactions.
    /// </summary>
    [SerializeField]
    private float[] faceChangeTimer = { 20.0f, 60.0f };     //表情を変えるまでの時間の値範囲 指定

    [SerializeField]
    private float changeTime = 4;   //タップ時に表情を変えている時間


    public int charaNo;

    private int costumeNo;   //設定されたコスチュームナンバー

    /// <summary>
    /// Values follow the FACE_SPRITS order, so NORMAL is index 0 and FRET is index 5 in
    /// sprite_faces.
    /// </summary>
    private enum FACE_TYPE{
        NORMAL,
        LAUGH,
        ANGRY,
        CRY,
        SHY,
        FRET,
        SURPRISE,
        DEPRESS,
    }

    DownloadFileController downloadFileController;
    /// <summary>
    /// Reparents under CharactorSet while keeping local layout, caches the UI and download
    /// controllers, and loads the face sprites using whatever charaNo holds at Awake time.
    /// </summary>
    void Awake() {
        transform.SetParent(GameObject.Find("CharactorSet").transform, false);
        ui = GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>();
        downloadFileController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<DownloadFileController>();
        albumFlg = false;

        InitFaceSprite();
    }

    /// <summary>
    /// Stores the costume number that Start uses in album mode, turns album mode on and shows face
    /// 0 (NORMAL).
    /// </summary>
    public void SetCharaNo(int cosNo) {
        costumeNo = cosNo;
        SetCharaNonActive();
        charactorBaseFace.sprite = sprite_faces[0];
    }

    /// <summary>
    /// Clearing album mode lets taps, the idle timer and the fatigue face apply again.
    /// </summary>
    public void SetCharaActive() {
        albumFlg = false;
    }
    public void SetCharaNonActive() {
        albumFlg = true;

    }

    /// <summary>
    /// 顔の表情のスプライトを読み込みます
    /// </summary>
    private void InitFaceSprite() {
        for (int i = 0; i < FACE_SPRITS.Length; i++) {
            // The path is the face folder constant, then the character number, then the suffix; a
            // resource that is not found leaves a null entry.
            sprite_faces[i] = Resources.Load<Sprite>(Constant.CHARA_GRAPHIC_FACE + charaNo + FACE_SPRITS[i]);
        }
    }

    //初期化
    void Start() {
        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
        girl = gameData.activeGirl;
        voice = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<VoiceManager>();

        //表情を変えまでの時間
        randomFaceChangeTime = Random.Range(faceChangeTimer[0], faceChangeTimer[1]);
        
        //リストに将来成長時点で入力された一致する将来成長の時だけindexを取得する
        SetNowStepTapData();
        SetNowStepFaceData();

        // Album mode shows the character number with the costume from SetCharaNo; otherwise it
        // shows the girl's step, set by the two filters just above, with the costume saved in
        // gameData, so those filters must run first.
        if (albumFlg) {
            ChangeCostume(charaNo, costumeNo);
        } else {
            ChangeCostume(girlStep, gameData.costumeNo);
        }

        // Fades in over 0.4 s: iTween calls FadeChara with an alpha going from 0 to 1 on each
        // update, then calls InitChara on this object when done.
        Hashtable passedHash = new Hashtable();

        //fromからtoまで
        passedHash.Add("from", 0f);
        passedHash.Add("to", 1f);
        //演算時間
        passedHash.Add("time", 0.4f);
        //呼ぶ関数
        passedHash.Add("onupdate", "FadeChara");
        passedHash.Add("oncompletetarget", gameObject);
        passedHash.Add("oncomplete", "InitChara");

        iTween.ValueTo(gameObject, passedHash);

        // Sets the starting face at once, so a tired girl already shows the FRET face while fading
        // in.
        ChangeBaseFace();
    }

    /// <summary>
    /// フェードインでキャラクターを画面に表示
    /// </summary>
    /// <param name="value">
    /// アルファ値
    /// </param>  
    public void FadeChara(float value) {
        // Body and face share one alpha and stay white-tinted, so only their transparency changes.
        charactorBaseBody.color = new Color(1, 1, 1, value);
        charactorBaseFace.color = new Color(1, 1, 1, value);
    }

    //生成したときに繰り返し処理が回らないようにする処理
    void InitChara() {
        name = "chara";

    }

    /// <summary>
    /// フェードでキャラクターを非表示
    /// </summary>
    public void FadeOutChara() {
        // Buttons are disabled first so that no tap can start a reaction during the 0.4 s
        // fade-out.
        for (int i = 0; i < anyButton.Length; i++) {
            anyButton[i].enabled = false;
        }

        Hashtable passedHash = new Hashtable();

        //fromからtoまで
        passedHash.Add("from", 1f);
        passedHash.Add("to", 0f);
        //演算時間
        passedHash.Add("time", 0.4f);
        //呼ぶ関数
        passedHash.Add("onupdate", "FadeChara");
        passedHash.Add("oncompletetarget", gameObject);
        // When alpha reaches 0, VanishChara destroys this object, which also stops its running
        // coroutines.
        passedHash.Add("oncomplete", "VanishChara");

        iTween.ValueTo(gameObject, passedHash);

    }

    void VanishChara() {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 将来成長時点で作成された入力された値のタップ時の処理を格納
    /// </summary>
    public void SetNowStepTapData() {
        // Keeps only the sheet 0 rows whose step equals the girl's step, e.g. at step 2 only the
        // step-2 rows can be picked.
        tapDatas = new ArrayList();
        girlStep = girl.step;
        for (int i = 0; i < tapData.sheets[0].list.Count; i++) {
            if (tapData.sheets[0].list[i].step == girlStep) {
                tapDatas.Add(tapData.sheets[0].list[i]);
            }
        }
    }

    /// <summary>
    /// 将来成長時点で作成された入力された値の時間経過で表情を変える格納
    /// </summary>
    public void SetNowStepFaceData() {
        // Same step filter as the tap data, here for the idle reactions that Update picks.
        faceDatas = new ArrayList();
        girlStep = girl.step;
        for (int i = 0; i < faceData.sheets[0].list.Count; i++) {
            if (faceData.sheets[0].list[i].step == girlStep) {
                faceDatas.Add(faceData.sheets[0].list[i]);
            }
        }
    }

    //頭をタップした際の処理
    public void TapHead() {
        // Ignored while a reaction is running or in album mode; setting actionFlg here blocks
        // further taps before ChangeFace starts.
        if (actionFlg || albumFlg) {
            return;
        }
        actionFlg = true;
        ArrayList randomData = new ArrayList();
        for (int i = 0; i < tapDatas.Count; i++) {
            CharaTapData.Param param = (CharaTapData.Param)tapDatas[i];
            if (param.place == (int)Constant.TAP_PLACE.HEAD) {
                randomData.Add(param);
            }
        }
        // Picks uniformly among the head rows; with int arguments Random.Range excludes the upper
        // bound, so the index runs from 0 to Count-1, and at least one head row for the current
        // step is needed.
        CharaTapData.Param randomParam = (CharaTapData.Param)randomData[Random.Range(0, randomData.Count)];

        // Both coroutines are started by name and run in parallel: the face lasts 3 s, and the
        // message lasts 3 s plus a 0.5 s fade.
        StartCoroutine("ChangeFace", randomParam.face);
        StartCoroutine("ViewMessage", randomParam.message);

        // Only taps can change hearts; the idle reactions in Update do not call this.
        ProcHartUpDown(randomParam.face);
    }

    //ボディをタップした際の処理
    public void TapBust() {
        // Same flow as TapHead, restricted to BUST rows.
        if (actionFlg || albumFlg) {
            return;
        }
        actionFlg = true;
        ArrayList randomData = new ArrayList();
        for (int i = 0; i < tapDatas.Count; i++) {
            CharaTapData.Param param = (CharaTapData.Param)tapDatas[i];
            if (param.place == (int)Constant.TAP_PLACE.BUST) {
                randomData.Add(param);
            }
        }
        CharaTapData.Param randomParam = (CharaTapData.Param)randomData[Random.Range(0, randomData.Count)];

        StartCoroutine("ChangeFace", randomParam.face);
        StartCoroutine("ViewMessage", randomParam.message);

        ProcHartUpDown(randomParam.face);
    }

    //そのほかをタップした際の処理
    public void TapOther() {
        // Same flow as TapHead, restricted to OTHER rows.
        if (actionFlg || albumFlg) {
            return;
        }
        actionFlg = true;
        ArrayList randomData = new ArrayList();
        for (int i = 0; i < tapDatas.Count; i++) {
            CharaTapData.Param param = (CharaTapData.Param)tapDatas[i];
            if (param.place == (int)Constant.TAP_PLACE.OTHER) {
                randomData.Add(param);
            }
        }
        CharaTapData.Param randomParam = (CharaTapData.Param)randomData[Random.Range(0, randomData.Count)];

        StartCoroutine("ChangeFace", randomParam.face);
        StartCoroutine("ViewMessage", randomParam.message);

        ProcHartUpDown(randomParam.face);
    }

    //タッチした際のメッセージ表示処理
    IEnumerator ViewMessage(string message) {
        // Each call creates a new bubble under CharactorSet, so overlapping calls can leave
        // several bubbles on screen at once.
        GameObject messageSet = Instantiate<GameObject>(charaMessagePref);
        messageSet.name = "MessageSet";
        messageSet.transform.SetParent(GameObject.Find("CharactorSet").transform, false);

        messageSet.transform.Find("msgText").GetComponent<Text>().text = message;

        yield return new WaitForSeconds(3);

        // After 3 s the bubble fades out over 0.5 s, and then VanishMessage removes it.
        Hashtable passedHash = new Hashtable();

        //fromからtoまで
        passedHash.Add("from", 1f);
        passedHash.Add("to", 0f);
        //演算時間
        passedHash.Add("time", 0.5f);
        //呼ぶ関数
        passedHash.Add("onupdate", "FadeMessage");
        passedHash.Add("oncompletetarget", gameObject);
        passedHash.Add("oncomplete", "VanishMessage");

        iTween.ValueTo(gameObject, passedHash);
    }

    //消す処理
    void FadeMessage(float value) {
        // msgBg and msgText are found by a scene-wide name lookup on each step, so the first match
        // in the scene is the one faded.
        GameObject.Find("msgBg").GetComponent<Image>().color = new Color(0f, 0f, 0f, value);
        GameObject.Find("msgText").GetComponent<Text>().color = new Color(1f, 1f, 1f, value);
    }

    //消す処理（iTween）
    void VanishMessage() {
        // Destroys every object tagged MessageSet, not only the bubble this coroutine created.
        GameObject[] message = GameObject.FindGameObjectsWithTag("MessageSet");
        foreach (GameObject go in message) {
            Destroy(go);
        }
    }

    //表情切り替え
    IEnumerator ChangeFace(int faceNo) {
        // Keeps actionFlg set for 4 s in all: 3 s on the chosen face, then 1 s on the base face
        // before taps and idle picks are allowed again.
        actionFlg = true;

        // faceNo indexes sprite_faces directly, so it must be between 0 and 7.
        charactorBaseFace.sprite = sprite_faces[faceNo];

        yield return new WaitForSeconds(3);

        // Returns to the fatigue-dependent base face rather than always to NORMAL.
        ChangeBaseFace();

        yield return new WaitForSeconds(1);
        actionFlg = false;
    }

    //繰り返し
    void Update() {
        // The idle timer does not advance while the adventure tutorial flag is set in the save
        // data.
        if (GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>().saveData.tutoFlg_adv) return;
        if (albumFlg) return;
        timer += Time.deltaTime;
        // The timer is reset before the actionFlg check, so if a reaction is running the idle pick
        // is dropped and the next one waits another full interval of the same length.
        if (randomFaceChangeTime < timer) {
            //値の初期化
            timer = 0.0f;
            //表情変更中は時間経過チェックしない
            if (actionFlg) {
                return;
            }
            //もう一度値をセット
            randomFaceChangeTime = Random.Range(faceChangeTimer[0], faceChangeTimer[1]);
            //表情つくる
            ArrayList randomData = new ArrayList();
            // Copies every row filtered for the current step, so the pick is uniform over all of
            // them; at least one row is needed.
            for (int i = 0; i < faceDatas.Count; i++) {
                CharaFaceData.Param param = (CharaFaceData.Param)faceDatas[i];
                randomData.Add(param);
            }
            CharaFaceData.Param randomParam = (CharaFaceData.Param)randomData[Random.Range(0, randomData.Count)];

            // Starting ChangeFace sets actionFlg, so taps are blocked during idle reactions as
            // well.
            StartCoroutine("ChangeFace", randomParam.face);
            StartCoroutine("ViewMessage", randomParam.message);

        }
    }

    /// <summary>
    /// タップ系イベント実行時、表情の種類によってハートが上下します
    /// </summary>
    /// <param name="faceNo">
    /// 表情ナンバー
    /// </param>   
    private void ProcHartUpDown(int faceNo) {
        //表情ナンバーで通常以外の表情ならハートを上下させる判定を実行
        if (faceNo == (int)FACE_TYPE.LAUGH) {
            // Random.Range(0, 101) yields 0 to 100, so ran <= 20 matches 21 of 101 values, about a
            // 20.8% chance of +1 heart.
            int ran = Random.Range(0, 101);
            if (ran <= 20) {
                ui.ActionAddHart(1);
            }
        } else if (faceNo == (int)FACE_TYPE.ANGRY) {
            // ran <= 25 matches 26 of 101 values, about a 25.7% chance of losing 2 hearts; other
            // faces leave hearts unchanged.
            int ran = Random.Range(0, 101);
            if (ran <= 25) {
                ui.ActionAddHart(-2);
            }
        }
    }


    /// <summary>
    /// カードバトル画面用関数：顔の表情を変更します
    /// </summary>  
    public void ChangeBaseFace() {
        //表情画像のチェック
        if (girl.fatigue >= Constant.DANGER_FATIGUE && !albumFlg) {

            // Fatigue at or above Constant.DANGER_FATIGUE shows FRET (index 5) outside album mode;
            // otherwise NORMAL (index 0) is shown.
            charactorBaseFace.sprite = sprite_faces[(int)FACE_TYPE.FRET];
        } else {
            charactorBaseFace.sprite = sprite_faces[(int)FACE_TYPE.NORMAL];
        }
    }

    /// <summary>
    /// アルバム用関数：顔の表情を変更します
    /// </summary>
    public void AlbumChangeFace(int faceNo) {
        // Has no fatigue check and does not touch actionFlg, so the album can set any face from 0
        // to 7 at once.
        charactorBaseFace.sprite = sprite_faces[faceNo];
    }

    /// <summary>
    /// コスチュームを変更します
    /// </summary>
    public void ChangeCostume(int step, int cosNo) {
        // Costume 0 loads a bundled body sprite by step; other costumes come from downloaded
        // files, e.g. step 2 with costume 3 requests chara_2_body_3.png, which arrives
        // asynchronously, and the old sprite stays if the file is absent.
        if (cosNo == 0) {
            charactorBaseBody.sprite = Resources.Load<Sprite>(Constant.CHARACTOR_BODY_PATH + "chara" + (step) + "body_full");
        } else {
            downloadFileController.SetSprite(charactorBaseBody, "chara_" + (step) + "_body_" + cosNo);
        }

    }

    /// <summary>
    /// ボイスをランダムで鳴らす
    /// </summary>
    /// <param name="voiceType">
    /// タップしたポジションの種類 VoiceManagerのクラスの定数を参照
    /// </param>   
    /// <param name="probability">
    /// タップしてボイスがなる可能性（%）
    /// </param> 
    private void PlayVoice(int voiceType, int probability) {
        // Returns without playing while any listed window, or any object tagged as tutorial or
        // event, exists in the scene; otherwise VoiceManager receives the voice type and the
        // percent chance.
        if (GameObject.Find(Constant.GO_MAIN_SCHEDULE_WINDOW)
        || GameObject.Find("ScheduleProc")
        || GameObject.Find("ScheduleResult")
        || GameObject.Find(Constant.GO_MAIN_STATUS_WINDOW)
        || GameObject.Find(Constant.GO_MAIN_ADVENTURE_WINDOW)
        || GameObject.Find(Constant.GO_ADV_PROC_WINDOW)
        || GameObject.Find(Constant.GO_MAIN_ALBUM_WINDOW)
        || GameObject.Find(Constant.GO_ALBUM_ITEM_DETAIL_WINDOW)
        || GameObject.Find(Constant.GO_ALBUM_ENDING_WINDOW)
        || GameObject.Find(Constant.GO_ALBUM_ITEM_WINDOW)
        || GameObject.Find(Constant.GO_MAIN_ALBUM_WINDOW)
        || GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW)
        || GameObject.Find(Constant.GO_MAIN_SHOP_WINDOW)
        || GameObject.Find(Constant.GO_MAIN_KAKINSHOP_WINDOW)
        || GameObject.Find(Constant.GO_MAIN_KAKINREFORM_WINDOW)
        || GameObject.Find(Constant.GO_MAIN_KAKINCLOTHES_WINDOW)
        || GameObject.FindGameObjectWithTag("Tutorial")
        || GameObject.FindGameObjectWithTag("Event")
        || GameObject.FindGameObjectWithTag("EventBattle")
        || GameObject.FindGameObjectWithTag("EventDance")) {
            return;
        }
        voice.PlayVoice(voiceType, probability);
    }
}
