/*
 * Builds the monthly schedule planner and every prefab it creates during a month. ScheduleSet
 * makes the planner, which holds three tabs, four week frames, the cost and a fatigue forecast
 * bar. It stores the sub-prefabs the planner opens: the pickable schedule icon, the long-press
 * detail, the submit question, the running month and the results with their rank-up overlay.
 * Persistent listeners are added through UnityEditor.Events, so the listeners are saved into the
 * built objects and the builder can only run in the editor. Sprite sets are loaded in numbered
 * order by ScheduleSprites.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEditor.Events;

/// <summary>The month's schedule: the planner (ScheduleSet) and the prefabs it instantiates, from the submit question to the results.</summary>
public static partial class GameMainBuilder
{
	/// <summary>ScheduleSet (ScheduleManager): the tabs, the schedules of the tab, the four week frames, the cost and the fatigue forecast.</summary>
	static GameObject ScheduleSet()
	{
		GameObject prefab = global::Build.Prefab("ScheduleSet", typeof(ScheduleManager));
		ScheduleManager schedule = prefab.GetComponent<ScheduleManager>();
		Transform t = prefab.transform;
		// Schedule records come from Build.Data, typed to ScheduleData.
		schedule.scheDatas = global::Build.Data<ScheduleData>();

		// 仕事・習い事・休息のタブ
		schedule.tabs = new Image[3];
		string[] tabNames = { "tabJob", "tabLesson", "tabRest" };
		// Each tab passes its own index to SelectScheduleType (0 job, 1 lesson, 2 rest, following
		// tabNames), and the tab's Image is stored so its sprite can be swapped.
		for (int i = 0; i < 3; i++) schedule.tabs[i] = global::Build.Button(t, tabNames[i], schedule.SelectScheduleType, i).GetComponent<Image>();
		// Each tab has two sprites, ending _0 and _1.
		schedule.tabImages_job = ScheduleSprites("Schedule/tab_job_", 2);
		schedule.tabImages_lesson = ScheduleSprites("Schedule/tab_lesson_", 2);
		schedule.tabImages_rest = ScheduleSprites("Schedule/tab_rest_", 2);
		global::Build.Ui(t, "buttonList");

		// 週の枠 (選択中の週は不透明)
		schedule.selectParentObj = new GameObject[4];
		// The frames are named calendar_01 to calendar_04 through i + 1, while SelectWeek receives
		// indexes 0 to 3.
		for (int i = 0; i < 4; i++) schedule.selectParentObj[i] = global::Build.Button(t, "calendar_0" + (i + 1), schedule.SelectWeek, i).gameObject;
		global::Build.Ui(t, "selectedSchedule");

		schedule.txtCost = global::Build.Text(t, "txtCost");
		schedule.featureFatigue = global::Build.Ui(t, "featureFatigue", typeof(Slider));
		// The forecast bar runs up to MAX_FATIGUE, not the status maximum used by StatusSlider.
		schedule.featureFatigue.GetComponent<Slider>().maxValue = Constant.MAX_FATIGUE;
		schedule.fatigueBar = global::Build.Image(schedule.featureFatigue.transform, "fatigueBar");
		// fatigueBar sits inside the forecast slider, and its sprite is chosen from these two.
		schedule.fatigueBarsSprite = ScheduleSprites("Schedule/fatigue_bar_", 2);
		global::Build.Button(t, "scheduleReset", schedule.ResetSchedule);
		global::Build.Button(t, "scheduleClose", schedule.CloseSchedule);

		// Every window the planner opens is a separate prefab kept on ScheduleManager, and none of
		// them is a child of the planner.
		schedule.scheduleButton = ScheduleButtonPrefab();
		schedule.selectedSchedulePref = global::Build.Prefab("selectedWeek", typeof(Image), typeof(SelectedSchedule));
		schedule.scheduleDetailWindow = ScheduleDetailPrefab();
		schedule.scheduleSubmitWindow = ScheduleSubmitAlertPrefab();
		schedule.jikkouWindow = ScheduleProcPrefab();
		schedule.kekkaWindow = ScheduleResultPrefab();
		return prefab;
	}

	/// <summary>
	/// Loads count sprites named path followed by 0, 1 and so on. For example ("Schedule/updown_",
	/// 3) loads updown_0, updown_1 and updown_2. Resources.Load returns null for a missing asset,
	/// so the slot for that asset is left null.
	/// </summary>
	static Sprite[] ScheduleSprites(string path, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) sprites[i] = Resources.Load<Sprite>(path + i);
		return sprites;
	}

	/// <summary>A schedule to pick (tag "ScheduleButton"): pointer down/up through an EventTrigger, its job-rank stars.</summary>
	static GameObject ScheduleButtonPrefab()
	{
		GameObject prefab = global::Build.Prefab("scheduleIcon", typeof(Image), typeof(Button), typeof(ScheduleButton), typeof(EventTrigger));
		// The tag lets these icons be found by tag once they have been instantiated.
		prefab.tag = "ScheduleButton";
		ScheduleButton button = prefab.GetComponent<ScheduleButton>();
		button.rankPlace = global::Build.Ui(prefab.transform, "rankPlace").transform;
		// The star prefab is empty; the icon places copies of it under rankPlace.
		button.rankStarPref = global::Build.Prefab("rankStar");

		EventTrigger trigger = prefab.GetComponent<EventTrigger>();
		// The icon uses an EventTrigger for press and release, on top of its Button, so that a
		// press and its release can be handled separately.
		EventTrigger.Entry down = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
		UnityEventTools.AddPersistentListener(down.callback, button.ButtonDown);
		EventTrigger.Entry up = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
		UnityEventTools.AddPersistentListener(up.callback, button.ButtonUp);
		// The entries are added to the prefab's trigger list in the order down, then up.
		trigger.triggers.Add(down);
		trigger.triggers.Add(up);
		return prefab;
	}

	/// <summary>The detail a long press opens (ScheduleDetail): icon, name, job-rank stars, arrows of the abilities, fatigue and money.</summary>
	static GameObject ScheduleDetailPrefab()
	{
		GameObject prefab = global::Build.Prefab("ScheduleDetail", typeof(ScheduleDetail));
		ScheduleDetail detail = prefab.GetComponent<ScheduleDetail>();
		Transform t = prefab.transform;
		detail.icon = global::Build.Image(t, "icon");
		detail.txtName = global::Build.Text(t, "detailName");
		detail.stars = new Image[3];
		for (int i = 0; i < 3; i++)
		{
			detail.stars[i] = global::Build.Image(t, "star" + i);
			// All three stars start disabled.
			detail.stars[i].enabled = false;
		}
		detail.arrowStr = global::Build.Image(t, "arrowStr");
		detail.arrowInt = global::Build.Image(t, "arrowInt");
		detail.arrowDex = global::Build.Image(t, "arrowDex");
		detail.arrowApl = global::Build.Image(t, "arrowApl");
		detail.arrowMrl = global::Build.Image(t, "arrowMrl");
		// Each ability arrow takes one of these three sprites.
		detail.arrowUp = Resources.Load<Sprite>("Schedule/arrow_up");
		detail.arrowDown = Resources.Load<Sprite>("Schedule/arrow_down");
		detail.arrowEqual = Resources.Load<Sprite>("Schedule/arrow_equal");
		detail.txtFatigue = global::Build.Text(t, "detailFatigue");
		detail.txtMoneyLabel = global::Build.Image(t, "detailMoneyLabel");
		// These two label sprites are swapped into the money label image.
		detail.moneyLabelHiyou = Resources.Load<Sprite>("Schedule/label_hiyou");
		detail.moneyLabelHousyu = Resources.Load<Sprite>("Schedule/label_housyu");
		detail.txtMoney = global::Build.Text(t, "detailMoney");
		return prefab;
	}

	/// <summary>The submit question once the four weeks are set (ScheduleSubmitAlert): the ability bars after the month, cost, reward, the fatigue warning.</summary>
	static GameObject ScheduleSubmitAlertPrefab()
	{
		GameObject prefab = global::Build.Prefab("ScheduleSubmitAlert", typeof(ScheduleSubmitAlert));
		ScheduleSubmitAlert alert = prefab.GetComponent<ScheduleSubmitAlert>();
		Transform t = prefab.transform;
		// All six bars come from ScheduleAfterSlider and so from StatusSlider, which means the
		// fatigue bar here also has MAX_STATUS_BAR as its maximum.
		alert.strSliderObj = ScheduleAfterSlider(t, "strSlider");
		alert.intSliderObj = ScheduleAfterSlider(t, "intSlider");
		alert.dexSliderObj = ScheduleAfterSlider(t, "dexSlider");
		alert.aplSliderObj = ScheduleAfterSlider(t, "aplSlider");
		alert.mrlSliderObj = ScheduleAfterSlider(t, "mrlSlider");
		alert.fatSliderObj = ScheduleAfterSlider(t, "fatSlider");
		alert.bar_plus = Resources.Load<Sprite>("Schedule/bar_plus");
		alert.bar_minus = Resources.Load<Sprite>("Schedule/bar_minus");
		alert.bar_fatigue = Resources.Load<Sprite>("Schedule/bar_fatigue");
		alert.weekIcons = new Image[4];
		// One icon for each of the four weeks, named weekIcon0 to weekIcon3.
		for (int i = 0; i < 4; i++) alert.weekIcons[i] = global::Build.Image(t, "weekIcon" + i);
		alert.txtCost = global::Build.Text(t, "submitCost");
		alert.txtReward = global::Build.Text(t, "submitReward");
		alert.txtErrMsg = global::Build.Text(t, "submitErrMsg");
		// This message text is not kept in any field.
		global::Build.Text(t, "txtAltMsg");
		global::Build.Button(t, "submitOK", alert.SelectOK);
		global::Build.Button(t, "submitNO", alert.SelectNO);
		global::Build.Button(t, "submitReset", alert.SelectReset);
		return prefab;
	}

	/// <summary>An ability bar of the submit question: "after" (a Slider up to the status maximum) with its fill and texts.</summary>
	static GameObject ScheduleAfterSlider(Transform parent, string name)
	{
		// The wrapper takes the caller's name and holds a slider called "after", giving paths such
		// as strSlider/after/afterText. Only the wrapper is returned.
		GameObject bar = global::Build.Ui(parent, name);
		Slider after = StatusSlider(bar.transform, "after");
		global::Build.Text(after.transform, "afterText");
		global::Build.Text(after.transform, "changeText");
		return bar;
	}

	/// <summary>The running month (ScheduleProcManager): the town map, the little girl walking on it, the day's icon and log, Skip.</summary>
	static GameObject ScheduleProcPrefab()
	{
		GameObject prefab = global::Build.Prefab("ScheduleProc", typeof(ScheduleProcManager));
		ScheduleProcManager proc = prefab.GetComponent<ScheduleProcManager>();
		Transform t = prefab.transform;
		proc.map = global::Build.Ui(t, "map");
		// "chara" は娘本人 (GameManager.PassTime が名前で探す) なので別の名前
		proc.chara = global::Build.Ui(t, "miniChara", typeof(ScheduleChara));
		ScheduleChara chara = proc.chara.GetComponent<ScheduleChara>();
		chara.charaImg = global::Build.Image(proc.chara.transform, "miniCharaImg");
		chara.msg = global::Build.Image(proc.chara.transform, "miniCharaMsg");
		chara.msgGreat = Resources.Load<Sprite>("Schedule/msg_great");
		chara.msgFailed = Resources.Load<Sprite>("Schedule/msg_failed");
		chara.msgSleep = Resources.Load<Sprite>("Schedule/msg_sleep");
		// doingIcon is stored as a GameObject, while scheduleText is stored as a Text.
		proc.doingIcon = global::Build.Image(t, "doingIcon").gameObject;
		proc.scheduleText = global::Build.Text(t, "scheduleText");
		global::Build.Button(t, "Skip", proc.SkipProc);
		return prefab;
	}

	/// <summary>The month's results (ScheduleResultManager): each week, the totals before and after, the tap to close, and the job rank-up (RankUpSet).</summary>
	static GameObject ScheduleResultPrefab()
	{
		// The root also carries an Image and a Button, so the whole results window acts as one tap
		// target for TapResultWindow.
		GameObject prefab = global::Build.Prefab("ScheduleResult", typeof(ScheduleResultManager), typeof(Image), typeof(Button));
		ScheduleResultManager result = prefab.GetComponent<ScheduleResultManager>();
		UnityEventTools.AddPersistentListener(prefab.GetComponent<Button>().onClick, result.TapResultWindow);
		Transform t = prefab.transform;

		// Each week row gets eight texts named after these columns, and no field keeps them.
		string[] columns = { "name", "str", "int", "dex", "apl", "mrl", "money", "fatigue" };
		result.WeekObj = new GameObject[4];
		for (int w = 0; w < 4; w++)
		{
			// Rows are named week1 to week4, while WeekObj uses indexes 0 to 3.
			result.WeekObj[w] = global::Build.Ui(t, "week" + (w + 1));
			foreach (string column in columns) global::Build.Text(result.WeekObj[w].transform, column);
			global::Build.Ui(result.WeekObj[w].transform, "iconPlace");
		}
		result.resultIcon = global::Build.Prefab("resultIcon", typeof(Image));
		result.resultIconSprites = ScheduleSprites("Schedule/result_icon_", 2);

		// 合計: 筋力・知力・敏捷・魅力・モラル・疲労・お金
		result.totalObj = global::Build.Ui(t, "total");
		// The order of totals defines the index shared by the four parallel arrays. For example,
		// index 5 is the Fatigue row with its before, after, icon and up/down texts.
		string[] totals = { "Str", "Int", "Dex", "Apl", "Mrl", "Fatigue", "Money" };
		result.totalBeforText = new Text[7];
		result.totalAfterText = new Text[7];
		result.totalUpDownText = new Text[7];
		result.totalUpDownIcon = new Image[7];
		for (int i = 0; i < 7; i++)
		{
			Transform row = global::Build.Ui(result.totalObj.transform, "total" + totals[i]).transform;
			result.totalBeforText[i] = global::Build.Text(row, "before");
			result.totalAfterText[i] = global::Build.Text(row, "after");
			result.totalUpDownIcon[i] = global::Build.Image(row, "upDownIcon");
			result.totalUpDownText[i] = global::Build.Text(row, "upDown");
		}
		// Three up/down sprites, updown_0 to updown_2.
		result.totalUpDownIconSprite = ScheduleSprites("Schedule/updown_", 3);
		result.tapMsg = global::Build.Prefab("tapMsg");

		// The rank-up overlay is built as a child of the results window, not as a separate prefab.
		result.rankUpSet = ScheduleRankUpSet(t);
		return prefab;
	}

	/// <summary>The job rank-up (RankUpSet), hidden until the results are tapped: the job's icon, its stars, the new star's animation and the text; a tap closes it.</summary>
	static GameObject ScheduleRankUpSet(Transform parent)
	{
		// The overlay's own Image and Button make a tap anywhere on it call OnClickClose.
		GameObject set = global::Build.Ui(parent, "rankUpSet", typeof(RankUpSet), typeof(Image), typeof(Button));
		RankUpSet rankUp = set.GetComponent<RankUpSet>();
		UnityEventTools.AddPersistentListener(set.GetComponent<Button>().onClick, rankUp.OnClickClose);
		Transform t = set.transform;
		rankUp.lightEffect = global::Build.Ui(t, "lightEffect");
		rankUp.iconImage = global::Build.Image(t, "rankUpIcon");
		rankUp.starPlace = global::Build.Ui(t, "starPlace").transform;
		rankUp.starPref = global::Build.Prefab("rankUpStar");
		rankUp.starRankUpAnimePref = global::Build.Prefab("rankUpStarAnime", typeof(Animator));
		rankUp.flashImage = global::Build.Image(t, "flash");
		rankUp.textMaskObj = global::Build.Ui(t, "textMask");
		rankUp.rankupText = global::Build.Text(rankUp.textMaskObj.transform, "rankupText");
		// The overlay starts inactive.
		set.SetActive(false);
		return set;
	}
}
