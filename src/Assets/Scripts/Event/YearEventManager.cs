/*
 * Runs the yearly tournament as a dance (yearEventFlg 0) or a battle (any other value).
 * SetEventType must come before InitEvent, which picks the difficulty and the message sheet row
 * from the girl's age and abilities, sets up the characters and feeds the lines to
 * YearEventTypewriter. The typewriter calls NextProcess for each later line and StartMiniGame
 * after the last one. After StartProc, Update repeatedly enables the buttons with one random
 * target, which must be pressed before delTime runs out; presses and timeouts both go through
 * BtnResult, which counts misses. A semifinal win leads to FinalProcess with harder timing; a loss
 * or any final result returns to the event window through EventManager.ChoiseResult.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;

public class YearEventManager : MonoBehaviour {

    /// <summary>
    /// Row indices into the event sheet's list: one semifinal row per difficulty and one final row,
    /// for battle here and for dance below.
    /// </summary>
    private const int BATTLE_EVENT_SEMI_FINAL_LINE_NORMAL = 4;
    private const int BATTLE_EVENT_SEMI_FINAL_LINE_HARD = 5;
    private const int BATTLE_EVENT_SEMI_FINAL_LINE_VERY_HARD = 6;
    private const int BATTLE_EVENT_SEMI_FINAL_LINE_HELL = 7;
    private const int BATTLE_EVENT_FINAL_LINE = 8;
    /// <summary>
    /// Size of the opponent sprite pool; CreateOpponent draws indices 0–3 without repeats.
    /// </summary>
    private const int BATTLE_ENEMY_TYPE_NUM = 4;
    private const string BATTLE_EVENT_BACKGROUND = "event_bg_battle";

    private const int DANCE_EVENT_SEMI_FINAL_LINE_NORMAL = 9;
    private const int DANCE_EVENT_SEMI_FINAL_LINE_HARD = 10;
    private const int DANCE_EVENT_SEMI_FINAL_LINE_VERY_HARD = 11;
    private const int DANCE_EVENT_SEMI_FINAL_LINE_HELL = 12;
    private const int DANCE_EVENT_FINAL_LINE = 13;
    private const string DANCE_EVENT_BACKGROUND = "event_bg_dance";

    /// <summary>
    /// Seconds of play per match, counted only while no prompt is waiting.
    /// </summary>
    private const float EVNET_TIME = 20f;
    /// <summary>
    /// Largest miss count that still wins the match.
    /// </summary>
    private const int MISS = 5;

    public GameObject messageBox;

    public EventData eventData;

    public GameObject maskObj;

    public Image eventBg;

    public GameObject btnSet;
    /// <summary>
    /// ProcBtn compares the pressed button's number with targetNum, which indexes this array, so
    /// each button must report its own index here.
    /// </summary>
    public GameObject[] btns;

    public Transform btnResultPlace;
    public GameObject btnResult;

    public GameObject startBtn;
    public Image tapToStart;

    public GameObject startObj;

    public GameObject battleChara;
    public GameObject danceCharaParent;
    public GameObject danceCharaPlace;
    private GameObject danceChara;

    public GameObject opponent;
    public Transform opponentPlace;

    public GameObject TestattackEffectPref;

    private GameObject game;
    private GameObject eventWindow;

    private GameData gameData;
    private LocalizeData localize;
    private EventManager eventManager;
    private EventController eventController;
    private DownloadFileController downloadFileController;

    private EventData.Param eventParam;

    /// <summary>
    /// Counts NextProcess calls; its value selects the scripted move for each message line. It is
    /// not reset between the semifinal and the final.
    /// </summary>
    private int stepCount;
        
    private string opponentName;

    /// <summary>
    /// eventTimeCount holds elapsed play time. nextTimeCount waits for nextTime before a prompt
    /// appears, and delTimeCount waits for delTime before an unanswered prompt counts as a miss.
    /// </summary>
    private float eventTimeCount;

    private float nextTime;
    private float nextTimeCount;
    private float delTime;
    private float delTimeCount;

    private int missCount;

    [HideInInspector]
    public bool startFlg;

    private bool nextFlg;
    private bool finalFlg;

    /// <summary>
    /// 0 selects dance; any other value selects battle. The value is also passed to
    /// EventAction.MoveStartPosition.
    /// </summary>
    private int yearEventFlg;

    private GameObject target;
    private Image targetImg;
    private int targetNum;

    public GameObject yearEventDiscription;
    [HideInInspector]
    public Sprite discription;

    /// <summary>
    /// Opponent sprite indices not yet used this event.
    /// </summary>
    private ArrayList oppoNo = new ArrayList();

    /// <summary>
    /// One row per age from 12 to 21. The columns are the ability totals needed for NORMAL, HARD
    /// and VERY_HARD; a total below the third column is HELL.
    /// </summary>
    private int[,] modeAbility = new int[,]{ 
        {600, 400, 200},
        {1200, 800, 400},
        {1800, 1200, 600},
        {2400, 1600, 800},
        {3000, 2000, 1000},
        {3600, 2400, 1200},
        {4200, 2800, 1400},
        {4800, 3200, 1600},
        {5400, 3600, 1800},
        {6000, 4000, 2000}
                                            };

    /// <summary>
    /// Prompt delays indexed by MODE; only ModeUp reads them.
    /// </summary>
    private float[] nextTimeAry = new float[] {
        3f,
        2.4f,
        1.8f,
        1.2f,
    };

	/// <summary>
	/// Answer windows indexed by MODE. ModeUp also reads the current mode back by matching delTime
	/// against these values.
	/// </summary>
	private float[] delTimeAry = new float[] {
		2.4f,
		1.7f,
		1.4f,
        0.7f,
    };

    public GameObject clearEffect;
    public GameObject gameoverEffect;

    /// <summary>
    /// Animator triggers indexed by button number; used in dance mode when the correct button is
    /// pressed.
    /// </summary>
    private string[] danceTrigger = new string[]
    {
        "JUMP_LEFT",
        "JUMP_CENTER",
        "JUMP_RIGHT",
        "RATATE_LEFT",
        "RATATE_CENTER",
        "RATATE_RIGHT",
        "LEG_LEFT",
        "LEG_CENTER",
        "LEG_RIGHT",
    };

    /// <summary>
    /// The order matches the column order of the arrays above.
    /// </summary>
    enum MODE
    {
        NORMAL,
        HARD,
        VERY_HARD,
        HELL,
    }

	/// <summary>
	/// Renames this object and caches the tagged GameData and GameManager components. It copies the
	/// girl's age for SetMode.
	/// </summary>
	void Awake () {
		this.name = "YearEventWindow";
		this.game = GameObject.FindGameObjectWithTag ("GameData");
		this.gameData = game.GetComponent<GameData>();
        this.localize = this.gameData.GetComponent<LocalizeData>();
        this.eventController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<EventController>();
        this.downloadFileController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<DownloadFileController>();
        this.eventController.girlAge = this.gameData.activeGirl.age;
        // transform.Find also reaches inactive children, and the result handlers reactivate this
        // window.
        this.eventWindow = GameObject.Find ("ui_front_window_place").transform.Find ("EventWindow").gameObject;
        this.eventManager = this.eventWindow.GetComponent<EventManager> ();
    }

    void Start()
    {
        // The tutorial image is loaded only for the first yearly event.
        if (this.gameData.yearEventFirstFlg)
        {
            StartCoroutine(SetDiscription());
        }
    }

    /// <summary>
    /// If the tutorial file is missing nothing happens and discription stays null. Otherwise the
    /// method yields each frame until WWW finishes and builds a sprite with its pivot at the
    /// bottom-left corner.
    /// </summary>
    private IEnumerator SetDiscription()
    {
        string path = Constant.WITTE_FILE_PATH;
        if (File.Exists(Application.persistentDataPath + "/tuto_year_event.png"))
        {
            WWW www = new WWW(path + "tuto_year_event.png");
            // ダウンロードが終わるまで待つ
            while (!www.isDone)
            {
                yield return null;
            }

            Texture2D tex2D = www.textureNonReadable;
            this.discription = Sprite.Create(tex2D, new Rect(0, 0, tex2D.width, tex2D.height), Vector2.zero);
            www.Dispose();
        }
    }

    /// <summary>
    /// Must be called before InitEvent, because SetMode, the character setup and the later
    /// callbacks all branch on it.
    /// </summary>
    public void SetEventType(int flg)
    {
        this.yearEventFlg = flg;
    }

    public void InitEvent()
    {
		// SetMode must run before StartMessage, which reads the eventParam chosen by JudgeMode.
		this.SetMode ();
        this.eventBg.sprite = this.eventManager.eventBg.sprite;
        if(this.yearEventFlg == 0)
        {
            this.danceCharaParent.SetActive(true);
            this.danceChara = this.danceCharaParent.transform.Find("chara").gameObject;
            this.battleChara.SetActive(false);
        }
        else
        {
            this.battleChara.SetActive(true);
            this.danceCharaParent.SetActive(false);
            // The int overload excludes its maximum, so semifinal names come from indices 0–4.
            // FinalProcess draws from index 5 onward.
            this.opponentName = Constant.OPPONENT_NAME[UnityEngine.Random.Range(0, 5)];

            for (int cnt = 0; cnt < BATTLE_ENEMY_TYPE_NUM; cnt++)
            {
                this.oppoNo.Add(cnt);
            }

            this.CreateOpponent();
        }
        this.StartMessage();
	}
	
	/// <summary>
	/// Flow: with no prompt showing, the timers grow until nextTimeCount reaches nextTime. The
	/// buttons then enable and nextFlg stops the match clock while delTimeCount runs toward
	/// delTime. BtnResult clears nextFlg and delTimeCount again.
	/// </summary>
	void Update () {
		if (this.startFlg) {
			if (!this.nextFlg) {
                this.eventTimeCount += Time.deltaTime;
                this.nextTimeCount += Time.deltaTime;
			}

            // The match ends only while no prompt is pending, because BtnResult zeroes
            // delTimeCount. Example: at 20 s, 5 misses win and 6 lose.
            if(this.eventTimeCount >= EVNET_TIME && this.delTimeCount == 0)
            {
                if(this.yearEventFlg == 0)
                {
                    this.danceChara.GetComponent<Animator>().SetTrigger("NORMAL");
                }
                this.eventTimeCount = 0f;
                this.nextTimeCount = 0f;
                this.startFlg = false;

                if(this.missCount <= MISS)
                {
                    this.EndBattle(true);
                }
                else
                {
                    this.EndBattle(false);
                }
                // Cleared so the final round starts with no misses.
                this.missCount = 0;
            }

			// After the first prompt, the delay is re-rolled between 0.5 and 2 s. The value from
			// JudgeMode or ModeUp applies only to the first prompt of a round.
			if (this.nextTimeCount >= this.nextTime) {
				this.EnableButtons (true);
				this.nextFlg = true;
				this.nextTime = UnityEngine.Random.Range (0.5f, 2f);
				this.nextTimeCount = 0f;
			}

			if (this.nextFlg) {
				this.delTimeCount += Time.deltaTime;
				if (this.delTimeCount >= this.delTime) {
					// A timeout is handled like a wrong press and counts a miss.
					this.EnableButtons (false);
					this.BtnResult (false);
				}
			}
		}
	}

	/// <summary>
	/// true picks a new random target from all buttons and flashes it through YearEventFlashBtn.
	/// false stops the tween on the last target and greys it, so a target must already have been
	/// chosen.
	/// </summary>
	private void EnableButtons(bool enable)
	{
		for (int cnt = 0; cnt < this.btns.Length; cnt++) {
			this.btns [cnt].GetComponent<Button> ().enabled = enable;
		}

        if (enable)
        {
            this.targetNum = Random.Range(0, this.btns.Length);
            this.target = this.btns[this.targetNum];
            this.targetImg = this.target.GetComponent<Image>();
            this.target.GetComponent<YearEventFlashBtn>().FlashBtn(this.targetImg);
        }
        else
        {
            iTween.Stop(this.target);
            this.targetImg.color = new Color(0.5f, 0.5f, 0.5f);
        }
    }

    /// <summary>
    /// Sends the characters back to their start positions. Victory or Lose then runs by name
    /// through Invoke after 3 s.
    /// </summary>
    private void EndBattle(bool victoryFlg)
    {
        if(this.yearEventFlg == 0)
        {
            StartCoroutine(this.danceCharaPlace.GetComponent<YearEventDanceMoveController>().MoveEnd());
        }
        else
        {
            this.battleChara.GetComponent<EventAction>().MoveStartPosition(this.yearEventFlg);
        }

        if (victoryFlg)
        {
            this.Invoke("Victory", 3f);
        }
        else
        {
            this.Invoke("Lose", 3f);
        }
    }

	/// <summary>
	/// Dance sums dexterity, appeal and morale with their item bonuses; battle sums strength,
	/// intelligence and dexterity with theirs. Age 12–21 maps to row age − 12. Other ages call
	/// nothing, leaving delTime and eventParam as they were.
	/// </summary>
	private void SetMode()
	{
        int sumAbility;

        if(this.yearEventFlg == 0)
        {
            sumAbility = this.gameData.activeGirl.dextality + this.gameData.activeGirl.appeal + this.gameData.activeGirl.moral +
                            this.gameData.activeGirl.itemDex + this.gameData.activeGirl.itemApeal + this.gameData.activeGirl.itemMoral;
        }
        else
        {
            sumAbility = this.gameData.activeGirl.strength + this.gameData.activeGirl.intelligence + this.gameData.activeGirl.dextality +
                            this.gameData.activeGirl.itemStr + this.gameData.activeGirl.itemInt + this.gameData.activeGirl.itemDex;
        }

        switch (this.eventController.girlAge)
        {
            case 12:
                this.JudgeMode(sumAbility, 0);
                break;
            case 13:
                this.JudgeMode(sumAbility, 1);
                break;
            case 14:
                this.JudgeMode(sumAbility, 2);
                break;
            case 15:
                this.JudgeMode(sumAbility, 3);
                break;
            case 16:
                this.JudgeMode(sumAbility, 4);
                break;
            case 17:
                this.JudgeMode(sumAbility, 5);
                break;
            case 18:
                this.JudgeMode(sumAbility, 6);
                break;
            case 19:
                this.JudgeMode(sumAbility, 7);
                break;
            case 20:
                this.JudgeMode(sumAbility, 8);
                break;
            case 21:
                this.JudgeMode(sumAbility, 9);
                break;
        }
    }

    /// <summary>
    /// Takes the first column the total reaches. Example: age 14 uses row {1800, 1200, 600}. A
    /// total of 1300 fails 1800 but reaches 1200, giving HARD with delTime 1.7 s. A total of 500
    /// gives HELL.
    /// </summary>
    private void JudgeMode(int totalAbility, int eleNum)
    {
        if (this.modeAbility[eleNum, 0] <= totalAbility)
        {
            this.delTime = this.delTimeAry[(int) MODE.NORMAL];
            if(this.yearEventFlg == 0)
            {
                // The sheets are indexed by the localize type, and list by the row constants.
                this.eventParam = this.eventData.sheets[this.localize.localType].list[DANCE_EVENT_SEMI_FINAL_LINE_NORMAL];
            }
            else
            {
                this.eventParam = this.eventData.sheets[this.localize.localType].list[BATTLE_EVENT_SEMI_FINAL_LINE_NORMAL];
            }
        }
        else if (this.modeAbility[eleNum, 1] <= totalAbility)
        {
            this.delTime = this.delTimeAry[(int) MODE.HARD];
            if(this.yearEventFlg == 0)
            {
                this.eventParam = this.eventData.sheets[this.localize.localType].list[DANCE_EVENT_SEMI_FINAL_LINE_HARD];
            }
            else
            {
                this.eventParam = this.eventData.sheets[this.localize.localType].list[BATTLE_EVENT_SEMI_FINAL_LINE_HARD];
            }
        }
        else if (this.modeAbility[eleNum, 2] <= totalAbility)
        {
            this.delTime = this.delTimeAry[(int) MODE.VERY_HARD];
            if(this.yearEventFlg == 0)
            {
                this.eventParam = this.eventData.sheets[this.localize.localType].list[DANCE_EVENT_SEMI_FINAL_LINE_VERY_HARD];
            }
            else
            {
                this.eventParam = this.eventData.sheets[this.localize.localType].list[BATTLE_EVENT_SEMI_FINAL_LINE_VERY_HARD];
            }
        }
        else
        {
            this.delTime = this.delTimeAry[(int) MODE.HELL];
            if(this.yearEventFlg == 0)
            {
                this.eventParam = this.eventData.sheets[this.localize.localType].list[DANCE_EVENT_SEMI_FINAL_LINE_HELL];
            }
            else
            {
                this.eventParam = this.eventData.sheets[this.localize.localType].list[BATTLE_EVENT_SEMI_FINAL_LINE_HELL];
            }
        }

        // The first prompt of the semifinal comes 0.5–2 s after start.
        this.nextTime = UnityEngine.Random.Range(0.5f, 2f);
    }

    public void StartProc()
    {
        this.startBtn.SetActive(false);
        StartCoroutine(this.startMiniGame());
    }

    /// <summary>
    /// Waits 1 s before the clock starts; in dance mode the character starts stepping and moving
    /// left.
    /// </summary>
    private IEnumerator startMiniGame()
    {
        yield return new WaitForSeconds(1f);
        this.startFlg = true;
        if(this.yearEventFlg == 0)
        {
            this.danceChara.GetComponent<Animator>().SetTrigger("STEP");
            this.danceCharaPlace.GetComponent<YearEventDanceMoveController>().MoveLeft();
        }
    }

    public void ProcBtn(int btnNum)
    {
        // Disabling first stops the target's flash and greys it before the result is shown.
        this.EnableButtons(false);

        if (this.targetNum == btnNum)
        {
            if(this.yearEventFlg == 0)
            {
                this.danceCharaPlace.GetComponent<YearEventDanceMoveController>().PauseChara();
                
                // The trigger is chosen by the button number, so btns must not have more entries
                // than danceTrigger.
                this.danceChara.GetComponent<Animator>().SetTrigger(this.danceTrigger[btnNum]);
                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.DANCE_SUCCESS, 0.7f);
            }
            else
            {
                this.BattleBtnSuccess(btnNum);
            }
            this.BtnResult(true);
        }
        else
        {
            this.BtnResult(false);
        }
    }

    /// <summary>
    /// The hit effect appears 10 units right of the opponent at height 50. Buttons 0, 3 and 6 are
    /// dodges (back step, guard, crouch): the opponent attacks and no effect spawns. The other
    /// buttons are attacks that damage the opponent. Numbers outside 0–8 do nothing.
    /// </summary>
    private void BattleBtnSuccess(int btnNo)
    {
        Vector3 effectPos = new Vector3(GameObject.Find("opponent").transform.localPosition.x + 10, 50, 0);

        switch (btnNo)
        {
            case 0:
                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_MISS, 0.7f);
                this.battleChara.GetComponent<EventAction>().ChangeStatus(EventAction.CHARA_ACTION.BACK_STEP);
                GameObject.Find("opponent").GetComponent<EventOpponentAction>().ChangeStatus(EventOpponentAction.ENEMY_ACTION.ATTACK);
                break;
            case 1:
                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_ATTACK, 0.7f);
                Instantiate(this.TestattackEffectPref, effectPos, Quaternion.identity);
                this.battleChara.GetComponent<EventAction>().ChangeStatus(EventAction.CHARA_ACTION.ATTACK_DOWN);
                GameObject.Find("opponent").GetComponent<EventOpponentAction>().ChangeStatus(EventOpponentAction.ENEMY_ACTION.DAMAGE);
                break;
            case 2:
                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_ATTACK, 0.7f);
                Instantiate(this.TestattackEffectPref, effectPos, Quaternion.identity);
                this.battleChara.GetComponent<EventAction>().ChangeStatus(EventAction.CHARA_ACTION.ATTACK_UP_THRUST);
                GameObject.Find("opponent").GetComponent<EventOpponentAction>().ChangeStatus(EventOpponentAction.ENEMY_ACTION.DAMAGE);
                break;
            case 3:
                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.EVENT_GUARD, 0.7f);
                this.battleChara.GetComponent<EventAction>().ChangeStatus(EventAction.CHARA_ACTION.GUARD);
                GameObject.Find("opponent").GetComponent<EventOpponentAction>().ChangeStatus(EventOpponentAction.ENEMY_ACTION.ATTACK);
                break;
            case 4:
                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_ATTACK, 0.7f);
                Instantiate(this.TestattackEffectPref, effectPos, Quaternion.identity);
                this.battleChara.GetComponent<EventAction>().ChangeStatus(EventAction.CHARA_ACTION.ATTACK_MIDDLE);
                GameObject.Find("opponent").GetComponent<EventOpponentAction>().ChangeStatus(EventOpponentAction.ENEMY_ACTION.DAMAGE);
                break;
            case 5:
                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_ATTACK, 0.7f);
                Instantiate(this.TestattackEffectPref, effectPos, Quaternion.identity);
                this.battleChara.GetComponent<EventAction>().ChangeStatus(EventAction.CHARA_ACTION.ATTACK_MIDDLE_THRUST);
                GameObject.Find("opponent").GetComponent<EventOpponentAction>().ChangeStatus(EventOpponentAction.ENEMY_ACTION.DAMAGE);
                break;
            case 6:
                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_MISS, 0.7f);
                this.battleChara.GetComponent<EventAction>().ChangeStatus(EventAction.CHARA_ACTION.CROUCH);
                GameObject.Find("opponent").GetComponent<EventOpponentAction>().ChangeStatus(EventOpponentAction.ENEMY_ACTION.ATTACK);
                break;
            case 7:
                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_ATTACK, 0.7f);
                Instantiate(this.TestattackEffectPref, effectPos, Quaternion.identity);
                this.battleChara.GetComponent<EventAction>().ChangeStatus(EventAction.CHARA_ACTION.ATTACK_UP);
                GameObject.Find("opponent").GetComponent<EventOpponentAction>().ChangeStatus(EventOpponentAction.ENEMY_ACTION.DAMAGE);
                break;
            case 8:
                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_ATTACK, 0.7f);
                Instantiate(this.TestattackEffectPref, effectPos, Quaternion.identity);
                this.battleChara.GetComponent<EventAction>().ChangeStatus(EventAction.CHARA_ACTION.ATTACK_DOWN_THRUST);
                GameObject.Find("opponent").GetComponent<EventOpponentAction>().ChangeStatus(EventOpponentAction.ENEMY_ACTION.DAMAGE);
                break;
        }
    }

    /// <summary>
    /// Only one result popup exists at a time, because older ones are found by tag and destroyed.
    /// ShowImg(0) marks success and ShowImg(1) a miss. A miss also plays the miss reaction and
    /// increments missCount.
    /// </summary>
    private void BtnResult(bool successFlg)
    {
        GameObject[] myClones = GameObject.FindGameObjectsWithTag("YearEventBtnResult");
        foreach (GameObject myClone in myClones)
        {
            Destroy(myClone);
        }

        GameObject obj = (GameObject)Instantiate(this.btnResult);
        obj.transform.SetParent(this.btnResultPlace, false);

        if (successFlg)
        {
            obj.GetComponent<YearEventBtnResult>().ShowImg(0);
        }
        else
        {
            if(this.yearEventFlg == 0)
            {
                this.danceCharaPlace.GetComponent<YearEventDanceMoveController>().PauseChara();

                this.danceChara.GetComponent<Animator>().SetTrigger("MISS");
                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.DANCE_MISS, 0.7f);
            }
            else
            {
                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_ATTACK, 0.7f);
                Vector3 effectPos = new Vector3(this.battleChara.transform.localPosition.x, 50, 0);
                Instantiate(this.TestattackEffectPref, effectPos, Quaternion.identity);

                this.battleChara.GetComponent<EventAction>().ChangeStatus(EventAction.CHARA_ACTION.DAMAGE);
                GameObject.Find("opponent").GetComponent<EventOpponentAction>().ChangeStatus(EventOpponentAction.ENEMY_ACTION.ATTACK);
            }

            this.missCount++;
            obj.GetComponent<YearEventBtnResult>().ShowImg(1);
        }

        // Always resets the prompt state, so the match clock and the next prompt countdown resume.
        this.nextFlg = false;
        this.delTimeCount = 0f;
    }

    /// <summary>
    /// Called by the typewriter after the last line. It ends skipping and the long press, hides the
    /// message box and opens the match after 2.5 s.
    /// </summary>
    public void StartMiniGame()
    {
        this.messageBox.GetComponent<YearEventTypewriter>().skipFlg = false;
        this.messageBox.transform.Find("messageBtn").GetComponent<LongPressButton>().EndPress();
        this.messageBox.SetActive(false);
        this.Invoke("StartMatch", 2.5f);
    }

    private void StartMatch()
    {
        if (this.gameData.yearEventFirstFlg)
        {
            Instantiate(yearEventDiscription);
        }

        this.btnSet.SetActive(true);
        this.startBtn.SetActive(true);

        // Blinks the "tap to start" image, fading its alpha from 1 to 0 and back each second.
        Hashtable hash = new Hashtable();
        hash.Add("from", 1.0f); 
        hash.Add("to", 0f);
        hash.Add("time", 1f);
        hash.Add("looptype", iTween.LoopType.pingPong);
        hash.Add("onupdate", "BlinkStartImg");
        hash.Add("easetype", iTween.EaseType.linear);
        iTween.ValueTo(gameObject, hash);

        if (this.yearEventFlg == 0)
        {
            SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.EVENT_HOLE, 0.6f, true);
        }
        else
        {
            SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.EVENT_TORNAMENT_BATTLE, 0.6f, true);
        }
    }

    private void BlinkStartImg(float value)
    {
        this.tapToStart.color = new Color(1f, 1f, 1f, value);
    }

    /// <summary>
    /// The first call sees stepCount 0. Dance step 1 walks the character in and arms the
    /// typewriter's game start, and step 3 arms it again. Battle steps 1, 2 and 5 arm it, and steps
    /// 1 and 5 also move the opponent in. Because the count carries over, the higher steps fall in
    /// the final's lines.
    /// </summary>
    public void NextProcess()
	{
        if(this.yearEventFlg == 0)
        {
            switch (this.stepCount)
            {
                case 1:
                    this.danceCharaParent.GetComponent<EventAction>().MoveStartPosition(this.yearEventFlg);
                    this.danceChara.GetComponent<Animator>().SetTrigger("WALK");
                    this.messageBox.GetComponent<YearEventTypewriter>().InitYearEventFlg();
                    break;
                case 3:
                    this.messageBox.GetComponent<YearEventTypewriter>().InitYearEventFlg();
                    break;
            }
        }
        else
        {
            switch (this.stepCount)
            {
                case 1:
                    this.battleChara.GetComponent<EventAction>().MoveStartPosition(this.yearEventFlg);
                    GameObject.Find("opponent").GetComponent<EventOpponentAction>().MoveStartPosition();
                    this.messageBox.GetComponent<YearEventTypewriter>().InitYearEventFlg();
                    break;
                case 2:
                    this.messageBox.GetComponent<YearEventTypewriter>().InitYearEventFlg();
                    break;
                case 5:
                    GameObject.Find("opponent").GetComponent<EventOpponentAction>().MoveStartPosition();
                    this.messageBox.GetComponent<YearEventTypewriter>().InitYearEventFlg();
                    break;
            }
        } 
        this.stepCount++;
    }

    private void CreateOpponent()
    {
        // Naming it "opponent" lets the GameObject.Find calls elsewhere reach it. Each draw
        // removes the index from the pool, so the final opponent's sprite differs from the
        // semifinal one.
        GameObject wrap = Instantiate(this.opponent);
        wrap.name = "opponent";
        wrap.transform.SetParent(this.opponentPlace, false);
        int num = Random.Range(0, this.oppoNo.Count);
        wrap.GetComponent<EventOpponentAction>().SetSprite((int)this.oppoNo[num]);
        this.oppoNo.RemoveAt(num);
    }

    public void StartMessage()
    {
        // Each newline-separated line of the sheet message becomes one typewriter page.
        string[] msgAry = this.eventParam.message.Split(new char[] { '\n' });
        msgAry = ChangeName(msgAry);

        this.messageBox.GetComponent<YearEventTypewriter>().initMessage(msgAry);
        this.messageBox.GetComponent<YearEventTypewriter>().StartMessage();
    }

    //string[]のテキストを変更する
    private string[] ChangeName(string[] text)
    {
        // Replaces [娘] with the girl's name, then [敵] with opponentName. In dance mode
        // opponentName is null, and String.Replace with a null value removes the placeholder.
        string[] chagneAry = new string[text.Length];
        string[] retAry = new string[text.Length];

        for (int cnt = 0; cnt < text.Length; cnt++)
        {
            chagneAry[cnt] = text[cnt].Replace("[娘]", this.gameData.activeGirl.name);
        }

        for (int cnt = 0; cnt < text.Length; cnt++)
        {
            retAry[cnt] = chagneAry[cnt].Replace("[敵]", this.opponentName);
        }

        return retAry;
    }

	/// <summary>
	/// Shows the clear effect at (0, 80) and plays the victory poses, then hands off to
	/// VictoryResultProcess after 3 s.
	/// </summary>
	private void Victory()
    {
        GameObject effectObj = Instantiate(clearEffect);
        effectObj.transform.localPosition = new Vector2(0, 80);

        if (this.yearEventFlg == 0)
        {
            this.danceCharaParent.GetComponent<EventAction>().DanceVictory();
        }
        else
        {
            this.battleChara.GetComponent<EventAction>().ChangeStatus(EventAction.CHARA_ACTION.VICTORY);
            GameObject.Find("opponent").GetComponent<EventOpponentAction>().ChangeStatus(EventOpponentAction.ENEMY_ACTION.LOSE);
        }

        this.Invoke("VictoryResultProcess", 3f);
    }

    /// <summary>
    /// Mirrors Victory with the game-over effect and loss poses, then calls LoseResultProcess after
    /// 3 s.
    /// </summary>
    private void Lose()
    {
        GameObject effectObj = Instantiate(gameoverEffect);
        effectObj.transform.localPosition = new Vector2(0, 80);

        if (this.yearEventFlg == 0)
        {
            this.danceCharaParent.GetComponent<EventAction>().DanceLose();
        }
        else
        {
            this.battleChara.GetComponent<EventAction>().ChangeStatus(EventAction.CHARA_ACTION.LOSE);
            GameObject.Find("opponent").GetComponent<EventOpponentAction>().ChangeStatus(EventOpponentAction.ENEMY_ACTION.VICTORY);
        }

        this.Invoke("LoseResultProcess", 3f);
    }

    /// <summary>
    /// Reactivates the event window and removes this window. It reports 1 for a lost final and 2
    /// for a lost semifinal. Destroy takes effect at the end of the frame, so the call after it
    /// still runs.
    /// </summary>
    private void LoseResultProcess()
    {
        if (finalFlg)
        {
            this.eventWindow.SetActive(true);
            Destroy(this.gameObject);
            this.eventManager.ChoiseResult(1);
        }
        else
        {
            this.eventWindow.SetActive(true);
            Destroy( this.gameObject );
            this.eventManager.ChoiseResult( 2 );
        }
    }
    /// <summary>
    /// A final win adds to the matching tournament victory count and reports 0. A semifinal win
    /// removes the opponent and starts the final after 2 s.
    /// </summary>
    private void VictoryResultProcess()
    {
        if (finalFlg)
        {
            this.eventWindow.SetActive(true);

            if(this.yearEventFlg == 0)
            {
                this.gameData.danceTournamentVictoryCount++;
            }
            else
            {
                this.gameData.battleTournamentVictoryCount++;
            }

            Destroy( this.gameObject );
            this.eventManager.ChoiseResult(0);
        }
        else
        {
            Destroy(GameObject.Find("opponent"));
            this.Invoke("FinalProcess", 2f);
        }
    }

    /// <summary>
    /// finalFlg makes the next result report a final outcome. In battle mode the final opponent's
    /// name comes from index 5 onward, with a fresh sprite from the pool.
    /// </summary>
    private void FinalProcess()
    {
        this.ModeUp();

        this.btnSet.SetActive(false);
        this.messageBox.SetActive(true);

        this.finalFlg = true;

        if(this.yearEventFlg == 0)
        {
            this.danceCharaParent.GetComponent<EventAction>().StopChara();
            this.eventParam = this.eventData.sheets[this.localize.localType].list[DANCE_EVENT_FINAL_LINE];
        }
        else
        {
            this.battleChara.GetComponent<EventAction>().StopChara();
            this.eventParam = this.eventData.sheets[this.localize.localType].list[BATTLE_EVENT_FINAL_LINE];
            this.opponentName = Constant.OPPONENT_NAME[UnityEngine.Random.Range(5, Constant.OPPONENT_NAME.Length)];
            this.CreateOpponent();
        }
        this.StartMessage();
    }

    /// <summary>
    /// Finds the current mode by matching delTime against delTimeAry; the values compare equal
    /// because they are copied from the same array. Example: NORMAL becomes HARD with nextTime 2.4
    /// s and delTime 1.7 s. HELL stays unchanged.
    /// </summary>
    private void ModeUp()
    {
        if (this.delTime == this.delTimeAry[(int) MODE.NORMAL])
        {
            this.nextTime = this.nextTimeAry[(int)MODE.HARD];
            this.delTime = this.delTimeAry[(int)MODE.HARD];
        }
        else if(this.delTime == this.delTimeAry[(int)MODE.HARD])
        {
            this.nextTime = this.nextTimeAry[(int)MODE.VERY_HARD];
            this.delTime = this.delTimeAry[(int)MODE.VERY_HARD];
        }
        else if(this.delTime == this.delTimeAry[(int)MODE.VERY_HARD])
        {
            this.nextTime = this.nextTimeAry[(int)MODE.HELL];
            this.delTime = this.delTimeAry[(int)MODE.HELL];
        }
    }
}
