/*
 * Runs the first-launch tutorial as a fixed sequence of message pages, explanation images and
 * guided button presses laid over the main screen. Awake loads the explanation sprites and finds
 * the main-screen buttons, and Start shows either the skip window or the first message. Each
 * message row comes from tutorialStoryCount, and each call to NextTutorial runs the branch of the
 * first phase flag that is still false. The other public methods are called by buttons and other
 * screens; they hide or show the filter and message box and then call SetTutorialMessage so the
 * sequence goes on. The object destroys itself when the player skips, at message index 29, or when
 * TutorialEnd is pressed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    private const float STATUS_WINDOW_PASSIVE_Y = 287.0f;

    public GameObject filter;
    public GameObject tutoSkipWindow;          //起動時チュートリアルのスキップウィンドウ
    public GameObject messageBox;             //メッセージボックス
    public TutorialMessageData tutorialMessageData;
    public GameObject tutorialEndSet;
    public Material whiteMaterial;

    //チュートリアル用の各種ボタン
    public GameObject btnSet;
    public GameObject tutoScheduleBtn;
    public GameObject tutoAdventureBtn;
    public GameObject advBtn;
    public GameObject advBtnStage0;
    public Text advBtnStage0Txt;
    public Image advBtnStage0Star;
    public GameObject advConfirmBtnSet;       //冒険開始ボタン押した際の選択肢ボタンセット

    public GameObject mainDisp;
    public Image mainDispImg;

    public GameObject scheduleDisp;
    public Image scheduleDispImg;
    public GameObject scheduleProc;
    public GameObject scheduleResultDisp;
    public Image scheduleResultDispImg;

    public GameObject adventureInitDisp;
    public Image adventureInitDispImg;
    public GameObject adventureDisp;
    public Image adventureDispImg;
    public GameObject adventureResultDisp;
    public Image adventureResultDispImg;

    public GameObject tutorialEndDisp;
    public Image tutorialEndDispImg;

    /// <summary>
    /// Sprite arrays filled by GetDiscriptionData; entry i of each array belongs to entry i of the
    /// matching name array below.
    /// </summary>
    private Sprite[] main_disp;
    private Sprite[] schedule_disp;
    private Sprite[] schedule_result_disp;
    private Sprite[] adventure_init_disp;
    private Sprite[] adventure_disp;
    private Sprite[] adventure_result_disp;
    private Sprite[] tutorial_end_disp;
    /// <summary>
    /// The group of images being paged right now; NextTutorial points it at one of the arrays
    /// above, and PrevDiscription and NextDiscription index into it.
    /// </summary>
    private Sprite[] disp_discription;

    /// <summary>
    /// Current page in disp_discription; set back to 0 whenever a later phase picks a new group.
    /// </summary>
    private int discriptionCounter = 0;

    private string[] eventMessage;

    //イベント再生用
    public int tutorialStoryCount = 0;

    private int buttonUICount = 0;

    private int tabCount = 0;
    private int battleCount = 0;

    private GameData gameData;

    //メイン画面のボタン
    private GameObject statusButton;
    private GameObject scheduleButton;
    private GameObject adventureButton;
    private GameObject homeButton;
    private GameObject bagButton;
    private GameObject albumButton;
    private GameObject shopButton;
    private GameObject crystalButton;
    private GameObject optionButton;
    private GameObject btnShare;
    private GameObject btnAchieve;
    private GameObject btnInfo;

    //チュートリアルイメージ表示用
    private readonly string[] MAIN_DISP_DISCRIPTION = { "tuto_main_1", "tuto_main_2", "tuto_main_3", "tuto_main_4" };
    private readonly string[] SCHEDULE_DISP_DISCRIPTION = { "tuto_schedule_1", "tuto_schedule_2" };
    private readonly string[] SCHEDULE_RESULT_DISCRIPTION = { "tuto_schedule_result_1" };
    private readonly string[] ADVENTURE_INIT_DISP_DISCRIPTION = { "tuto_adventure_init_1" };
    private readonly string[] ADVENTURE_DISP_DISCRIPTION = { "tuto_adventure_1", "tuto_adventure_2" };
    private readonly string[] ADVENTURE_RESULT_DISCRIPTION = { "tuto_adventure_result_1" };
    private readonly string[] TUTORIAL_END_DISP_DISCRIPTION = { "tuto_end_1", "tuto_end_2" };

    /// <summary>
    /// Phase ladder for NextTutorial: it tests these flags in the order declared here and runs the
    /// branch of the first one that is false, so changing one by hand changes which phase runs
    /// next.
    /// </summary>
    private bool mainDispFlg = false;
    private bool scheduleBtnFlg = false;
    private bool scheduleDispFlg = false;
    private bool scheduleDispEndFlg = false;
    private bool scheduleProcEndFlg = false;
    private bool scheduleResultDispFlg = false;
    private bool scheduleResultDispEndFlg = false;
    private bool scheduleEndFlg = false;
    private bool adventureBtnFlg = false;
    private bool adventureInitDispFlg = false;
    private bool adventureInitDispEndFlg = false;
    private bool adventureDispFlg = false;
    private bool adventureDispEndFlg = false;
    private bool adventureProcEndFlg = false;
    private bool adventureResultDispFlg = false;
    private bool adventureResultDispEndFlg = false;
    private bool adventureEndFlg = false;

    private bool tutorialEndFlg = false;

    /// <summary>
    /// Runs before Start, so the buttons are found and the sprite arrays exist before Start turns
    /// the buttons off.
    /// </summary>
    void Awake()
    {
        //かぶり防止用で、名前を変更する。
        this.name = "TutorialSet";
        // Needs an active object tagged GameData; without one, GetComponent is called on null and
        // Awake throws.
        this.gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();

        // The coroutine is started but not awaited. The arrays are allocated before its first
        // yield, but their entries may still be null for a few frames.
        StartCoroutine(GetDiscriptionData());

        this.GetMainDisplayBtns();
    }

    // Use this for initialization
    void Start()
    {
        //初回かどうか
        if (gameData.saveData.firstFlg)
        {
            // On first launch nothing else starts until SelectOk or SelectNo is pressed on the
            // skip window.
            tutoSkipWindow.SetActive(true);
        }
        else
        {
            //メッセージボックスを表示
            messageBox.SetActive(true);
            // In any other case the first message starts at once, with no skip choice.
            SetTutorialMessage();
            tutoSkipWindow.SetActive(false);
        }

        //メインのボタンをOFF
        this.MainDisplayButtonOff();

        // Character taps stay off until SelectOk or TutorialEnd turn them back on.
        GameObject.FindGameObjectWithTag("ActiveChara").GetComponent<CharactorTap>().SetCharaNonActive();
    }

    /// <summary>
    /// メイン画面で見せる各種画像の読み込み
    /// </summary>
    IEnumerator GetDiscriptionData()
    {
        // Each array is sized from its name list, so a sprite's index always matches its file
        // name's index.
        main_disp = new Sprite[MAIN_DISP_DISCRIPTION.Length];
        schedule_disp = new Sprite[SCHEDULE_DISP_DISCRIPTION.Length];
        schedule_result_disp = new Sprite[SCHEDULE_RESULT_DISCRIPTION.Length];
        adventure_init_disp = new Sprite[ADVENTURE_INIT_DISP_DISCRIPTION.Length];
        adventure_disp = new Sprite[ADVENTURE_DISP_DISCRIPTION.Length];
        adventure_result_disp = new Sprite[ADVENTURE_RESULT_DISCRIPTION.Length];
        tutorial_end_disp = new Sprite[TUTORIAL_END_DISP_DISCRIPTION.Length];

        // The groups load one after another; each nested coroutine finishes before the next group
        // starts.
        yield return StartCoroutine(GetDiscriptionDataProc(main_disp, MAIN_DISP_DISCRIPTION));
        yield return StartCoroutine(GetDiscriptionDataProc(schedule_disp, SCHEDULE_DISP_DISCRIPTION));
        yield return StartCoroutine(GetDiscriptionDataProc(schedule_result_disp, SCHEDULE_RESULT_DISCRIPTION));
        yield return StartCoroutine(GetDiscriptionDataProc(adventure_init_disp, ADVENTURE_INIT_DISP_DISCRIPTION));
        yield return StartCoroutine(GetDiscriptionDataProc(adventure_disp, ADVENTURE_DISP_DISCRIPTION));
        yield return StartCoroutine(GetDiscriptionDataProc(adventure_result_disp, ADVENTURE_RESULT_DISCRIPTION));
        yield return StartCoroutine(GetDiscriptionDataProc(tutorial_end_disp, TUTORIAL_END_DISP_DISCRIPTION));

        yield break;
    }

    /// <summary>
    /// 画像読み込み用
    /// サーバーから直接は間に合わないので、ダウンロードされていたら、datapathから読み込み、
    /// </summary>
    /// <param name="sprite"></param>
    /// <param name="file"></param>
    /// <returns></returns>
    IEnumerator GetDiscriptionDataProc(Sprite[] sprite, string[] file)
    {
        string path = Constant.WITTE_FILE_PATH;

        for (int i = 0; i < file.Length; i++)
        {
            // The file is looked up under persistentDataPath, but it is read from
            // Constant.WITTE_FILE_PATH. A name with no file is skipped, which leaves null in that
            // slot.
            if (System.IO.File.Exists(Application.persistentDataPath + "/" + file[i] + ".png"))
            {	// 指定したパスに存在するかどうか
                WWW www = new WWW(path + file[i] + ".png");
                // Waits one frame at a time until the request is done.
                while (!www.isDone)
                {
                    yield return null;
                }
                Texture2D tex2D = www.textureNonReadable;
                // Uses the whole texture as the sprite, with the pivot at the bottom-left corner
                // (Vector2.zero).
                sprite[i] = Sprite.Create(tex2D, new Rect(0, 0, tex2D.width, tex2D.height), Vector2.zero);
                www.Dispose();
            }
        }
    }

    /// <summary>
    /// メイン画面のボタンを取得
    /// </summary>
    private void GetMainDisplayBtns()
    {
        // GameObject.Find only returns active objects. A button that is inactive or renamed comes
        // back null, and MainDisplayButtonOff then throws on it.
        this.statusButton = GameObject.Find("StatusButton");
        this.scheduleButton = GameObject.Find("ScheduleButton");
        this.adventureButton = GameObject.Find("AdventureButton");
        this.homeButton = GameObject.Find("HomeButton");
        this.bagButton = GameObject.Find("BagButton");
        this.albumButton = GameObject.Find("AlbumButton");
        this.shopButton = GameObject.Find("ShopButton");
        this.crystalButton = GameObject.Find("CrystalButton");
        this.optionButton = GameObject.Find("OptionButton");
        this.btnShare = GameObject.Find("btnShare");
        this.btnAchieve = GameObject.Find("btnAchieve");
        this.btnInfo = GameObject.Find("btnInfo");
    }

    /// <summary>
    /// スキップする処理
    /// </summary>
    public void SelectOk()
    {
        // Skipping clears the tutorial flags, saves, turns the screen back on and removes the
        // tutorial, all in one call.
        if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("TutorialSkip");

        //SE
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 70f / 100f);

        //チュートリアルフラグをfalse
        gameData.saveData.firstFlg = false;
        gameData.saveData.tutoFlg_adv = false;
        gameData.saveData.tutoBattleFlg = false;
        // Saved before Destroy so the skip is still in effect after a restart.
        gameData.Save();

        GameObject.FindGameObjectWithTag("ActiveChara").GetComponent<CharactorTap>().SetCharaActive();

        //メインのボタンをONに戻す
        this.MainDisplayButtonOn();

        //結果を受けて、チュートリアル終了
        Destroy(this.gameObject);
    }

    /// <summary>
    /// スキップシナリオへ移行
    /// </summary>
    public void SelectNo()
    {
        // Declining the skip shows the message box and starts the first message; from there the
        // Typewriter and NextTutorial drive the flow.
        if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Tutorial");

        //SE
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 70f / 100f);

        //メッセージボックスを表示
        tutoSkipWindow.SetActive(false);
        filter.GetComponent<Button>().enabled=true;
        messageBox.SetActive(true);

        SetTutorialMessage();
    }

    /// <summary>
    /// メインのボタン非アクティブ化
    /// </summary>
    private void MainDisplayButtonOff()
    {
        // The tutorial copies of the schedule and adventure buttons are turned off here, in place
        // of scheduleButton and adventureButton. MainDisplayButtonOn must keep the same list.
        this.statusButton.GetComponent<Button>().enabled = false;
        this.tutoScheduleBtn.GetComponent<Button>().enabled = false;
        this.tutoAdventureBtn.GetComponent<Button>().enabled = false;
        this.homeButton.GetComponent<Button>().enabled = false;
        this.bagButton.GetComponent<Button>().enabled = false;
        this.albumButton.GetComponent<Button>().enabled = false;
        this.shopButton.GetComponent<Button>().enabled = false;
        this.crystalButton.GetComponent<Button>().enabled = false;
        this.optionButton.GetComponent<Button>().enabled = false;
        this.btnShare.GetComponent<Button>().enabled = false;
        this.btnAchieve.GetComponent<Button>().enabled = false;
        this.btnInfo.GetComponent<Button>().enabled = false;
    }

    /// <summary>
    /// メインのボタンアクティブ化
    /// </summary>
    private void MainDisplayButtonOn()
    {
        this.statusButton.GetComponent<Button>().enabled = true;
        this.tutoScheduleBtn.GetComponent<Button>().enabled = true;
        this.tutoAdventureBtn.GetComponent<Button>().enabled = true;
        this.homeButton.GetComponent<Button>().enabled = true;
        this.bagButton.GetComponent<Button>().enabled = true;
        this.albumButton.GetComponent<Button>().enabled = true;
        this.shopButton.GetComponent<Button>().enabled = true;
        this.crystalButton.GetComponent<Button>().enabled = true;
        this.optionButton.GetComponent<Button>().enabled = true;
        this.btnShare.GetComponent<Button>().enabled = true;
        this.btnAchieve.GetComponent<Button>().enabled = true;
        this.btnInfo.GetComponent<Button>().enabled = true;
    }

    /// <summary>
    /// チュートリアルメッセージ設定
    /// </summary>
    public void SetTutorialMessage()
    {
        Debug.Log(tutorialStoryCount);
        // At index 29 no row is read; the end set is created and this object removed, so row 28 is
        // the last message this object shows.
        if (tutorialStoryCount == 29)
        {
            //最後のチュートリアルメッセージは、終了メッセージを読み込んでここで終
            GameObject finish = Instantiate(tutorialEndSet) as GameObject;
            Destroy(this.gameObject);
            return;
        }

        // Each line of the row becomes one page for the Typewriter. For example, "A\nB[改行]C" gives
        // the pages "A" and "B\r\nC" after ChangeLineFeed.
        this.eventMessage = tutorialMessageData.sheets[0].list[tutorialStoryCount].message.Split('\n');
        eventMessage = ChangeLineFeed(eventMessage);

        messageBox.GetComponent<Typewriter>().InitTutoFlg();
        // The counter moves after the row is read, so it always equals the number of rows already
        // shown.
        tutorialStoryCount++;

        messageBox.GetComponent<Typewriter>().initMessage(eventMessage);
        messageBox.GetComponent<Typewriter>().StartMessage();
    }

    /// <summary>
    /// 改行コードを変換する
    /// </summary>
    /// <param name="text"></param>
    /// <returns>変換後テキスト</returns>
    private string[] ChangeLineFeed(string[] text)
    {
        // Builds a new array and leaves the input array unchanged.
        string[] result = new string[text.Length];
        for (int i = 0; i < text.Length; i++)
        {
            result[i] = text[i].Replace("[改行]", "\r\n");
        }

        return result;
    }

    /// <summary>
    /// チュートリアル解説
    /// </summary>
    public void NextTutorial()
    {
        // Each call runs at most one branch; once every flag is true, a call does nothing.
        Debug.Log(tutorialEndFlg);
        if (!mainDispFlg)
        {
            //最初のメッセージが流れ終わって最初の解説
            mainDispFlg = true;
            // The assignment on the next line replaces this new array, so disp_discription ends up
            // as the phase array itself. The first page is shown, and the Prev/Next buttons page
            // from there.
            disp_discription = new Sprite[main_disp.Length];
            disp_discription = main_disp;
            mainDispImg.sprite = disp_discription[0];
            mainDispImg.SetNativeSize();

            mainDisp.SetActive(true);
            messageBox.SetActive(false);
        }
        else if (!scheduleBtnFlg)
        {
            //バイトボタンを押してもらう
            scheduleBtnFlg = true;
            // Hides the filter and message box so the schedule button can be pressed;
            // ScheduleBtnProc handles that press and stops the flashing.
            btnSet.SetActive(true);
            filter.SetActive(false);
            messageBox.SetActive(false);
            // The string is the name of the callback that iTween calls each frame with the tweened
            // value.
            this.FlashBtn("FlashScheduleBtn");
            this.tutoScheduleBtn.GetComponent<Button>().enabled = true;
        }
        else if (!scheduleDispFlg)
        {
            //バイトボタン押してからの解説
            scheduleDispFlg = true;
            discriptionCounter = 0;
            disp_discription = new Sprite[schedule_disp.Length];
            disp_discription = schedule_disp;
            scheduleDispImg.sprite = disp_discription[0];
            scheduleDispImg.SetNativeSize();

            scheduleDisp.SetActive(true);
            messageBox.SetActive(false);
        }
        else if (!scheduleDispEndFlg)
        {
            //解説画像終了、メッセージが流れて終了
            scheduleDispEndFlg = true;
            // Hides the overlay so the player can use the schedule screen. The sequence goes on
            // through TutorialScheduleButton's long press or through ScheduleResult.
            filter.SetActive(false);
            messageBox.SetActive(false);
            btnSet.SetActive(true);
        }
        else if (!scheduleResultDispFlg)
        {
            //アルバイト結果の解説
            scheduleResultDispFlg = true;
            discriptionCounter = 0;
            disp_discription = new Sprite[schedule_result_disp.Length];
            disp_discription = schedule_result_disp;
            scheduleResultDispImg.sprite = disp_discription[0];
            scheduleResultDispImg.SetNativeSize();

            scheduleResultDisp.SetActive(true);
            messageBox.SetActive(false);
        }
        else if (!scheduleResultDispEndFlg)
        {
            //アルバイト結果解説終了
            scheduleResultDispEndFlg = true;
            filter.SetActive(false);
            messageBox.SetActive(false);
        }
        else if (!scheduleEndFlg)
        {
            //アルバイト終了
            scheduleEndFlg = false;
            filter.SetActive(false);
            messageBox.SetActive(false);
        }
        else if (!adventureBtnFlg)
        {
            //冒険ボタンでもらう
            adventureBtnFlg = true;
            btnSet.SetActive(true);
            // Only the adventure button stays pressable, so the player cannot go back into the
            // schedule step.
            tutoScheduleBtn.GetComponent<Button>().enabled = false;
            messageBox.SetActive(false);
            filter.SetActive(false);
            this.FlashBtn("FlashAdventureBtn");
            this.tutoAdventureBtn.GetComponent<Button>().enabled = true;
        }
        else if (!adventureInitDispFlg)
        {
            //冒険開始画面で解説
            adventureInitDispFlg = true;
            discriptionCounter = 0;
            disp_discription = new Sprite[adventure_init_disp.Length];
            disp_discription = adventure_init_disp;
            adventureInitDispImg.sprite = disp_discription[0];
            adventureInitDispImg.SetNativeSize();

            adventureInitDisp.SetActive(true);
            messageBox.SetActive(false);

            // All four stage buttons are turned off by name. The player must use the tutorial's
            // own advBtn overlay for stage 0, which PlantBtnProc handles.
            GameObject.Find("btnStage0").GetComponent<Button>().enabled = false;
            GameObject.Find("btnStage1").GetComponent<Button>().enabled = false;
            GameObject.Find("btnStage2").GetComponent<Button>().enabled = false;
            GameObject.Find("btnStage3").GetComponent<Button>().enabled = false;
        }
        else if (!adventureInitDispEndFlg)
        {
            //冒険開始画面解説後、ボタン押してもらう
            adventureInitDispEndFlg = true;
            advBtn.SetActive(true);
            filter.SetActive(false);
            messageBox.SetActive(false);
            btnSet.SetActive(true);

            // The stage 0 image and its label flash together; PlantBtnProc stops both.
            this.FlashBtn("FlashAdventureStage0Btn");
            this.FlashTxt("FlashAdventureStage0Txt");
        }
        else if (!adventureDispFlg)
        {
            //冒険開始選択肢画面のよくある冒険を押した後の説明
            adventureDispFlg = true;
            discriptionCounter = 0;
            disp_discription = new Sprite[adventure_disp.Length];
            disp_discription = adventure_disp;
            adventureDispImg.sprite = disp_discription[0];
            adventureDispImg.SetNativeSize();

            adventureDisp.SetActive(true);
            messageBox.SetActive(false);
        }
        else if (!adventureDispEndFlg)
        {
            //冒険開始選択肢画面解説後メッセージが流れて
            adventureDispEndFlg = true;
            filter.SetActive(false);
            messageBox.SetActive(false);

            GameObject.Find("readyFilter").GetComponent<Button>().enabled = true;
        }
        else if (!adventureResultDispFlg)
        {
            //冒険開始後の戦闘が終わって得られたアイテムの解説
            adventureResultDispFlg = true;
            discriptionCounter = 0;
            disp_discription = new Sprite[adventure_result_disp.Length];
            disp_discription = adventure_result_disp;
            adventureResultDispImg.sprite = disp_discription[0];
            adventureResultDispImg.SetNativeSize();

            adventureResultDisp.SetActive(true);
            messageBox.SetActive(false);
        }
        else if (!adventureResultDispEndFlg)
        {
            //解説終了の後にメッセージ
            adventureResultDispEndFlg = true;
            filter.SetActive(false);
            messageBox.SetActive(false);
        }
        else if (!tutorialEndFlg)
        {
            //マップ画面解説してチュートリアル終了
            tutorialEndFlg = true;
            // Last phase: the closing images are shown, and their close button is expected to call
            // TutorialEnd.
            discriptionCounter = 0;
            disp_discription = new Sprite[tutorial_end_disp.Length];
            disp_discription = tutorial_end_disp;
            tutorialEndDispImg.sprite = disp_discription[0];
            tutorialEndDispImg.SetNativeSize();

            tutorialEndDisp.SetActive(true);
            messageBox.SetActive(false);
        }
    }

    /// <summary>
    /// Tweens a grey level from 0.5 to 1.0 and back every 0.5 s. The named method gets each value,
    /// so the button pulses between half and full brightness until iTween.Stop is called.
    /// </summary>
    private void FlashBtn(string flashBtn)
    {
        Hashtable args = new Hashtable();
        args.Add("from", 0.5f);
        args.Add("to", 1.0f);
        args.Add("time", 0.5f);
        args.Add("LoopType", iTween.LoopType.pingPong);
        args.Add("onupdate", flashBtn);
        args.Add("oncompletetarget", this.gameObject);
        iTween.ValueTo(this.gameObject, args);
    }

    /// <summary>
    /// Same as FlashBtn, but starts at 0, so the text pulses from black to white.
    /// </summary>
    private void FlashTxt(string flashBtn)
    {
        Hashtable args = new Hashtable();
        args.Add("from", 0.0f);
        args.Add("to", 1.0f);
        args.Add("time", 0.5f);
        args.Add("LoopType", iTween.LoopType.pingPong);
        args.Add("onupdate", flashBtn);
        args.Add("oncompletetarget", this.gameObject);
        iTween.ValueTo(this.gameObject, args);
    }

    /// <summary>
    /// The value is used for R, G and B alike, with alpha left at 1, so the image only changes
    /// brightness.
    /// </summary>
    private void FlashScheduleBtn(float value)
    {
        this.tutoScheduleBtn.GetComponent<Image>().color = new Color(value, value, value);
    }

    private void FlashAdventureBtn(float value)
    {
        this.tutoAdventureBtn.GetComponent<Image>().color = new Color(value, value, value);

    }

    private void FlashAdventureStage0Btn(float value)
    {
        this.advBtnStage0.GetComponent<Image>().color = new Color(value, value, value);
        this.advBtnStage0Star.color = new Color(value, value, value);
    }

    private void FlashAdventureStage0Txt(float value)
    {
        this.advBtnStage0Txt.color = new Color(value, value, value);
    }

    /// <summary>
    /// アルバイト開始
    /// </summary>
    public void ScheduleAction()
    {
        // Starts the schedule step's own animation; ScheduleResult is expected to run when it
        // ends.
        btnSet.SetActive(false);
        scheduleProc.SetActive(true);
    }

    /// <summary>
    /// アルバイト結果演出終了後の処理
    /// </summary>
    public void ScheduleResult()
    {
        btnSet.SetActive(false);
        scheduleProc.SetActive(false);

        messageBox.SetActive(true);
        filter.SetActive(true);
        // Moves this object to position 1 among its siblings. Later siblings draw on top, so this
        // sets which screens the tutorial covers.
        this.transform.SetSiblingIndex(1);

        this.SetTutorialMessage();
    }

    /// <summary>
    /// Jumps to the adventure half: all schedule flags become true, so the next NextTutorial call
    /// runs the adventure-button branch. It does not show a message, so the caller must call
    /// SetTutorialMessage.
    /// </summary>
    public void SetTutorialStoryCount(int count)
    {
        mainDispFlg = true;
        scheduleBtnFlg = true;
        scheduleDispFlg = true;
        scheduleDispEndFlg = true;
        scheduleResultDispFlg = true;
        scheduleResultDispEndFlg = true;
        scheduleEndFlg = true;
        this.tutorialStoryCount = count;
        filter.GetComponent<Button>().enabled = true;
        this.filter.SetActive(true);
        this.messageBox.SetActive(true);
    }

    /// <summary>
    /// 冒険開始後の演出のあとにInvoke相当の処理
    /// </summary>
    public void AdvResult()
    {
        this.messageBox.SetActive(true);
        this.filter.SetActive(true);
        // Uses sibling position 2 here, not 1, so the overlay sits above one more sibling on the
        // adventure result screen.
        this.transform.SetSiblingIndex(2);

        this.SetTutorialMessage();
    }

    //コルーチンでindexについては待つ
    private IEnumerator AdvResultAfterIndex()
    {
        yield return new WaitForSeconds(0.1f);
        this.transform.SetSiblingIndex(2);
    }

    /// <summary>
    /// Same as AdvResult, but keeps the current sibling order.
    /// </summary>
    public void AdvResultEnd()
    {
        this.filter.SetActive(true);
        messageBox.SetActive(true);
        this.SetTutorialMessage();
    }

    /// <summary>
    /// チュートに表示する、解説用画像
    /// </summary>
    /// <param name="obj"></param>
    public void CloseDiscription(GameObject obj)
    {
        //SE
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 70f / 100f);

        // Closing an image group plays the next message; when that message ends, NextTutorial
        // moves to the next phase.
        obj.SetActive(false);
        filter.SetActive(true);
        messageBox.SetActive(true);
        SetTutorialMessage();
    }

    public void ScheduleBtnProc()
    {
        // Stops the flashing tween on this object and leaves the button at fixed half grey.
        iTween.Stop(this.gameObject);
        this.tutoScheduleBtn.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
        this.tutoScheduleBtn.GetComponent<Button>().enabled = false;
        GameObject.Find("Set_UI").GetComponent<UIManager>().Click_Menu1();
        // The next message only comes back through AfterPressBtn, about 1 s later.
        this.StartCoroutine(AfterPressBtn());
    }

    public void AdventureBtnProc()
    {
        iTween.Stop(this.gameObject);
        this.tutoAdventureBtn.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
        this.tutoAdventureBtn.GetComponent<Button>().enabled = false;
        GameObject.Find("Set_UI").GetComponent<UIManager>().Click_Menu2();
        this.StartCoroutine(AfterPressBtn());
    }

    public void PlantBtnProc()
    {
        iTween.Stop(this.gameObject);
        this.advBtnStage0.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
        this.advBtnStage0Star.color = new Color(0.5f, 0.5f, 0.5f);
        // Black is FlashTxt's starting value, so the label looks like it did before the flashing
        // began.
        this.advBtnStage0Txt.color=new Color(0.0f,0.0f,0.0f);

        // Passes stage 0 to the AdventureManager on the object named AdventureWindow.
        GameObject.Find("AdventureWindow").GetComponent<AdventureManager>().SelectStage(0);
        this.advConfirmBtnSet.SetActive(true);
        this.advBtn.SetActive(false);

        // The overlay is reordered a moment later by TutoIndex.
        this.StartCoroutine(TutoIndex());
    }

    /// <summary>
    /// Indexのだし入れでうまく処理出来ないので、0.05f後に処理する
    /// </summary>
    /// <returns></returns>
    private IEnumerator TutoIndex()
    {
        yield return new WaitForSeconds(0.05f);
        this.btnSet.SetActive(false);
        this.advBtn.SetActive(false);
        this.transform.SetSiblingIndex(1);
    }

    public void AdvConfirmBtnYes()
    {
        this.advConfirmBtnSet.SetActive(false);
        // Forwards the choice to the object named AdventureStageConfirmWindow, then resumes
        // messages through AfterPressBtn.
        GameObject.Find("AdventureStageConfirmWindow").GetComponent<AdventureStageConfirmWindow>().SelectYes();
        this.StartCoroutine(AfterPressBtn());
    }

    public void AdvConfirmBtnNo()
    {
        // Returns to the state before PlantBtnProc: messages hidden, the stage 0 overlay shown
        // again and both flashes restarted.
        this.filter.SetActive(false);
        this.messageBox.SetActive(false);
        this.btnSet.SetActive(true);
        this.advConfirmBtnSet.SetActive(false);
        GameObject.Find("AdventureStageConfirmWindow").GetComponent<AdventureStageConfirmWindow>().SelectNo();
        this.advBtn.SetActive(true);
        this.FlashBtn("FlashAdventureStage0Btn");
        this.FlashTxt("FlashAdventureStage0Txt");
    }

    /// <summary>
    /// Takes 1 s in total: after 0.05 s the overlay moves to sibling position 1, and after 0.95 s
    /// more the next message starts.
    /// </summary>
    private IEnumerator AfterPressBtn()
    {
        //インデックスを前.
        yield return new WaitForSeconds(0.05f);
        this.transform.SetSiblingIndex(1);

        //Tween中で最後まで演出を行うため、指定時間まで待つ
        yield return new WaitForSeconds(0.95f);

        this.btnSet.SetActive(false);
        this.filter.SetActive(true);
        this.messageBox.SetActive(true);
        this.SetTutorialMessage();
    }

    /// <summary>
    /// チュートリアル解説最後のメニュー画面のボタン
    /// </summary>
    public void TutorialEnd()
    {
        //SE
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 70f / 100f);

        //チュートリアルが終わったので、フラグをOFF
        gameData.saveData.tutoFlg_adv = false;
        // Clears only tutoFlg_adv, while SelectOk also clears firstFlg and tutoBattleFlg.
        gameData.Save();

        //メインのボタンをONに戻す
        MainDisplayButtonOn();

        GameObject.FindGameObjectWithTag("ActiveChara").GetComponent<CharactorTap>().SetCharaActive();

        //結果を受けて、チュートリアル終了
        Destroy(this.gameObject);
    }

    /// <summary>
    /// ディスクリプション前へ
    /// </summary>
    /// <param name="disp"></param>
    public void PrevDiscription(GameObject disp)
    {
        //SE
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 70f / 100f);

        // The index is not clamped; a press at page 0 is prevented only by the prev button being
        // hidden there.
        discriptionCounter--;
        // The disp object must have children named next, closeBtn, prev and discription, or Find
        // returns null and this call throws.
        disp.transform.Find("next").gameObject.SetActive(true);
        disp.transform.Find("closeBtn").gameObject.SetActive(false);
        if (discriptionCounter == 0)
        {
            disp.transform.Find("prev").gameObject.SetActive(false);
        }

        disp.transform.Find("discription").GetComponent<Image>().sprite = disp_discription[discriptionCounter];
        disp.transform.Find("discription").GetComponent<Image>().SetNativeSize();
    }

    public void NextDiscription(GameObject disp)
    {
        //SE
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 70f / 100f);

        discriptionCounter++;
        disp.transform.Find("prev").gameObject.SetActive(true);

        Debug.Log(discriptionCounter + ":" + disp_discription.Length);

        // With 2 pages, going from page 0 to page 1 makes the counter equal 1 (Length - 1), so
        // next is hidden and closeBtn is shown.
        if (discriptionCounter == disp_discription.Length-1)
        {
            disp.transform.Find("next").gameObject.SetActive(false);
            disp.transform.Find("closeBtn").gameObject.SetActive(true);
        }
        disp.transform.Find("discription").GetComponent<Image>().sprite = disp_discription[discriptionCounter];
        disp.transform.Find("discription").GetComponent<Image>().SetNativeSize();
    }
}
