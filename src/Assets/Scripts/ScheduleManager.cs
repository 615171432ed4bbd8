/*
 * Builds and runs the weekly schedule picker. The active girl's growth stage and the locale sheet
 * decide which job, lesson or rest buttons appear, and each pick fills one of four week slots. A
 * pick goes through SelectSchedule to LineupCalendar, which stores the entry in selectedSchedule
 * at activeObjNo and moves to the next slot. It then redraws the gold and fatigue previews and
 * rebuilds the buttons against the money left after the planned spending. Once all four slots are
 * filled a submit window opens, with extra info when the plan reaches the danger fatigue level;
 * ScheduleProcManager later reads selectedSchedule.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScheduleManager : MonoBehaviour
{

    private GameObject game;
    private GameData gameData;

    public ScheduleData scheDatas;
    public GameObject scheduleButton;
    /// <summary>
    /// Filtered ScheduleData.Param entries for the current tab; MakeIcon refills it before
    /// MakeButton turns each entry into a button.
    /// </summary>
    private ArrayList buttons;
    SaveData.GirlsData girl;
    public Text txtCost;
    public GameObject selectedSchedulePref;
    /// <summary>
    /// Week slot backgrounds; HighlightWeek shows the one whose index matches the chosen week and
    /// hides the rest.
    /// </summary>
    public GameObject[] selectParentObj;
    /// <summary>
    /// One chosen entry per week slot, indexed by activeObjNo; a slot stays null until picked and
    /// is meaningful only where selectFlgs is true.
    /// </summary>
    public ScheduleData.Param[] selectedSchedule;
    /// <summary>
    /// Index of the week slot the next pick fills, 0 to 3; LineupCalendar advances it and sends it
    /// back to 0 after the fourth slot.
    /// </summary>
    public int activeObjNo;

    /// <summary>
    /// True for each slot that has been filled; all four must be true before the submit window
    /// opens.
    /// </summary>
    private bool[] selectFlgs;

    /// <summary>
    /// Gold the plan spends, summed from negative reward_1 values times five; MakeButton subtracts
    /// it from the player's money when it initialises buttons.
    /// </summary>
    private int total_cost;
    private Constant.SCHEDULE_ICON_TYPE activeTabNo;
    private Constant.GROWTH_STAGE stage;

    public GameObject featureFatigue;
    public Image fatigueBar;
    public Sprite[] fatigueBarsSprite;
    public GameObject scheduleSubmitWindow;
    public GameObject jikkouWindow;
    public GameObject kekkaWindow;
    public GameObject scheduleDetailWindow;

    /// <summary>
    /// Set while LineupCalendar runs, so a second SelectSchedule call during it is ignored.
    /// </summary>
    private bool rendaFlg;
    /// <summary>
    /// Set when the submit window is opened.
    /// </summary>
    public bool submitFlg;

    public Image[] tabs;
    public Sprite[] tabImages_job;
    public Sprite[] tabImages_lesson;
    public Sprite[] tabImages_rest;

    private LocalizeData localize;

    //==============================
    //実行
    //==============================
    private void Awake () {

        // Four slots, one per week.
        selectedSchedule = new ScheduleData.Param[4];
        selectFlgs = new bool[4];

        this.name = Constant.GO_MAIN_SCHEDULE_WINDOW;
        // Passing false keeps the window's local layout when it is placed under the main parent.
        this.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_WINDOW).transform, false);

        game = GameObject.FindGameObjectWithTag("GameData");
        localize = game.GetComponent<LocalizeData>();
        gameData = game.GetComponent<GameData>();

        // Girl and stage are read once here, so MakeIcon filters by this stage for the life of the
        // window.
        girl = gameData.activeGirl;
        stage = girl.GetStage();

        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("Schedule");
        }

    }
    private void Start () {

        buttons = new ArrayList();
        // The job tab is the default on opening.
        this.MakeScheduleButton(Constant.SCHEDULE_ICON_TYPE.JOB);
        ShowFeatureFatigueBar();
        HighlightWeek(0);

    }

    /// <summary>
    /// Tab handler: 0 job, 1 lesson, 2 rest. Any other value clears the buttons and creates none.
    /// </summary>
    public void SelectScheduleType(int type)
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        GameObject[] scheduleButtons = GameObject.FindGameObjectsWithTag("ScheduleButton");
        foreach (GameObject obj in scheduleButtons) {
            Destroy(obj);
        }

        switch (type) {

            case 0:
                this.MakeScheduleButton(Constant.SCHEDULE_ICON_TYPE.JOB); break;
            case 1:
                this.MakeScheduleButton(Constant.SCHEDULE_ICON_TYPE.LESSON); break;
            case 2:
                this.MakeScheduleButton(Constant.SCHEDULE_ICON_TYPE.REST); break;

        }

    }

    //スケジュールボタン生成
    private void MakeScheduleButton(Constant.SCHEDULE_ICON_TYPE scheType) {

        // Every tab is first reset to its index 0 sprite, then the chosen tab gets its index 1
        // sprite, so only one tab looks selected.
        tabs[0].sprite = tabImages_job[0];
        tabs[1].sprite = tabImages_lesson[0];
        tabs[2].sprite = tabImages_rest[0];

        switch (scheType)
        {

            case Constant.SCHEDULE_ICON_TYPE.JOB:
                tabs[0].sprite = tabImages_job[1];
                activeTabNo = Constant.SCHEDULE_ICON_TYPE.JOB;
                this.MakeIcon(Constant.SCHEDULE_ICON_TYPE.JOB);
                break;
            case Constant.SCHEDULE_ICON_TYPE.LESSON:
                tabs[1].sprite = tabImages_lesson[1];
                activeTabNo = Constant.SCHEDULE_ICON_TYPE.LESSON;
                this.MakeIcon(Constant.SCHEDULE_ICON_TYPE.LESSON);
                break;
            case Constant.SCHEDULE_ICON_TYPE.REST:
                tabs[2].sprite = tabImages_rest[1];
                activeTabNo = Constant.SCHEDULE_ICON_TYPE.REST;
                this.MakeIcon(Constant.SCHEDULE_ICON_TYPE.REST);
                break;

        }

    }

    //アイコン生成
    private void MakeIcon(Constant.SCHEDULE_ICON_TYPE type) {

        // The list is rebuilt from scratch on each call, so it never mixes tabs.
        buttons.Clear();

        for(int i = 0; i < scheDatas.sheets[localize.localType].list.Count; i++) {

            bool addFlg = false;
            ScheduleData.Param presetData = scheDatas.sheets[localize.localType].list[i];

            if (presetData.type != (int)type) continue;

            // An entry is kept only if its flag for the girl's current stage is set; a stage
            // outside STAGE0 to STAGE3 keeps nothing.
            switch (stage) {
                case Constant.GROWTH_STAGE.STAGE0:
                    if (presetData.stage_flg_0) addFlg = true;
                    break;
                case Constant.GROWTH_STAGE.STAGE1:
                    if (presetData.stage_flg_1) addFlg = true;
                    break;
                case Constant.GROWTH_STAGE.STAGE2:
                    if (presetData.stage_flg_2) addFlg = true;
                    break;
                case Constant.GROWTH_STAGE.STAGE3:
                    if (presetData.stage_flg_3) addFlg = true;
                    break;

            }
            if (addFlg) {
                buttons.Add(presetData);
            }

        }

        this.MakeButton(type);

    }

    //ボタン生成
    private void MakeButton(Constant.SCHEDULE_ICON_TYPE type) {

        //ボタンを全消し
        GameObject[] Objs = GameObject.FindGameObjectsWithTag("ScheduleButton");
        // Destroy takes effect at the end of the frame, and the search runs before the new buttons
        // are made, so only the old buttons are removed.
        foreach (GameObject obj in Objs) {

            Destroy(obj);

        }

        for(int i = 0; i < buttons.Count; i++) {
            GameObject schedule = Instantiate(scheduleButton) as GameObject;
            ScheduleButton buttonScript = schedule.GetComponent<ScheduleButton>();
            
            ScheduleData.Param presetData = buttons[i] as ScheduleData.Param;
            // The second argument is the money still free after the planned cost; for example,
            // 1000 gold with total_cost 300 passes 700.
            buttonScript.initButton(presetData, gameData.money - total_cost);

        }

    }

    //リセット
    public void ResetSchedule() {

        txtCost.text = "0 G";

        // A fresh array drops every pick, and the placed schedule markers under the
        // selectedSchedule object are destroyed next.
        selectedSchedule = new ScheduleData.Param[4];
        foreach(Transform sche in GameObject.Find("selectedSchedule").transform) {

            Destroy(sche.gameObject);

        }

        for(int i = 0; i < 4; i++) {

            this.selectFlgs[i] = false;

        }

        // Cost is zeroed before MakeIcon so the rebuilt buttons see the full money again.
        total_cost = 0;
        MakeIcon(activeTabNo);

        SelectWeek(0);
        ShowFeatureFatigueBar();

    }

    //スケジュール選択
    public void SelectSchedule(GameObject obj) {

        if (rendaFlg) return;

        rendaFlg = true;
        this.LineupCalendar(obj.name);

    }

    //カレンダーを埋める
    private void LineupCalendar(string objName)
    {
        ScheduleData.Param data = null;

        // Calendar objects are named by one-based slot, so slot 0 finds calendar_01 and slot 3
        // finds calendar_04.
        GameObject objWeek = GameObject.Find("calendar_0" + (activeObjNo + 1));

        foreach (Transform sche in objWeek.transform) {

            Destroy(sche.gameObject);

        }

        for (int i = 0; i < scheDatas.sheets[localize.localType].list.Count; i++)
        {

            data = scheDatas.sheets[localize.localType].list[i];

            // The clicked button's object name is matched against each entry's icon, and the first
            // match fills the current slot.
            if (data.icon == objName)
            {

                selectedSchedule[activeObjNo] = data;
                selectFlgs[activeObjNo] = true;
                break;

            }

        }

        // Any earlier marker for this slot is removed before the new one is made.
        if (GameObject.Find("selectedWeek" + this.activeObjNo)) {

            Destroy(GameObject.Find("selectedWeek" + this.activeObjNo));

        }

        GameObject obj = Instantiate(selectedSchedulePref) as GameObject;
        SelectedSchedule script = obj.GetComponent<SelectedSchedule>();
        script.SetSelectSchedule(data, this.activeObjNo);

        // After the fourth pick activeObjNo becomes 4, and the check below sends the selection
        // back to slot 0.
        this.activeObjNo++;
        SelectWeek(this.activeObjNo);

        if(activeObjNo == 4) {

            SelectWeek(0);

        }

        ShowCost();
        ShowFeatureFatigueBar();
        
        if(selectFlgs[0] && selectFlgs[1] && selectFlgs[2] && selectFlgs[3]) {

            int selectFatigue = 0;
            for(int i = 0; i < 4; i++) {
                // Each slot runs five days, so its fatigue counts five times; for example, fatigue
                // 2, 3, 0 and 1 gives 30.
                selectFatigue += (selectedSchedule[i].status_fatigue * 5);
            }

            // noRestFlg stays true only if no picked entry has positive fatigue, and then the
            // warning branch is skipped whatever the total.
            bool noRestFlg = true;
            for(int i = 0; i < selectedSchedule.Length; i++) {
                if(selectedSchedule[i].status_fatigue > 0) {
                    noRestFlg = false;
                    break;
                }
            }

            //疲労限界値を超える場合
            if (selectFatigue + girl.fatigue >= Constant.DANGER_FATIGUE && !noRestFlg) {

                // The window opens only if one is not already present.
                if (!GameObject.Find(Constant.GO_SCHEDULE_ALART_WINDOW)) {

                    submitFlg = true;
                    GameObject window = Instantiate(scheduleSubmitWindow) as GameObject;
                    ScheduleSubmitAlert scheduleWindow = window.GetComponent<ScheduleSubmitAlert>();
                    scheduleWindow.SettingScheduleSubmitWindow(selectedSchedule);
                    // The extra info is shown only in this danger branch.
                    scheduleWindow.ViewAddInfo();

                }

            }

            //疲労限界値を超えない場合
            else {

                if (!GameObject.Find(Constant.GO_SCHEDULE_ALART_WINDOW)) {

                    submitFlg = true;
                    GameObject window = Instantiate(scheduleSubmitWindow) as GameObject;
                    ScheduleSubmitAlert scheduleWindow = window.GetComponent<ScheduleSubmitAlert>();
                    scheduleWindow.SettingScheduleSubmitWindow(selectedSchedule);

                }

            }

        }

        // Recomputed from scratch: each filled slot whose reward_1 is negative adds its magnitude
        // times five, so a reward_1 of -40 adds 200.
        total_cost = 0;

        for (int i = 0; i < selectFlgs.Length; i++) {

            if (selectFlgs[i] && selectedSchedule[i].reward_1 < 0) {

                total_cost += Mathf.Abs(selectedSchedule[i].reward_1) * 5;

            }

        }
        // Buttons are rebuilt so their initialisation sees the new free money.
        MakeIcon(activeTabNo);

        rendaFlg = false;

    }

    //詳細モーダルを開く
    public void ViewDetail(GameObject obj) {

        // If no entry's icon matches the object name, data stays null when it is passed to
        // InitDetail.
        ScheduleData.Param data = null;

        for(var i = 0; i < scheDatas.sheets[localize.localType].list.Count; i++) {

            ScheduleData.Param targetData = scheDatas.sheets[localize.localType].list[i];

            if(targetData.icon == obj.name) {

                data = targetData;

                break;

            }

        }

        GameObject window = Instantiate(scheduleDetailWindow) as GameObject;
        ScheduleDetail windowCs = window.GetComponent<ScheduleDetail>();
        windowCs.InitDetail(data);

    }

    //詳細モーダルを閉じる
    public void CloseScheduleDetail() {

        if (GameObject.Find(Constant.GO_SCHEDULE_DETAIL_WINDOW)) {

            Destroy(GameObject.Find(Constant.GO_SCHEDULE_DETAIL_WINDOW));

        }

    }

    //週単位選択
    public void SelectWeek(int weekNo) {

        this.activeObjNo = weekNo;
        this.HighlightWeek(this.activeObjNo);

    }

    //週単位のハイライト
    public void HighlightWeek(int targetWeek) {

        // Alpha 1 shows the target's background and alpha 0 hides the others; a target outside the
        // array hides them all.
        for (int i = 0; i < this.selectParentObj.Length; i++) {

            if (i == targetWeek) {

                this.selectParentObj[i].GetComponent<Image>().color = new Color(1, 1, 1, 1);

            } else {

                this.selectParentObj[i].GetComponent<Image>().color = new Color(1, 1, 1, 0);

            }

        }

    }

    //スケジュール実行
    public void ProcScheduleRunning() {

        Instantiate(jikkouWindow);
        // Opens the run window and slides the under panel out.
        GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>().MoveUnderPanel(Constant.PANEL_TO_INOUT.TO_OUT);

    }

    //スケジュール結果
    public void ResultScheduleRunning() {

        // Returns at once while an object named ScheduleResult exists, so a repeated call then
        // creates nothing.
        if (GameObject.Find("ScheduleResult")) return;
        if (!GameObject.Find("ScheduleResult")) {

            Instantiate(kekkaWindow);

        }

        // The tutorial is told only when its set is present.
        if (GameObject.Find("TutorialSet")) {
            GameObject.Find("TutorialSet").GetComponent<TutorialManager>().ScheduleResult();
        }

    }

    //コストの表示
    private void ShowCost() {

        // This local hides the field of the same name, so the gold preview shown here is kept
        // apart from the spending total.
        int total_cost = 0;

        for(int i = 0; i < this.selectFlgs.Length; i++) {

            if (selectFlgs[i]) {

                if (this.selectedSchedule[i].type == 0) {

                    int reward = 0;
                    // Jobs pay by the girl's rank for that job: ranks 0 to 2 pick reward_1 to
                    // reward_3, and any higher rank picks reward_4.
                    int rank = girl.rankJob[selectedSchedule[i].no];

                    switch (rank) {
                        case 0: reward = selectedSchedule[i].reward_1; break;
                        case 1: reward = selectedSchedule[i].reward_2; break;
                        case 2: reward = selectedSchedule[i].reward_3; break;
                        default: reward = selectedSchedule[i].reward_4; break;
                    }

                    // Times five for the five days a slot runs, matching the five results per slot
                    // that ScheduleProcManager makes.
                    reward *= 5;

                    total_cost += reward;

                } else {

                    // Lessons and rest use reward_1 as it is, so a negative value lowers the
                    // total.
                    int lessonCost = this.selectedSchedule[i].reward_1 * 5;

                    total_cost += lessonCost;

                }

            }

        }

        // A positive total gets a plus sign, so 1200 shows as +1,200 Gold with n0 grouping; zero
        // shows 0 Gold, and a negative total carries its own minus sign.
        if(total_cost > 0) {

            this.txtCost.text = "+" + total_cost.ToString("n0") + " Gold";

        } else {

            this.txtCost.text = total_cost.ToString("n0") + " Gold";

        }

    }

    //疲労ゲージの表示
    private void ShowFeatureFatigueBar() {

        // Adds the fatigue of the filled slots, five days each, to the girl's current fatigue.
        int selFatigue = 0;

        for (int i = 0; i < selectFlgs.Length; i++) {

            if (selectFlgs[i]) {

                selFatigue += this.selectedSchedule[i].status_fatigue * 5;

            }

        }

        int totalFatigue = 0;
        totalFatigue = this.girl.fatigue + selFatigue;

        // The total is clamped to the min and max before it reaches the slider.
        if (totalFatigue > Constant.MAX_FATIGUE) { totalFatigue = Constant.MAX_FATIGUE; }
        if (totalFatigue < Constant.MIN_FATIGUE) { totalFatigue = Constant.MIN_FATIGUE;  }

        featureFatigue.GetComponent<Slider>().value = (float)totalFatigue;

        // The second sprite marks a projection at or above the danger level.
        if(totalFatigue >= Constant.DANGER_FATIGUE) {

            fatigueBar.sprite = fatigueBarsSprite[1];

        } else {

            fatigueBar.sprite = fatigueBarsSprite[0];

        }

    }

    //ウィンドウを破棄
    private void DestroyWindow()
    {
        Destroy(this.gameObject);
    }

    //ウィンドウを閉じる
    public void CloseSchedule()
    {
        // Destroys the whole schedule window, this component included.
        this.DestroyWindow();
    }

}
