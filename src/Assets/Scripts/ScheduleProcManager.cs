/*
 * Plays out the four-slot plan chosen in ScheduleManager as twenty days, five per slot, and then
 * hands over to the result window. Start takes the selectedSchedule array, destroys the schedule
 * window and builds every day's outcome up front with MakeProcResult. MakeProcResult rolls
 * success, scales stats and gold, and adds fatigue across the days in order. The AnimationSchedule
 * coroutine then moves the map toward each slot's place while the character walks, shows the
 * activity icon, appends one log line per day and plays the matching animation. When the coroutine
 * ends, or SkipProc is called, ScheduleManager.ResultScheduleRunning opens the results.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class ScheduleProcManager : MonoBehaviour
{
    SaveData.GirlsData girl;
    public GameObject map;
    public GameObject chara;
    public GameObject doingIcon;

    private ScheduleManager schedule;
    /// <summary>
    /// The same array object that ScheduleManager filled; every slot must hold an entry, because
    /// MakeProcResult reads each entry's fields.
    /// </summary>
    private ScheduleData.Param[] scheduleDatas;

    //結果格納用
    public ProcResult[] procResults;

    public Text scheduleText;

    /// <summary>
    /// Raw fatigue of every day built so far. Each day's danger check uses this running total, so
    /// later days of a tiring plan are more likely to fail.
    /// </summary>
    private int sumFatigue;

    /// <summary>
    /// Set in Start once the results exist; SkipProc does nothing before that.
    /// </summary>
    private bool skipReadyFlg;

    private UIManager ui;

    //==============================
    //実行
    //==============================

    private void Awake()
    {
        this.name = "ScheduleProc";
        ui = GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>();
        this.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_WINDOW).transform, false);

        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("ScheduleProc");
        }
    }

	private void Start () {

        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.SCHEDULEPROC, 0.6f, true);

        doingIcon.SetActive(false);

        // The schedule window is read before it is destroyed below; Destroy takes effect at the
        // end of the frame, and the array reference is kept here.
        schedule = GameObject.Find("ScheduleWindow").GetComponent<ScheduleManager>();
        scheduleDatas = schedule.selectedSchedule;

        girl = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>().activeGirl;

        Destroy(GameObject.Find("ScheduleWindow"));

        // 4 slots × 5 days = 20.
        procResults = new ProcResult[20];

        for(int i = 0; i < this.scheduleDatas.Length; i++) {

            for(int j = 0; j < 5; j++) {

                // Results are built in day order, which matters because each call adds to
                // sumFatigue.
                this.procResults[i * 5 + j] = this.MakeProcResult(scheduleDatas[i]);

            }

        }

        this.skipReadyFlg = true;
        // Started by name, with the results array passed as the coroutine's argument.
        StartCoroutine("AnimationSchedule", this.procResults);

    }

    //結果を作る
    private ProcResult MakeProcResult(ScheduleData.Param param)
    {
        ProcResult result   = new ProcResult();

        result.name         = param.name;
        result.type         = param.type;
        result.no           = param.no;
        result.status_str   = param.status_str;
        result.status_int   = param.status_int;
        result.status_dex   = param.status_dex;
        result.status_apeal = param.status_apeal;
        result.status_moral = param.status_moral;
        result.status_fatigue = param.status_fatigue;
        result.place        = param.actionPlace;
        result.actionText   = param.actionText;
        result.icon         = param.icon;
        result.height       = param.height;
        result.weight       = param.weight;
        result.bust         = param.bust;
        result.waist        = param.waist;
        result.hip          = param.hip;
        
        // Integer Random.Range excludes its upper bound, so rand runs from 0 to 100.
        int rand = UnityEngine.Random.Range(0, 101);
        // lessonSpecial is always 0 here, so it shifts no threshold.
        int lessonSpecial = 0;

        // Fatigue is added before the check, so a day counts its own fatigue. For example, girl
        // fatigue 70 with days of 3 reaches 85 on the fifth day.
        sumFatigue += result.status_fatigue;
        int dangerDebuff = 0;
        // At or above the danger level, the success band shrinks by 50 points.
        if(girl.fatigue + sumFatigue >= Constant.DANGER_FATIGUE) {
            dangerDebuff = 50;
        }

        //一般なら判定あり
        if (param.type != 2) {

            // A rand at or below DICE_PERFECT is a great result, a rand up to DICE_PERFECT plus
            // SCHEDULE_SUCCESS_RATE minus the debuff is a success, and anything above is a
            // failure. Under the debuff, rolls in the top 50 points of the success band become
            // failures.
            if (rand <= Constant.DICE_PERFECT + lessonSpecial) {

                result.result = 0;

            } else if (rand <= Constant.DICE_PERFECT + lessonSpecial + Constant.SCHEDULE_SUCCESS_RATE - dangerDebuff) {

                result.result = 1;

            } else {

                result.result = 2;

            }

            //休憩なら成功
        } else {

            // Rest never rolls and always succeeds.
            result.result = 1;

        }

        //報酬設定
        switch (param.type) {

            //job
            case 0:
                int money = 0;

                // Ranks 0 to 3 choose reward_1 to reward_4; any other rank leaves reward at 0.
                int rank = girl.rankJob[param.no];
                int reward = 0;

                switch (rank) {
                    case 0: reward = param.reward_1; break;
                    case 1: reward = param.reward_2; break;
                    case 2: reward = param.reward_3; break;
                    case 3: reward = param.reward_4; break;
                }

                // Float Random.Range includes both ends and the value is rounded up, so a reward
                // of 100 varies by -10 to +10; for example, 3.2 becomes 4.
                int randVal = Mathf.CeilToInt(UnityEngine.Random.Range(reward * -0.1f, reward * 0.1f));

                money = reward + randVal;


                switch (result.result) {

                    //大当たり
                    case 0:
                        // A great result multiplies the gold and rounds down, and multiplies only
                        // positive stats and rounds those up; negative stats and fatigue stay as
                        // given.
                        result.reward = Mathf.FloorToInt(money * Constant.GREAT_JOB_MONEY);
                        
                        if(result.status_str > 0) {
                            result.status_str = Mathf.CeilToInt(result.status_str * Constant.GREAT_JOB_STATUS);
                        }
                        if(result.status_int > 0) {
                            result.status_int = Mathf.CeilToInt(result.status_int * Constant.GREAT_JOB_STATUS);
                        }
                        if (result.status_dex > 0) {
                            result.status_dex = Mathf.CeilToInt(result.status_dex * Constant.GREAT_JOB_STATUS);
                        }
                        if (result.status_apeal > 0) {
                            result.status_apeal = Mathf.CeilToInt(result.status_apeal * Constant.GREAT_JOB_STATUS);
                        }
                        if (result.status_moral > 0) {
                            result.status_moral = Mathf.CeilToInt(result.status_moral * Constant.GREAT_JOB_STATUS);
                        }

                        break;

                    //成功
                    case 1:
                        // A plain success pays the varied money unchanged.
                        result.reward = Mathf.FloorToInt(money);

                        break;

                    //失敗
                    case 2:
                        // A failure scales the gold and the positive stats and rounds both down.
                        result.reward = Mathf.FloorToInt(money * Constant.FAILED_JOB_MONEY);

                        if (result.status_str > 0) {
                            result.status_str = Mathf.FloorToInt(result.status_str * Constant.FAILED_JOB_STATUS);
                        }
                        if (result.status_int > 0) {
                            result.status_int = Mathf.FloorToInt(result.status_int * Constant.FAILED_JOB_STATUS);
                        }
                        if (result.status_dex > 0) {
                            result.status_dex = Mathf.FloorToInt(result.status_dex * Constant.FAILED_JOB_STATUS);
                        }
                        if (result.status_apeal > 0) {
                            result.status_apeal = Mathf.FloorToInt(result.status_apeal * Constant.FAILED_JOB_STATUS);
                        }
                        if (result.status_moral > 0) {
                            result.status_moral = Mathf.FloorToInt(result.status_moral * Constant.FAILED_JOB_STATUS);
                        }

                        break;

                }

                break;

            //学習
            case 1:

                // Lesson gold is reward_1 whatever the result; only the stats are scaled.
                result.reward = param.reward_1;

                switch (result.result) {

                    //大当たり
                    case 0:

                        if (result.status_str > 0) {
                            result.status_str = Mathf.CeilToInt(result.status_str * Constant.GREAT_LESSON_STATUS);
                        }
                        if (result.status_int > 0) {
                            result.status_int = Mathf.CeilToInt(result.status_int * Constant.GREAT_LESSON_STATUS);
                        }
                        if (result.status_dex > 0) {
                            result.status_dex = Mathf.CeilToInt(result.status_dex * Constant.GREAT_LESSON_STATUS);
                        }
                        if (result.status_apeal > 0) {
                            result.status_apeal = Mathf.CeilToInt(result.status_apeal * Constant.GREAT_LESSON_STATUS);
                        }
                        if (result.status_moral > 0) {
                            result.status_moral = Mathf.CeilToInt(result.status_moral * Constant.GREAT_LESSON_STATUS);
                        }

                        break;

                    //成功：習得値
                    case 1:

                        // A success keeps the base stat values.
                        break;

                    //失敗
                    case 2:

                        if (result.status_str > 0) {
                            result.status_str = Mathf.FloorToInt(result.status_str * Constant.FAILED_LESSON_STATUS);
                        }
                        if (result.status_int > 0) {
                            result.status_int = Mathf.FloorToInt(result.status_int * Constant.FAILED_LESSON_STATUS);
                        }
                        if (result.status_dex > 0) {
                            result.status_dex = Mathf.FloorToInt(result.status_dex * Constant.FAILED_LESSON_STATUS);
                        }
                        if (result.status_apeal > 0) {
                            result.status_apeal = Mathf.FloorToInt(result.status_apeal * Constant.FAILED_LESSON_STATUS);
                        }
                        if (result.status_moral > 0) {
                            result.status_moral = Mathf.FloorToInt(result.status_moral * Constant.FAILED_LESSON_STATUS);
                        }

                        break;

                }

                break;

            //休憩
            case 2:

                // Rest pays reward_1 with no scaling.
                result.reward = param.reward_1;

                break;

        }

        return result;

    }

    /// <summary>
    /// Runs the days in order: 1 second before the first day, then for each day an optional
    /// 2.8-second walk on a slot's first day, followed by 0.6 seconds of action and a 0.5-second
    /// pause.
    /// </summary>
    private IEnumerator AnimationSchedule(ProcResult[] datas) {

        Vector2 nextPlace = new Vector2(0, 0);
        // Place of the previous slot. Because it starts at 0, a first slot at place 0 needs no
        // walk.
        int scheduleBuff = 0;

        yield return new WaitForSeconds(1.0f);

        for (int i = 0; i < datas.Length; i++) {

            bool walkFlg = true;

            doingIcon.SetActive(false);
            // Each day begins by hiding the icon and sending CharaMsg_Fade to the character.
            chara.SendMessage("CharaMsg_Fade");

            ProcResult data = datas[i];

            //移動先指定
            if(i % 5 == 0) {

                // A slot at the same place as the one before skips the walk.
                if(scheduleBuff == data.place) {

                    walkFlg = false;

                }
                scheduleBuff = data.place;

                // Place codes 0 to 17 pick a map position; any other code keeps the previous
                // target.
                switch (data.place) {

                    //自宅
                    case 0: nextPlace = Constant.PLACE_HOUSE; break;

                    //鍛冶屋
                    case 1: nextPlace = Constant.PLACE_BLACKSMITH; break;

                    //錬金術師工房
                    case 2: nextPlace = Constant.PLACE_ALCHEMY; break;

                    //狩りばの森
                    case 3: nextPlace = Constant.PLACE_HUNTING; break;

                    //ギルド本部
                    case 4: nextPlace = Constant.PLACE_HALL; break;

                    //タマーの泉
                    case 5: nextPlace = Constant.PLACE_TAMAR; break;

                    //アイテムショップ
                    case 6: nextPlace = Constant.PLACE_ITEMSHOP; break;

                    //牧場
                    case 7: nextPlace = Constant.PLACE_FARM; break;

                    //ラボ
                    case 8: nextPlace = Constant.PLACE_LABO; break;

                    //ギロチン城
                    case 9: nextPlace = Constant.PLACE_CASTLE; break;

                    //自警隊
                    case 10: nextPlace = Constant.PLACE_VIGILANTE; break;

                    //図書館
                    case 11: nextPlace = Constant.PLACE_LIBRARY; break;

                    //サーカス・モック
                    case 12: nextPlace = Constant.PLACE_CIRCUS; break;

                    //盗賊組合
                    case 13: nextPlace = Constant.PLACE_PUB; break;

                    //修道院
                    case 14: nextPlace = Constant.PLACE_MONASTERY; break;

                    //剣豪ヘルズフェルト邸
                    case 15: nextPlace = Constant.PLACE_SWORD; break;

                    //市場
                    case 16: nextPlace = Constant.PLACE_TOWN; break;

                    //旅に出る
                    case 17: nextPlace = Constant.PLACE_TRAVEL; break;

                }

                if (walkFlg) {

                    //移動
                    chara.SendMessage("ChangeStatus", ScheduleChara.CHARA_ACTION.WALK);

                    // The character is mirrored by comparing the map's current x with the target
                    // x.
                    if (map.transform.localPosition.x > nextPlace.x)
                    {
                        chara.transform.localScale = new Vector2(-1, 1);
                    }
                    else
                    {
                        chara.transform.localScale = new Vector2(1, 1);
                    }

                    Hashtable hash = new Hashtable();
                    hash.Add("x", nextPlace.x);
                    hash.Add("y", nextPlace.y);
                    hash.Add("time", 2.8f);
                    hash.Add("islocal", true);
                    hash.Add("easetype", iTween.EaseType.linear);

                    // The map, not the character, is tweened in local space. The wait that follows
                    // equals the tween time, so the stop animation starts on arrival.
                    iTween.MoveTo(map,hash);

                    yield return new WaitForSeconds(2.8f);
                    
                    chara.SendMessage("ChangeStatus", ScheduleChara.CHARA_ACTION.STOP);

                }

            }

            //アイコン表示
            doingIcon.SetActive(true);

            string folder = string.Empty;

            switch (data.type) {

                case 0: folder = Constant.ICON_SCHEDULE_JOB_DIR; break;
                case 1: folder = Constant.ICON_SCHEDULE_LESSON_DIR; break;
                case 2: folder = Constant.ICON_SCHEDULE_REST_DIR; break;

            }

            // The icon path is the type's folder followed by the entry's icon name.
            Sprite btnSprite = Resources.Load<Sprite>(folder + data.icon);
            doingIcon.GetComponent<Image>().sprite = btnSprite;

            // Lines are appended, so the log grows across all twenty days.
            this.scheduleText.text = this.scheduleText.text + AddTextOfDayResult(data, i);

            switch (data.type) {

                //仕事
                case 0:
                    ActionCharaAnimation(data.result);
                    yield return new WaitForSeconds(0.6f);
                    break;

                //学習
                case 1:
                    ActionCharaAnimation(data.result);
                    yield return new WaitForSeconds(0.6f);
                    break;

                //休憩
                case 2:
                    ActionCharaAnimationSleep();
                    yield return new WaitForSeconds(0.6f);
                    break;

            }

            yield return new WaitForSeconds(0.5f);

        }

        // After the last day the results are requested; if a skip already opened them,
        // ResultScheduleRunning returns early while a ScheduleResult object exists.
        schedule.ResultScheduleRunning();

    }

    //影響結果を記
    private string AddTextOfDayResult(ProcResult resultData, int day) {
        // Builds one log line per day, starting with a line break; the first day of each slot also
        // gets a centred header holding the slot's action text.
        string retText = "\r\n";
        string actionStr = string.Empty;
        string resultStr = string.Empty;
        string rewardStr = string.Empty;
        int strBase = 25;

        if (day % 5 == 0) {
            // The header is padded toward 25 characters: half the gap as full-width spaces less
            // one, plus the odd remainder as one half-width space. A 6-character text leaves a gap
            // of 19, giving 8 full-width spaces and 1 half-width space; 25 or more characters get
            // no padding.
            int retHalf = Mathf.FloorToInt(strBase - resultData.actionText.Length) / 2;
            int retRest = Mathf.FloorToInt(strBase - resultData.actionText.Length) % 2;

            for (int i = 0; i < retHalf - 1; i++) {
                retText += "　";
            }
            for (int i = 0; i < retRest; i++) {
                retText += " ";
            }

            retText += "【" + resultData.actionText + "】\r\n";

        }

        // Each result plays its own sound. Great and failed results add a message that depends on
        // whether the day is a job, while a success adds none.
        switch (resultData.result) {

            //大当たり
            case 0:
                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SCHEDULE_UP, 0.7f);

                if (resultData.type == 0) {
                    resultStr = "うまくできた！！";
                } else
                {
                    resultStr = "絶好調！！";
                }

                break;

            //成功
            case 1:
                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.PIKO, 0.7f);

                break;

            //失敗
            case 2:
                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SCHEDULE_DOWN, 0.7f);

                if (resultData.type == 0) {
                    resultStr = "ミスして怒られちゃった…";
                }
                else
                {
                    resultStr = "今日は上手くいかないなぁ…";
                }

                break;

        }

        // Day number within the slot, from 1 to 5.
        actionStr = " " + (day % 5 + 1) + "日目 ";

        if (resultData.type == 0) {

            rewardStr = "Gold + " + resultData.reward;

        } else if (resultData.type == 1) {

            // Lessons show only the first positive stat in the order str, int, dex, apeal, moral;
            // if none is positive, the reward text stays empty.
            if (resultData.status_str > 0) {

                rewardStr = " 筋力 + " + resultData.status_str;

            } else if (resultData.status_int > 0) {

                rewardStr = " 知力 + " + resultData.status_int;

            } else if (resultData.status_dex > 0) {

                rewardStr = " 敏捷 + " + resultData.status_dex;

            } else if (resultData.status_apeal > 0) {

                rewardStr = " 魅力 + " + resultData.status_apeal;

            } else if (resultData.status_moral > 0) {

                rewardStr = " モラル + " + resultData.status_moral;

            }

        } else {

            // Rest days show a fixed refresh text instead of numbers.
            rewardStr = " リフレッシュ！ ";

        }

        retText += actionStr + resultStr + rewardStr;

        return retText;

    }

    //休憩の描画
    private void ActionCharaAnimationSleep() {

        // Rest days use the sleep action, with the same facing reset as the other actions.
        chara.SendMessage("ChangeStatus", ScheduleChara.CHARA_ACTION.SLEEP);
        chara.transform.localScale = new Vector2(1, 1);

    }

    //結果に応じてアクション
    private void ActionCharaAnimation(int successCode) {

        // Maps result codes 0, 1 and 2 to the great, success and failed actions. Each case resets
        // facing to unmirrored, which a leftward walk may have flipped; other codes change
        // nothing.
        switch (successCode) {

            case 0:
                chara.SendMessage("ChangeStatus", ScheduleChara.CHARA_ACTION.GREAT);
                chara.transform.localScale = new Vector2(1, 1);
                break;

            case 1:
                chara.SendMessage("ChangeStatus", ScheduleChara.CHARA_ACTION.SUCCESS);
                chara.transform.localScale = new Vector2(1, 1);
                break;

            case 2:
                chara.SendMessage("ChangeStatus", ScheduleChara.CHARA_ACTION.FAILED);
                chara.transform.localScale = new Vector2(1, 1);
                break;

        }

    }

    //ウィンドウスキップ
    public void SkipProc() {

        // Skip is honoured only after Start has built the results. The coroutine is not stopped
        // here and still calls ResultScheduleRunning when it finishes.
        if (skipReadyFlg) {

            schedule.ResultScheduleRunning();

        }

    }

    /// <summary>
    /// Outcome of one day: the entry's data is copied when the day is built, and stats and reward
    /// are then adjusted by the roll. result is 0 for great, 1 for success and 2 for failure.
    /// </summary>
    public class ProcResult
    {
        public string name;
        public int type;
        public int no;
        public int status_str;
        public int status_int;
        public int status_dex;
        public int status_vit;
        public int status_apeal;
        public int status_moral;
        public int status_fatigue;
        /// <summary>
        /// Gold after the roll for jobs; reward_1 for lessons and rest.
        /// </summary>
        public int reward;
        public int result;
        /// <summary>
        /// Place code used by AnimationSchedule to choose the map position.
        /// </summary>
        public int place;
        public string actionText;
        public string icon;
        public float height;
        public float weight;
        public float bust;
        public float waist;
        public float hip;

    }

};
