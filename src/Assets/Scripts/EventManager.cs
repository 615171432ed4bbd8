/*
 * Runs one story-event window. It fades in from black, then SetEventData applies the event's
 * background, music and optional prefab and hands the message lines to EventTypewriter.
 * EventProcess decides what follows the text: a choice panel, a year-event panel, an ending stat
 * check or a birthday panel. ChoiseResult either moves to another event id through EventController
 * or plays the result message for that choice. EventEndProcess fades out, and EventEnd applies the
 * '/'-separated per-choice results to the active girl, then continues according to
 * EventController's flags. The remaining public methods carry out in-message commands: face,
 * position, flash, shake, fades, sound effects and background changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class EventManager : MonoBehaviour {

    private GameObject game;

    private GameData gameData;

    // イベント中のキャラ
    private GameObject eventCharaBase;

    public GameObject eventCharaPlaceLeft;

    public GameObject eventCharaPlaceCenter;

    public GameObject messageBox;

    public GameObject choicesSet;

    public GameObject yearEventSet;

    public GameObject birthSet;

    public GameObject success;

    public GameObject fail;

    public GameObject eventEffect;

	public GameObject npc;

    public Image eventBg;

    public Image bgFadeObj;

    public Image fadeFilter;

    private GameObject chara;

    // 次のイベントのターゲット
    private EventData.Param eventDataParam;

    private bool eventProcess;

    private string[] eventMessage_2;

    private EventController eventController;

    private ItemController itemController;

    /// <summary>
    /// Last index passed to ChoiseResult; it is handed to the year-event panel.
    /// </summary>
    private int choiceNum;

    private const string EVENT_MAIN = "main";
    private const string EVENT_BLACKSMITH = "blacksmith";
    private const string EVENT_SHOP = "shop";
    private const string EVENT_FOREST = "forest";
    private const string EVENT_HOLE = "hole";
    private const string EVENT_FARM = "farm";
    private const string EVENT_CASTLE = "castle";
    private const string EVENT_LIBRARY = "library";
    private const string EVENT_CIRCUS = "circus";
    private const string EVENT_TERVEN = "terven";
    private const string EVENT_CHURCH = "church";
    private const string EVENT_TOWN = "town";
    private const string EVENT_TRAVEL = "travel";

    private VoiceManager voice;

    private GameManager gameManager;

    private EventEffectManager eventEffectManager;

    private DownloadFileController downloadFileController;

    void Awake()
    {
        // Any object missing by tag or name makes the GetComponent call on null throw here.
        game = GameObject.FindGameObjectWithTag("GameData");
        gameData = game.GetComponent<GameData>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        itemController = game.GetComponent<ItemController>();
        eventController = GameObject.Find("GameManager").GetComponent<EventController>();
        voice = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<VoiceManager>();
        downloadFileController = GameObject.Find("GameManager").GetComponent<DownloadFileController>();
    }

    void Start()
    {
        name = "EventWindow";

        FadeInEvent();
    }

    public void FadeInEvent()
    {
        Hashtable hash = new Hashtable();
        hash.Add("from", 1.0f);
        hash.Add("to", 0.0f);
        hash.Add("time", 0.5f);
        hash.Add("onupdate", "FadeEvent");
        hash.Add("easetype", iTween.EaseType.linear);
        // Fades fadeFilter from opaque black to clear in 0.5 s; with no oncomplete, nothing waits
        // for it.
        iTween.ValueTo(this.gameObject, hash);
    }

    /**
     *EventMainで次のイベントを取ってきてセットする
     */
    public void SetEventData(EventData.Param occurEventData)
    {
        //プレファブリセット
        messageBox.GetComponent<EventTypewriter>().InitEventFlag();
        // Both typewriter flags are reset so that end-message state from an earlier event does not
        // carry into this one.
        messageBox.GetComponent<EventTypewriter>().InitEventEndFlag();

        eventDataParam = occurEventData;

        // "-" keeps the current background and music; they change only together.
        if (eventDataParam.event_background != "-")
        {
            SetEventBackGround(eventDataParam.event_background);
            SetEventMusic(eventDataParam.event_bgm);
        }

        // The prefab field works like this: "del" empties the EventPrefab container, "-" leaves it
        // unchanged, and any other name replaces its children with Resources/Event/Prefabs/<name>.
        if (eventDataParam.prefab != "del")
        {
            if (eventDataParam.prefab != "-")
            {
                GameObject ePrefab = transform.Find("EventPrefab").gameObject;
                foreach (Transform n in ePrefab.transform)
                {
                    // Destroy takes effect at the end of the frame, so the old children still
                    // exist while the new prefab is added.
                    Destroy(n.gameObject);
                }

                GameObject prefab = Instantiate(Resources.Load("Event/Prefabs/" + eventDataParam.prefab)) as GameObject;
                prefab.transform.SetParent(transform.Find("EventPrefab"));
                // Treats the prefab's stored local position as screen coordinates and converts it
                // to world space.
                prefab.transform.localPosition = Camera.main.ScreenToWorldPoint(prefab.transform.localPosition);
                prefab.transform.localScale = Vector2.one;
            }
        }
        else
        {
            GameObject ePrefab = transform.Find("EventPrefab").gameObject;
            foreach (Transform n in ePrefab.transform)
            {
                Destroy(n.gameObject);
            }
        }

        StartMessage();
    }

    private void FadeEvent(float value)
    {
        fadeFilter.color = new Color(0.0f, 0.0f, 0.0f, value);
    }

    /**
     * イベントの背景をセットする
     */
    public void SetEventBackGround(string spriteName)
    {
        string backGroundName = spriteName;
        switch (backGroundName)
        {
            case "bg_home":
                // "bg_home" reuses the sprite already shown by the home screen's background image;
                // other names load through DownloadFileController.
                eventBg.sprite = GameObject.Find("background").transform.Find("bg").GetComponent<Image>().sprite;
                break;
            default:
                downloadFileController.SetSprite(eventBg, backGroundName);
                break;
        }
    }

    public void StartMessage()
    {
        // Each newline-separated line becomes one typewriter entry.
        string[] messageString = eventDataParam.message.Split('\n');
        messageString = ChangeGirlName(messageString);
        messageBox.GetComponent<EventTypewriter>().initMessage(messageString);
        messageBox.GetComponent<EventTypewriter>().StartMessage();
    }

    public void EvenetEndMessage(int choice)
    {
        // Result_Message holds one block per choice, split by '/'; "A\nB/C" with choice 1 gives
        // ["C"]. A choice beyond the last segment throws IndexOutOfRangeException.
        string[] messageString = eventDataParam.Result_Message.Split('/')[choice].Split('\n');
        messageString = ChangeGirlName(messageString);
        messageBox.GetComponent<EventTypewriter>().InitEventFlag();
        messageBox.GetComponent<EventTypewriter>().EventEndFlag();
        messageBox.GetComponent<EventTypewriter>().SetEventEndChoise(choice);
        messageBox.GetComponent<EventTypewriter>().initMessage(messageString);
        messageBox.GetComponent<EventTypewriter>().StartMessage();
    }

    /// <summary>
    /// Must be started with StartCoroutine. It fades to black in 0.5 s and waits 1 s, so the
    /// results are applied while the screen is fully covered.
    /// </summary>
    public IEnumerator EventEndProcess(int choice)
    {
        Hashtable hash = new Hashtable();
        hash.Add("from", 0.0f);
        hash.Add("to", 1.0f);
        hash.Add("time", 0.5f);
        hash.Add("onupdate", "FadeEvent");
        hash.Add("easetype", iTween.EaseType.linear);
        iTween.ValueTo(this.gameObject, hash);

        yield return new WaitForSeconds(1.0f);

        EventEnd(choice);
    }

    /**
     * イベントが終わった後の処理
     */
    private void EventEnd(int choice)
    {
        GameObject uiManager = GameObject.Find("Set_UI");
        uiManager.GetComponent<UIManager>().MoveUnderPanel(Constant.PANEL_TO_INOUT.TO_IN);

        // ここでパラメータ等の変更を行う
        gameData.activeGirl.strength += int.Parse(eventDataParam.result_str.Split('/')[choice]);
        gameData.activeGirl.intelligence += int.Parse(eventDataParam.result_int.Split('/')[choice]);
        gameData.activeGirl.dextality += int.Parse(eventDataParam.result_dex.Split('/')[choice]);
        gameData.activeGirl.appeal += int.Parse(eventDataParam.result_apl.Split('/')[choice]);
        gameData.activeGirl.moral += int.Parse(eventDataParam.result_mrl.Split('/')[choice]);
        // Likability is not stored here; a nonzero value goes only to UIManager.ActionAddHart.
        int liteLike = int.Parse(eventDataParam.result_Likability.Split('/')[choice]);
        if (liteLike != 0)
        {
            uiManager.GetComponent<UIManager>().ActionAddHart(int.Parse(eventDataParam.result_Likability.Split('/')[choice]));
        }
        gameData.activeGirl.renown += int.Parse(eventDataParam.result_renown.Split('/')[choice]);

        // The five stats are clamped to MIN_STATUS..MAX_STATUS; renown uses MAX_RENOWN as its
        // upper bound but still MIN_STATUS as its lower bound.
        if (gameData.activeGirl.strength > Constant.MAX_STATUS) { gameData.activeGirl.strength = Constant.MAX_STATUS; }
        if (gameData.activeGirl.strength < Constant.MIN_STATUS) { gameData.activeGirl.strength = Constant.MIN_STATUS; }

        if (gameData.activeGirl.intelligence > Constant.MAX_STATUS) { gameData.activeGirl.intelligence = Constant.MAX_STATUS; }
        if (gameData.activeGirl.intelligence < Constant.MIN_STATUS) { gameData.activeGirl.intelligence = Constant.MIN_STATUS; }

        if (gameData.activeGirl.dextality > Constant.MAX_STATUS) { gameData.activeGirl.dextality = Constant.MAX_STATUS; }
        if (gameData.activeGirl.dextality < Constant.MIN_STATUS) { gameData.activeGirl.dextality = Constant.MIN_STATUS; }

        if (gameData.activeGirl.appeal > Constant.MAX_STATUS) { gameData.activeGirl.appeal = Constant.MAX_STATUS; }
        if (gameData.activeGirl.appeal < Constant.MIN_STATUS) { gameData.activeGirl.appeal = Constant.MIN_STATUS; }

        if (gameData.activeGirl.moral > Constant.MAX_STATUS) { gameData.activeGirl.moral = Constant.MAX_STATUS; }
        if (gameData.activeGirl.moral < Constant.MIN_STATUS) { gameData.activeGirl.moral = Constant.MIN_STATUS; }

        if (gameData.activeGirl.renown > Constant.MAX_RENOWN) { gameData.activeGirl.renown = Constant.MAX_RENOWN; }
        if (gameData.activeGirl.renown < Constant.MIN_STATUS) { gameData.activeGirl.renown = Constant.MIN_STATUS; }

        // エンディングが来る予定のイベント
        if (eventDataParam.ending_flg != "-")
        {
            // Only events whose ending_flg is not "-" overwrite specialEnding, with that choice's
            // value.
            gameData.activeGirl.specialEnding = int.Parse(eventDataParam.ending_flg.Split('/')[choice]);
        }

        // Money has no clamp and can go negative if the segment is negative.
        gameData.money += int.Parse(eventDataParam.result_money.Split('/')[choice]);

        // Each result_item segment is an item code, or "-" for no item.
        if (eventDataParam.result_item.Split('/')[choice] != "-")
        {
            ItemData.Param itemInfo = itemController.GetItemData(int.Parse(eventDataParam.result_item.Split('/')[choice]));
            SaveData.MyItemData itemData = new SaveData.MyItemData();
            itemData.itemDetail = itemInfo;

            itemController.LootItemToBag(itemData);
        }

        // The outer check lets the whole field be "-" without one segment per choice.
        if (eventDataParam.toast_message != "-")
        {
            if (eventDataParam.toast_message.Split('/')[choice] != "-")
            {
                gameManager.SendMessage("ShowToast", eventDataParam.toast_message.Split('/')[choice]);
            }
        }

        // Big and ending events clear both flags and let EventController choose the next event,
        // and birthday events move on to SmallEvent; in these cases the window stays. Otherwise
        // time passes and the window is destroyed.
        if (eventController.bigEventFlg || eventController.endingEventFlg)
        {
            eventController.bigEventFlg = false;
            eventController.endingEventFlg = false;
            eventController.JudgeNextEvent();
        }
        else if (eventController.birthEventFlg)
        {
            eventController.birthEventFlg = false;
            eventController.SmallEvent();
        }
        else
        {
            Debug.Log("PassTime");
            GameObject.Find("GameManager").GetComponent<GameManager>().PassTime();
            Destroy(gameObject);
        }
    }

    /**
     * イベント終了時の判定処理
     */
    public void EventProcess()
    {
        // 選択肢がある場合
        if (eventDataParam.choices != "-")
        {
            // The choice panel is placed at the window's centre and receives the whole event
            // record to build its buttons from.
            GameObject eventChoices = Instantiate(choicesSet);
            eventChoices.transform.SetParent(this.gameObject.transform);
            eventChoices.transform.localScale = Vector2.one;
            eventChoices.transform.localPosition = Vector2.zero;
            eventChoices.GetComponent<EventChoices>().SetChoicesData(eventDataParam);
        }
        // 選択肢がない場合
        else
        {
            // 年間イベント終了判定
            if (eventController.bigEventFlg == true)
            {
                GameObject eventYear = Instantiate(yearEventSet);
                eventYear.transform.SetParent(GameObject.Find("ui_front_window_place").transform, false);
                // choiceNum is 0 unless ChoiseResult has already run on this instance.
                eventYear.GetComponent<YearEventManager>().SetEventType(choiceNum);
                eventYear.GetComponent<YearEventManager>().InitEvent();
                messageBox.GetComponent<EventTypewriter>().skipFlg = false;
                // Skip mode and the message button's long press are stopped before the window is
                // hidden, not destroyed.
                messageBox.transform.Find("messageBtn").GetComponent<LongPressButton>().EndPress();

                this.gameObject.SetActive(false);
            }
            else if (eventController.endingEventFlg == true)
            {
                JudgeEndingEventSuccess();
            }
            else if (eventController.birthEventFlg == true)
            {
                BirthDayEvent();
            }

        }

    }

    public void ChoiseResult(int choice)
    {
        choiceNum = choice;
        string[] nextLine = eventDataParam.NextLine.Split('/');
        // NextLine has one segment per choice: "-" ends with that choice's result message, and a
        // number is the next event id. With "12/-", choice 0 goes to event 12 and choice 1 ends.
        if (nextLine[choice] == "-")
        {
            Debug.Log("終了処理");
            // 終了時のメッセージを流す
            EvenetEndMessage(choice);
        }
        else
        {
            messageBox.GetComponent<EventTypewriter>().InitEventFlag();
            eventController.NextEvent(int.Parse(nextLine[choice]));
        }
    }

    /**
     * 主人公の名前を表示
     */
    private string[] ChangeGirlName(string[] text)
    {
        // Returns a new array in which every "[娘]" placeholder is replaced by the active girl's
        // name.
        string[] messageText = new string[text.Length];
        for (int i = 0; i < text.Length; i++)
        {
            messageText[i] = text[i].Replace("[娘]", gameData.activeGirl.name);
        }

        return messageText;
    }

    /**
     * エンディング用のイベント判定処理
     */
    private void JudgeEndingEventSuccess()
    {
        // Equipped-item bonuses count toward each stat except renown.
        int st = (gameData.activeGirl.strength + gameData.activeGirl.itemStr);
        int intel = (gameData.activeGirl.intelligence + gameData.activeGirl.itemInt);
        int dex = (gameData.activeGirl.dextality + gameData.activeGirl.itemDex);
        int apl = (gameData.activeGirl.appeal + gameData.activeGirl.itemApeal);
        int mrl = (gameData.activeGirl.moral + gameData.activeGirl.itemMoral);
        int ren = gameData.activeGirl.renown;
        bool isSuccess = false;

        // Strength, intelligence, dexterity, appeal and renown must each reach the event's
        // minimum. Moral is judged separately: 0 means no requirement, a positive value is a
        // minimum, and a negative value is a maximum. With event_mrl -20, moral -25 passes and 10
        // fails.
        if (st >= eventDataParam.event_str &&
            intel >= eventDataParam.event_int &&
            dex >= eventDataParam.event_dex &&
            apl >= eventDataParam.event_apl &&
            ren >= eventDataParam.event_renown)
        {
            //道徳判定
            if (eventDataParam.event_mrl == 0)
            {
                isSuccess = true;
            }
            else if (eventDataParam.event_mrl > 0)
            {
                if (mrl >= eventDataParam.event_mrl)
                {
                    isSuccess = true;
                }
            }
            else
            {
                if (mrl <= eventDataParam.event_mrl)
                {
                    isSuccess = true;
                }
            }
        }

        if (isSuccess)
        {
            // Result 0 is success and result 1 is failure, and they pick the matching NextLine and
            // Result_Message segments. The banners are created without a parent.
            Instantiate(success);
            ChoiseResult(0);
        }
        else
        {
            Instantiate(fail);
            ChoiseResult(1);
        }

    }

    public void BirthDayEvent()
    {
        GameObject birth = Instantiate(birthSet);
        birth.transform.SetParent(gameObject.transform);
    }

    /// <summary>
    /// Applies the gift item's stat gains first, then picks a result. Item code 1000 gives result
    /// 3; otherwise favor 0 gives 1, positive favor gives 0 and negative favor gives 2.
    /// </summary>
    public void BirthDayEndProcess(SaveData.MyItemData itemData)
    {
        string isItemMessage = string.Empty;

        isItemMessage = BirthStatusUp(itemData);

        if (itemData.itemDetail.item_cd == 1000)
        {
            ChoiseResult(3);
        }
        else if (itemData.itemDetail.favor == 0)
        {
            ChoiseResult(1);
        }
        else if (itemData.itemDetail.favor >= 1)
        {
            ChoiseResult(0);
        }
        else if (itemData.itemDetail.favor <= -1)
        {
            ChoiseResult(2);
        }

        if (itemData.itemDetail.favor > 0)
        {
            // A negative favor prints its own minus sign, so favor -2 adds " 好感度-2" with no "+".
            isItemMessage += " 好感度+" + itemData.itemDetail.favor.ToString();
        }
        else if (itemData.itemDetail.favor < 0)
        {
            isItemMessage += " 好感度" + itemData.itemDetail.favor.ToString();
        }

        if (itemData.itemDetail.favor != 0)
        {
            GameObject.Find("Set_UI").GetComponent<UIManager>().ActionAddHart(itemData.itemDetail.favor);
        }

        // When no stat rose, the message starts with a space before the favor text.
        if (isItemMessage != string.Empty)
        {
            gameManager.SendMessage("ShowToast", isItemMessage);
        }
    }

    /// <summary>
    /// Gold 0 gives -10 likability and result 3; gold 500, 1000 and 10000 give +1, +5 and +10 with
    /// result 0. Any other amount leaves retApeal at 0 and selects no result.
    /// </summary>
    public void BirthDayEndProcessGold(int gold)
    {
        int retApeal = 0;
        string tostMsg;
        if (gold == 0)
        {
            retApeal = -10;
            ChoiseResult(3);
        }
        else if (gold == 500)
        {
            retApeal = 1;
            ChoiseResult(0);
        }
        else if (gold == 1000)
        {
            retApeal = 5;
            ChoiseResult(0);
        }
        else if (gold == 10000)
        {
            retApeal = 10;
            ChoiseResult(0);
        }

        if (retApeal > 0)
        { tostMsg = "好感度+"; }
        else
        { tostMsg = "好感度"; }

        gameManager.SendMessage("ShowToast", tostMsg + retApeal.ToString());
        // This call finds UIManager by the "UI" tag, while EventEnd finds it by the name "Set_UI".
        GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>().ActionAddHart(retApeal);
    }

    /// <summary>
    /// Adds every up_* value, including negative ones, but lists only positive gains, separated by
    /// spaces. up_str 2, up_int 0 and up_dex 1 give "腕力+2 敏捷力+1". isFirst means a part has already
    /// been written.
    /// </summary>
    private string BirthStatusUp(SaveData.MyItemData itemData)
    {
        string retMessage = string.Empty;
        bool isFirst = false;

        gameData.activeGirl.strength += itemData.itemDetail.up_str;
        if (itemData.itemDetail.up_str > 0)
        {
            retMessage = "腕力+" + itemData.itemDetail.up_str;
            isFirst = true;
        }
        gameData.activeGirl.intelligence += itemData.itemDetail.up_int;
        if (itemData.itemDetail.up_int > 0)
        {
            if (isFirst) { retMessage += " "; }
            retMessage += "知力+" + itemData.itemDetail.up_int;
            isFirst = true;
        }
        gameData.activeGirl.dextality += itemData.itemDetail.up_dex;
        if (itemData.itemDetail.up_dex > 0)
        {
            if (isFirst) { retMessage += " "; }
            retMessage += "敏捷力+" + itemData.itemDetail.up_dex;
            isFirst = true;
        }
        gameData.activeGirl.appeal += itemData.itemDetail.up_apl;
        if (itemData.itemDetail.up_apl > 0)
        {
            if (isFirst) { retMessage += " "; }
            retMessage += "魅力+" + itemData.itemDetail.up_apl;
            isFirst = true;
        }
        gameData.activeGirl.moral += itemData.itemDetail.up_mrl;
        if (itemData.itemDetail.up_mrl > 0)
        {
            if (isFirst) { retMessage += " "; }
            retMessage += "モラル+" + itemData.itemDetail.up_mrl;
        }

        if (gameData.activeGirl.strength > Constant.MAX_STATUS) { gameData.activeGirl.strength = Constant.MAX_STATUS; }
        if (gameData.activeGirl.strength < Constant.MIN_STATUS) { gameData.activeGirl.strength = Constant.MIN_STATUS; }

        if (gameData.activeGirl.intelligence > Constant.MAX_STATUS) { gameData.activeGirl.intelligence = Constant.MAX_STATUS; }
        if (gameData.activeGirl.intelligence < Constant.MIN_STATUS) { gameData.activeGirl.intelligence = Constant.MIN_STATUS; }

        if (gameData.activeGirl.dextality > Constant.MAX_STATUS) { gameData.activeGirl.dextality = Constant.MAX_STATUS; }
        if (gameData.activeGirl.dextality < Constant.MIN_STATUS) { gameData.activeGirl.dextality = Constant.MIN_STATUS; }

        if (gameData.activeGirl.appeal > Constant.MAX_STATUS) { gameData.activeGirl.appeal = Constant.MAX_STATUS; }
        if (gameData.activeGirl.appeal < Constant.MIN_STATUS) { gameData.activeGirl.appeal = Constant.MIN_STATUS; }

        if (gameData.activeGirl.moral > Constant.MAX_STATUS) { gameData.activeGirl.moral = Constant.MAX_STATUS; }
        if (gameData.activeGirl.moral < Constant.MIN_STATUS) { gameData.activeGirl.moral = Constant.MIN_STATUS; }

        if (gameData.activeGirl.renown > Constant.MAX_RENOWN) { gameData.activeGirl.renown = Constant.MAX_RENOWN; }
        if (gameData.activeGirl.renown < Constant.MIN_STATUS) { gameData.activeGirl.renown = Constant.MIN_STATUS; }

        return retMessage;
    }

    /**
     * イベント中のBGMを鳴らす
     */
    public void SetEventMusic(string eventBgmName)
    {
        SoundManager.ENUM_BGM soundEnum;
        // Unknown names fall back to MAIN, and so does "travel", which has a constant but no case.
        switch (eventBgmName)
        {
            case EVENT_MAIN:
                soundEnum = SoundManager.ENUM_BGM.MAIN;
                break;
            case EVENT_BLACKSMITH:
                soundEnum = SoundManager.ENUM_BGM.EVENT_BLACKSMITH;
                break;
            case EVENT_SHOP:
                soundEnum = SoundManager.ENUM_BGM.EVENT_SHOP;
                break;
            case EVENT_FOREST:
                soundEnum = SoundManager.ENUM_BGM.EVENT_FOREST;
                break;
            case EVENT_HOLE:
                soundEnum = SoundManager.ENUM_BGM.EVENT_HOLE;
                break;
            case EVENT_FARM:
                soundEnum = SoundManager.ENUM_BGM.EVENT_FARM;
                break;
            case EVENT_CASTLE:
                soundEnum = SoundManager.ENUM_BGM.EVENT_CASTLE;
                break;
            case EVENT_LIBRARY:
                soundEnum = SoundManager.ENUM_BGM.EVENT_LIBRARY;
                break;
            case EVENT_CIRCUS:
                soundEnum = SoundManager.ENUM_BGM.EVENT_CIRCUS;
                break;
            case EVENT_TERVEN:
                soundEnum = SoundManager.ENUM_BGM.EVENT_TERVEN;
                break;
            case EVENT_CHURCH:
                soundEnum = SoundManager.ENUM_BGM.EVENT_CHURCH;
                break;
            case EVENT_TOWN:
                soundEnum = SoundManager.ENUM_BGM.EVENT_TOWN;
                break;
            default:
                soundEnum = SoundManager.ENUM_BGM.MAIN;
                break;
        }

        SoundManager.Instance.PlayBGM(soundEnum, 0.6f, true);
    }

    /**
     * 娘の表情変更
     */
    public void ChangeFaceType(string faceNo)
    {
        // The sprite path is CHARA_GRAPHIC_FACE + step + "_" + faceNo + "_full". It needs
        // eventCharaBase from an earlier position change, or it throws on null.
        eventCharaBase.transform.Find("chara").transform.Find("CharactorFace").GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.CHARA_GRAPHIC_FACE + gameData.activeGirl.step + "_" + faceNo + "_full");
    }

    /**
     * キャラクターの立ち位置を変更
     
     */
    public void ChangeCaharaPositon(string position)
    {
        // Positions other than "center" and "left" are ignored.
        if (position == "center")
        {
            ProcChangeCharactor(eventCharaPlaceCenter);
        }
        else if (position == "left")
        {
            ProcChangeCharactor(eventCharaPlaceLeft);
        }
    }

    /**
     * キャラを移動
     */
    private void ProcChangeCharactor(GameObject charaBase)
    {
        // If the current slot already holds the character, that instance is moved to the new slot.
        // Otherwise a new one is loaded from CHARA_PREFAB + "chara" + step and given the costume
        // number.
        if (eventCharaBase != null && eventCharaBase.transform.Find("chara"))
        {
            chara.transform.SetParent(charaBase.transform, false);
        }
        else
        {
            chara = Instantiate(Resources.Load(Constant.CHARA_PREFAB + "chara" + gameData.activeGirl.step.ToString())) as GameObject;
            chara.name = "chara";
            chara.transform.SetParent(charaBase.transform, false);
            chara.GetComponent<CharactorTap>().SetCharaNo(gameData.costumeNo);
        }
        // Stored as the slot for later moves, for CharaShake and for ChangeFaceType.
        eventCharaBase = charaBase;
    }

    /**
     * 画面フラッシュ
     */
    public void Flash(string[] flashInfo)
    {
        SetEffectInfo(true);

        eventEffectManager.SetFlashInfo(flashInfo);
        eventEffectManager.PlayFlash();
    }

    /**
     * シェイク
     */
    public void Shake(string[] shakeInfo)
    {
        GameObject eventBg = GameObject.Find("EventCharactorBase");

        Hashtable shake = new Hashtable();
        shake.Add("x", 0.1f);
        shake.Add("y", 0.1f);
        // shakeInfo[1] is the duration in seconds; the whole window shakes by 0.1 on x and y.
        shake.Add("time", float.Parse(shakeInfo[1], System.Globalization.CultureInfo.InvariantCulture));
        shake.Add("oncompleteparams", gameObject);
        shake.Add("oncompletetarget", gameObject);

        iTween.ShakePosition(gameObject, shake);
    }

    /**
     * キャラにシェイク
     */
    public void CharaShake(string[] shakeInfo)
    {
        Hashtable shake = new Hashtable();
        shake.Add("x", 0.1f);
        shake.Add("y", 0.1f);
        shake.Add("time", float.Parse(shakeInfo[1], System.Globalization.CultureInfo.InvariantCulture));
        shake.Add("oncompleteparams", gameObject);
        shake.Add("oncompletetarget", gameObject);

        // Shakes the slot that holds the character, not the window.
        iTween.ShakePosition(eventCharaBase, shake);
    }

    /**
     * 指定のオブジェクトのポジションを00に戻す
     */
    private void SetDefaultPosition(GameObject obj)
    {
        obj.transform.position = Vector2.zero;
    }

    public void Fadein(string[] fadeinInfo)
    {
        SetEffectInfo(false);

        eventEffectManager.SetFadeInfo(fadeinInfo);
        eventEffectManager.PlayFadein();
    }

    public void Fadeout(string[] fadeoutInfo)
    {
        SetEffectInfo(false);

        eventEffectManager.SetFadeInfo(fadeoutInfo);
        eventEffectManager.PlayFadeout();
    }

    public void EventSe(string[] soundInfo)
    {
        // soundInfo[1] is cast to ENUM_SE; the cast does not check that the number names a defined
        // member.
        SoundManager.Instance.PlaySE((SoundManager.ENUM_SE)(int.Parse(soundInfo[1])), 0.7f);
    }

    private void SetEffectInfo(bool flg)
    {
        // Flashes go under EffectPlace with unit scale, and fades go under ui_popup_place. Both
        // keep their world position, and eventEffectManager refers only to the newest effect,
        // which destroys itself when done.
        GameObject effectObj = Instantiate(eventEffect);
        if (flg)
        {
            effectObj.transform.SetParent(GameObject.Find("EffectPlace").transform, true);
            effectObj.transform.localScale = Vector2.one;
        }
        else
        {
            effectObj.transform.SetParent(GameObject.Find("ui_popup_place").transform, true);
        }

        eventEffectManager = effectObj.GetComponent<EventEffectManager>();
    }

    /**
     *背景変更
     */
    public IEnumerator ChangeBgFadeOut(string[] bgInfo)
    {
        Hashtable hash = new Hashtable();
        hash.Add("from", 0.0f);
        hash.Add("to", 1.0f);
        hash.Add("time", 0.5f);
        hash.Add("onupdate", "BgFade");
        hash.Add("easetype", iTween.EaseType.linear);
        iTween.ValueTo(gameObject, hash);

        yield return new WaitForSeconds(0.5f);
        SetEventBackGround(bgInfo[1]);
        if (bgInfo[2] != "")
        {
            SetEventMusic(bgInfo[2]);
        }
        StartCoroutine(ChangeBgFadeIn());
    }

    private IEnumerator ChangeBgFadeIn()
    {
        Hashtable hash = new Hashtable();
        hash.Add("from", 1.0f);
        hash.Add("to", 0.0f);
        hash.Add("time", 0.5f);
        hash.Add("onupdate", "BgFade");
        hash.Add("easetype", iTween.EaseType.linear);
        iTween.ValueTo(gameObject, hash);

        yield return new WaitForSeconds(0.5f);
        // bgChangeFlg is cleared only once the overlay is fully transparent again.
        messageBox.GetComponent<EventTypewriter>().bgChangeFlg = false;
    }

    private void BgFade(float value)
    {
        bgFadeObj.color = new Color(0.0f, 0.0f, 0.0f, value);
    }
}
