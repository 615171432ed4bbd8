/*
 * Shows an event script one line at a time with a typewriter effect, and reads bracket tags in the
 * lines that drive the event. initMessage stores the lines, and StartMessage handles the current
 * one. CHARA and BG tag lines act on EventManager and are passed over at once, a leading speaker
 * tag sets the name and the NPC, and EffectCheck strips effect tags and queues them as flags.
 * Update reveals one more character every stringTime, or, while the long-press button is held,
 * shows the whole line and advances every SKIP_TIME. PushMsgBox moves to the next line, or after
 * the last one hands control back to EventManager once, until InitEventFlag is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventTypewriter : MonoBehaviour {

    private const string NPC_PREF_PATH = "Npc/";		//NPC親のパス
    private const string NPC_FACE_PATH = "Album/Npcs/face/";	//NPCの表情のパス

    //スキップの間隔
    private const float SKIP_TIME = 0.1f;


    //表示先のテキスト
    public Text text;

    //文字の表示間隔
    public float stringTime;

    //メッセージ配列
    private string[] messageAry;

    //どのメッセージか
    private int part;

	bool eventBattleFlg = true;
	bool eventDanceFlg = true;

    //メッセージ文字列
    string allText;

    //タイマー
    float timer;

    //矢印オブジェクト
    public GameObject msgArrow;

    //メッセージ文字カウンタ
    int i;


    //タイプライター中か
    private bool typewriteFlg;

    //矢印を出すかどうか
    private bool arrowFlg;

    //イベント中か
    private bool eventFlg;

    //イベント終了か
    private bool eventEndFlg;

    //イベントの選択肢
    private int eventChoise;

    //チュートリアルのメッセージストップ
    private bool tutoFlg;

    //演出フラグ
    private bool flashFlg;
    private bool shakeFlg;
    private bool charaShakeFlg;
    private bool fadeinFlg;
    private bool fadeoutFlg;
    private bool soundFlg;

    //演出内容
    private string[] flashInfo;
    /// <summary>
    /// Each array holds one effect tag split on ':' with the tag name as element 0, so
    /// "[shake:a:b]" gives {"shake","a","b"}. The whole array is passed to the matching
    /// EventManager method.
    /// </summary>
    private string[] shakeInfo;
    private string[] charaShakeInfo;
    private string[] fadeinInfo;
    private string[] fadeoutInfo;
    private string[] soundInfo;
    
    //親となるオブジェクト
    public Transform npcPlace;

    //NPC名の表示場所
    public Text npcName;

    EventManager eventManager;

    private GameData gameData;
    private DownloadFileController downloadFileController;

    //ロングプレスコンポーネント
    private LongPressButton longPress;

    /// <summary>
    /// BtnDown sets this flag, and Update clears it as soon as the long-press button is no longer
    /// held, so skipping lasts only while the press continues.
    /// </summary>
    public bool skipFlg;
    /// <summary>
    /// While this is true, Update returns at once, so both typing and skipping wait. StartMessage
    /// sets it when a line carries a BG tag.
    /// </summary>
    public bool bgChangeFlg;

    float skipTimer;

	void Awake()
    {
        typewriteFlg = false;
        // The tag lookups and the "messageBtn" lookup need those objects in the scene when this
        // component wakes.
        eventManager = GameObject.FindGameObjectWithTag("Event").GetComponent<EventManager>();

        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();

        downloadFileController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<DownloadFileController>();

        longPress = GameObject.Find("messageBtn").GetComponent<LongPressButton>();
	}

    public void initMessage(string[] msgText)
    {
        messageAry = msgText;
        part = 0;
    }

    public void StartMessage()
    {
        allText = messageAry[part];

        //NPCの設定がされている場合の処理
        if(allText.StartsWith("["))
        {
            //NPC登場
            if (allText.StartsWith("[CHARA"))
            {
                //テキストからNPC名を分離
                string tmp = BetweenString("[", "]", allText);
                // The tag content, without its brackets, is split on ':'. For "[CHARA:a:b]" ret is
                // {"CHARA","a","b"}, so ret[1] goes to ChangeFaceType and a non-empty ret[2] goes
                // to ChangeCaharaPositon. The tag needs at least three fields.
                string[] ret = tmp.Split(':');

                if (ret[2] != string.Empty)
                {
                    //NPCの座標変更
                    eventManager.ChangeCaharaPositon(ret[2]);
                }

                //表情変更
                eventManager.ChangeFaceType(ret[1]);

                // A CHARA line shows no text and goes straight on to the next line, so such a line
                // needs another line after it in the array.
                part++;
                StartMessage();

                return;
            }
            //背景変化
            else if(allText.StartsWith("[BG"))
            {
                bgChangeFlg = true;

                string tmp = BetweenString("[", "]", allText);
                string[] ret = tmp.Split(':');

                // Starts the background fade coroutine and, as with CHARA, moves on to the next
                // line without showing this one.
                StartCoroutine(eventManager.ChangeBgFadeOut(ret));

                part++;
                StartMessage();

                return;
            }


            //テキストからNPC名を分離
            string delText = BetweenString("[",  "]", allText);

            // Speaker tag fields are read as follows. [1] is the displayed name. [2] is a prefab
            // under Npc/, or "del" to remove the NPC, or empty to keep it. [3] is an optional face
            // number. The tag needs four fields; for example "[x:Name::2]" keeps the NPC and sets
            // face 2.
            string[] strAry = delText.Split(':');

            npcName.text = strAry[1];

            //npc手動変更
            if(strAry[2] != string.Empty)
            {
                //削除
                if(strAry[2] == "del")
                {
                    GameObject obj = GameObject.FindGameObjectWithTag("Npc");
                    Destroy(obj);
                }
                else
                {
                    //すでに生成されているなら削除
                    if (GameObject.Find("npc"))
                    {
                        GameObject obj = GameObject.FindGameObjectWithTag("Npc");
                        // DestroyImmediate removes the old NPC now rather than at the end of the
                        // frame, so the tag lookup for the face below finds only the new one.
                        DestroyImmediate(obj);
                    }

                    GameObject p = Instantiate(Resources.Load(NPC_PREF_PATH + strAry[2])) as GameObject;
                    p.name = "npc";
                    // The name "npc" is what the next speaker tag checks before it replaces the
                    // NPC.
                    p.GetComponent<NPCManager>().InitNPC(npcPlace.transform, Vector2.zero, 1.0f);
                }
            }

            //表情の設定があったら
            if(strAry[3] != string.Empty)
            {
                // The field has to be a whole number for int.Parse, and the value is cast straight
                // to NPCManager.FACE.
                int type = int.Parse(strAry[3]);

                GameObject obj = GameObject.FindGameObjectWithTag("Npc");
                obj.GetComponent<NPCManager>().SetFace((NPCManager.FACE)type);
            }

            //メッセージからタグを削除する
            allText = DeleteString(delText, allText);

            // EffectCheck runs after the speaker tag is removed, so effect tags can sit anywhere
            // in the rest of the line.
            allText = EffectCheck(allText);
        }
        else
        {
            npcName.text = string.Empty;

            allText = EffectCheck(allText);
        }

        //初期化
        text.text = string.Empty;

        i = 0;

        //タイプ中へ
        typewriteFlg = true;

        //矢印を出さない
        arrowFlg = false;

        //矢印の点滅を止めてalpha値をリセット
        iTween.Stop(this.gameObject);
        // Stopping the tweens on this object ends the arrow pulse from the previous line. Alpha 0
        // hides the arrow until this line is fully typed.
        msgArrow.GetComponent<Image>().color = new Color(1, 1, 1, 0);        
    }

    /// <summary>
    /// 一部の文字列を抜き出す
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="startStr">Start string.</param>
    /// <param name="endStr">End string.</param>
    /// <param name="text">Text.</param>
    string BetweenString(string startStr, string endStr, string text)
    {
        // Finds the first startStr and the first endStr at or after it, and returns what lies
        // between while skipping only the first character of startStr. For "ab[flash:1:2]cd" with
        // "[flash", the result is "flash:1:2", so the tag name stays in the result.
        int Index1 = text.IndexOf(startStr);
        int Index2 = text.IndexOf(endStr, Index1);
        return text.Substring(Index1 + 1, Index2 - Index1 - 1);
    }

    /// <summary>
    /// 一部の文字列を削除する
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="delStr">Del string.</param>
    /// <param name="text">Text.</param>
    string DeleteString(string delStr, string text)
    {
        // Puts the brackets back around delStr and removes every such occurrence, so
        // "ab[flash:1:2]cd" becomes "abcd".
        return text.Replace("[" + delStr + "]", string.Empty);
    }

    /// <summary>
    /// チェック
    /// </summary>
    /// <returns>The check.</returns>
    /// <param name="text">Text.</param>
    string EffectCheck(string text)
    {
        string str = text;

        // Only the first tag of each kind in a line is read. Its flag stays set until EventEffect
        // fires it.
        if(text.Contains("[flash:"))
        {
            string delText = BetweenString("[flash",  "]", str);

            flashInfo = delText.Split(':');

            str = DeleteString(delText, str);

            flashFlg = true;
        }

        if (text.Contains("[shake:"))
        {
            string delText = BetweenString("[shake", "]", str);

            shakeInfo = delText.Split(':');

            str = DeleteString(delText, str);

            shakeFlg = true;
        }

        if (text.Contains("[chara_shake:"))
        {
            string delText = BetweenString("[chara_shake", "]", str);

            charaShakeInfo = delText.Split(':');

            str = DeleteString(delText, str);

            charaShakeFlg = true;
        }

        if (text.Contains("[fadein:"))
        {
            string delText = BetweenString("[fadein", "]", str);

            fadeinInfo = delText.Split(':');

            str = DeleteString(delText, str);

            fadeinFlg = true;
        }

        if (text.Contains("[fadeout:"))
        {
            string delText = BetweenString("[fadeout", "]", str);

            fadeoutInfo = delText.Split(':');

            str = DeleteString(delText, str);

            fadeoutFlg = true;
        }

        if (text.Contains("[se:"))
        {
            string delText = BetweenString("[se", "]", str);

            soundInfo = delText.Split(':');

            str = DeleteString(delText, str);

            soundFlg = true;
        }

        return str;
    }

	void Update()
	{
        if(!longPress.isPressed)
        {
            skipFlg = false;
        }
        //背景変化中は進まない
        if(bgChangeFlg){
            return;
        }

        //ショートカット
        else if(skipFlg)
        {
            // While skipping, the whole line shows at once. Every SKIP_TIME (0.1 s) the queued
            // effects fire and the line advances, so about ten lines pass per second.
            text.text = allText;

            skipTimer += Time.deltaTime;

            if(skipTimer >= SKIP_TIME)
            {
                EventEffect();

                skipTimer = 0;
                //初期化
                i = allText.Length;

                PushMsgBox();
            }

            return;
        }

        //タイプライター中
        if(typewriteFlg)
        {
            //タイマー加算
            timer += Time.deltaTime;

            //文字表示間隔に達したら
            if (timer >= stringTime)
            {
                //タイマー初期化
                timer = 0;

                //表示文を徐々に表示させる
                text.text = allText.Substring(0, i);

                //カウンタ加算
                i++;
            }

            // i starts at 0, so the first tick shows an empty string. For "abc" the ticks show "",
            // "a", "ab" and "abc", after which i is 4 and typing ends.
            if(i > allText.Length)
            {
                typewriteFlg = false;

                EventEffect();

                // Pulses the arrow alpha from 0 to 1 over one second and back over the next,
                // through FadeArrow, until StartMessage stops it.
                iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "easetype", iTween.EaseType.linear, "time", 1.0f,
                    "onupdate", "FadeArrow", "looptype", iTween.LoopType.pingPong));
            }
        }
	}

    /// <summary>
    /// Fires each queued effect and clears its flag, so a second call for the same line does
    /// nothing.
    /// </summary>
    void EventEffect()
    {
        //演出
        if (flashFlg)
        {
            flashFlg = false;

            eventManager.Flash(flashInfo);
        }

        if (shakeFlg)
        {
            shakeFlg = false;

            eventManager.Shake(shakeInfo);
        }

        if (charaShakeFlg)
        {
            charaShakeFlg = false;

            eventManager.CharaShake(charaShakeInfo);
        }

        if (fadeinFlg)
        {
            fadeinFlg = false;

            eventManager.Fadein(fadeinInfo);
        }

        if (fadeoutFlg)
        {
            fadeoutFlg = false;

            eventManager.Fadeout(fadeoutInfo);
        }

        if (soundFlg)
        {
            soundFlg = false;

            eventManager.EventSe(soundInfo);
        }
    }

    void FadeArrow(float valule)
    {
        msgArrow.GetComponent<Image>().color = new Color(1, 1, 1, valule);
    }

    /// <summary>
    /// ゲームから呼ばれる用
    /// </summary>
    public void NextStep()
    {
        // Ignored while skipping, since the skip step in Update already advances lines.
        if(!skipFlg)
        {
            PushMsgBox();
        }
    }

    /// <summary>
    /// ボタンからクリックされた時の処理
    /// </summary>
    public void PushMsgBox()
    {
        //メッセージ送り中は次へ進まない
        if (typewriteFlg && i != allText.Length)
        {
            // A press during typing moves the counter near the end instead of advancing. The rest
            // of the line appears within the next ticks, and another press is needed to move on.
            i = allText.Length - 1;
        }
        else
        {
            //打ち終わる前に進めた時は残りの演出を出す
            EventEffect();

            //矢印表示
            arrowFlg = true;

            part++;

            // After the last line, control goes to EventManager: EventEndProcess with the stored
            // choice if EventEndFlag was called, otherwise EventProcess. eventFlg blocks repeat
            // hand-offs until InitEventFlag is called.
            if(part >= messageAry.Length)
            {
                if (GameObject.FindGameObjectWithTag("Event") && eventFlg == false)
                {
                    eventFlg = true;

                    if (eventEndFlg)
                    {
                        //イベント終了処理
                        StartCoroutine(GameObject.FindGameObjectWithTag("Event").
                            GetComponent<EventManager>().EventEndProcess(eventChoise));
                    }
                    else
                    {
                        skipFlg = false;
                        GameObject.FindGameObjectWithTag("Event").GetComponent<EventManager>().EventProcess();
                    }

                }
            }
            else if(flashFlg == false && shakeFlg == false && fadeinFlg == false && fadeoutFlg == false)
            {
                //次のメッセージ
                StartMessage();				
            }
        }
    }

    /// <summary>
    /// イベントのフラグを解除する
    /// </summary>
    public void InitEventFlag()
    {   
        eventFlg = false;
    }

    /// <summary>
    /// イベントの終了フラグをtrueにする
    /// </summary>
    public void EventEndFlag()
    {
        Debug.Log("EventEndFlag");

        eventEndFlg = true;
    }

	public void InitEventBattleFlg()
	{
		eventBattleFlg = false;
	}

	/// <summary>
	/// ダンスのフラグ
	/// </summary>
	public void InitEventDanceFlg()
	{
		eventDanceFlg = false;
	}

    /// <summary>
    /// イベントの終了フラグを解除する
    /// </summary>
    public void InitEventEndFlag()
    {   
        eventEndFlg = false;
    }

    /// <summary>
    /// イベントの終了の際の選択肢を登録する
    /// </summary>
    /// <param name="choice">Choice.</param>
    public void SetEventEndChoise(int choice)
    {
        // Stored here and passed to EventEndProcess when the last line is passed with the end flag
        // set.
        eventChoise = choice;
    }

    /// <summary>
    /// チュートリアルのメッセージストップ解除
    /// </summary>
    public void InitTutoFlag()
    {
        tutoFlg = false;
    }

    /// <summary>
    /// チュートリアルのメッセージストップ発動
    /// </summary>
    public void StopTutoFlag()
    {
        tutoFlg = true;
    }
    public void BtnDown()
    {
        skipFlg = true;
    }


}//@class end
