/*
 * Exercises the monthly schedule window. Each test seeds the save data through StartMain, then
 * drives taps with Play. One test plans weeks and checks costs, the fatigue forecast and the
 * submit alert. One runs a month and checks money, stats, the job count, a rank up, one ad and the
 * month advancing. One walks the tutorial month.
 */
using System.Linq;
using NendUnityPlugin.AD;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScheduleTests : GameTest
{
	/// <summary>
	/// Each pipe-separated segment is one player command, e.g. "tap ScheduleButton|wait 1.5" taps
	/// and then waits.
	/// </summary>
	static void Play(string lines)
	{
		foreach (string line in lines.Split('|')) Player.Command(line);
	}

	static string[] Children(string name)
	{
		// Lists only the direct children in hierarchy order, so the asserted arrays also pin the
		// button order.
		return GameObject.Find(name).transform.Cast<Transform>().Select(t => t.name).ToArray();
	}

	static bool Enabled(string button)
	{
		return GameObject.Find(button).GetComponent<Button>().enabled;
	}

	/// <summary>
	/// The slider shows the fatigue expected once the planned weeks run, e.g. 740 plus 35 after one
	/// kenjutsu week.
	/// </summary>
	static float Forecast { get { return GameObject.Find("featureFatigue").GetComponent<Slider>().value; } }

	[Fact]
	public void PlanningFillsTheWeeksAndAsksBeforeTheMonthRuns()
	{
		StartMain(data =>
		{
			data.saveData.firstFlg = false;
			data.saveData.tutoFlg_adv = false;
			// 60 gold pays for one 50-gold lesson but not a second, which the enabled checks below
			// rely on.
			data.money = 60;
			// Four blacksmith weeks at 40 each take 740 to exactly 900, the value the submit alert
			// reports.
			data.activeGirl.fatigue = 740;
			data.activeGirl.rankJob[0] = 2;
		});
		Play("tap ScheduleButton|wait 1.5");
		Assert.NotNull(GameObject.Find("ui_window_place/ScheduleWindow"));
		Assert.Equal(new[] { "schedule_icon_kajiya", "schedule_icon_douguya", "schedule_icon_noujou", "schedule_icon_maid", "schedule_icon_toshokan" }, Children("buttonList"));
		Play("tap tabLesson");
		Assert.Equal(new[] { "schedule_icon_kenjutsu", "schedule_icon_majutsu", "schedule_icon_reihou" }, Children("buttonList"));

		// 長押しは詳細だけ: 剣術 (no 0) に鍛冶屋のランクの星は出ない
		PointerInput.Down(GameObject.Find("schedule_icon_kenjutsu"));
		Player.Wait(1);
		Assert.Equal("剣術", TextOf("ScheduleDetailWindow/detailName"));
		Assert.Equal("50 Gold", TextOf("ScheduleDetailWindow/detailMoney"));
		Assert.False(GameObject.Find("ScheduleDetailWindow/star0").GetComponent<Image>().enabled);
		// Releasing closes the detail, and no week was filled, so a long press does not select.
		PointerInput.Up();
		Player.Wait(0.1f);
		Assert.Null(GameObject.Find("ScheduleDetailWindow"));
		Assert.Null(GameObject.Find("selectedWeek0"));

		// 有料の習い事で所持金が足りなくなると選べず、リセットや入れ替えで戻る
		Play("tap schedule_icon_kenjutsu");
		Assert.NotNull(GameObject.Find("selectedSchedule/selectedWeek0"));
		Assert.Equal("-50 Gold", TextOf("txtCost"));
		Assert.Equal(740 + 35, Forecast);
		// After paying 50, 10 gold is left, so kenjutsu is disabled while reihou stays enabled.
		Assert.False(Enabled("schedule_icon_kenjutsu"));
		Assert.True(Enabled("schedule_icon_reihou"));
		Play("tap scheduleReset");
		Assert.Null(GameObject.Find("selectedWeek0"));
		// After a reset the total reads "0 G", while a swapped plan totalling nothing reads "0
		// Gold".
		Assert.Equal("0 G", TextOf("txtCost"));
		Assert.Equal(740, Forecast);
		Assert.True(Enabled("schedule_icon_kenjutsu"));
		// calendar_01 reselects the first week, so reihou replaces kenjutsu there and the cost
		// drops back to zero.
		Play("tap schedule_icon_kenjutsu|tap calendar_01|tap schedule_icon_reihou");
		Assert.Equal("0 Gold", TextOf("txtCost"));
		Assert.True(Enabled("schedule_icon_kenjutsu"));

		// 週の枠で週を選ぶ。4 週そろうと確認、疲労が 900 に届くので警告
		Play("tap scheduleReset|tap calendar_03|tap tabJob|tap schedule_icon_kajiya");
		Assert.NotNull(GameObject.Find("selectedSchedule/selectedWeek2"));
		Assert.Equal("+100 Gold", TextOf("txtCost"));
		// Three more taps fill the remaining weeks, and with four weeks filled the submit alert
		// opens.
		Play("tap schedule_icon_kajiya|tap schedule_icon_kajiya|tap schedule_icon_kajiya");
		Assert.NotNull(GameObject.Find("ui_popup_place/ScheduleSubmitAlert"));
		Assert.Equal(Constant.MSG_OVER_FATIGUE, TextOf("txtAltMsg"));
		Assert.Equal("+60", TextOf("strSlider/after/changeText"));
		Assert.Equal("900", TextOf("fatSlider/after/afterText"));
		// Four blacksmith weeks at +100 each give 400.
		Assert.Equal("400 G", TextOf("submitReward"));
		Play("tap submitNO");
		Assert.Null(GameObject.Find("ScheduleSubmitAlert"));
		// Answering no closes the alert without submitting.
		Assert.False(GameObject.Find("ScheduleWindow").GetComponent<ScheduleManager>().submitFlg);
	}

	[Fact]
	public void TheMonthRunsItsResultsGoToTheGirlAndTheMonthEnds()
	{
		StartMain(data =>
		{
			data.saveData.firstFlg = false;
			data.saveData.tutoFlg_adv = false;
			data.month = 4;
			// Three blacksmith weeks take the count from 29 to 32, which is checked below together
			// with rank 1.
			data.activeGirl.jobCounts[0] = 29;
			// 鍛冶屋ランク 1 の実績は取得済み (実績の演出はここでは見ない)
			data.achieve_rank_job[0] = 1;
		});
		SaveData.GirlsData girl = Data.activeGirl;
		int str = girl.strength, fatigue = girl.fatigue, money = Data.money;
		float height = girl.height;
		// Plans three blacksmith weeks and one kenjutsu week, then submits.
		Play("tap ScheduleButton|wait 1.5|tap schedule_icon_kajiya|tap schedule_icon_kajiya|tap schedule_icon_kajiya|tap tabLesson|tap schedule_icon_kenjutsu|tap submitOK|wait 1");
		Assert.Null(GameObject.Find("ScheduleWindow"));
		Assert.EndsWith("/SCHEDULEPROC", GameObject.FindGameObjectWithTag("SoundManager").GetComponent<AudioSource>().clip.name);
		// The per-day results are read right after submitting; the money and strength checks below
		// sum them.
		ScheduleProcManager.ProcResult[] days = GameObject.Find("ScheduleProc").GetComponent<ScheduleProcManager>().procResults;
		Assert.True(Player.WaitFor(() => GameObject.Find("ScheduleResult/tapMsg") != null, 60));
		Assert.Contains("【鍛冶屋でお手伝い】", TextOf("scheduleText"));
		Assert.Contains("【剣術を習う】", TextOf("scheduleText"));

		money += days.Sum(d => d.reward);
		// Every day from the sixteenth on has a reward of -10.
		Assert.True(days.Skip(15).All(d => d.reward == -10));
		Assert.Equal(money, Data.money);
		Assert.Equal(money.ToString("n0"), TextOf("totalMoney/after"));
		Assert.Equal("剣術", TextOf("week4/name"));
		Assert.Equal(str + days.Sum(d => d.status_str), girl.strength);
		// Three blacksmith weeks at 40 each, plus 35 for kenjutsu.
		Assert.Equal(fatigue + 3 * 40 + 35, girl.fatigue);
		// Height grows by 0.2 over the month, compared to three decimal places.
		Assert.Equal(height + 0.2f, girl.height, 3);
		Assert.Equal(32, girl.jobCounts[0]);
		Assert.Equal(1, girl.rankJob[0]);

		// Snapshots the ad count, so closing the result can be checked to show exactly one
		// interstitial.
		int ads = NendAdInterstitial.shownCount;
		Play("tap ScheduleResult|wait 4.5");
		Assert.Equal("「鍛冶屋」\r\nランクアップ！！", TextOf("rankUpSet/textMask/rankupText"));
		Assert.Contains("FadeIn", GameObject.Find("starPlace/rankUpStarAnime(Clone)").GetComponent<Animator>().triggers);
		// 小イベントの抽選 (15%) を外す: 当たるとイベントが開き、月はその後で進む
		Random.InitState(4);
		Play("tap rankUpSet");
		Assert.Equal(ads + 1, NendAdInterstitial.shownCount);
		Assert.Null(GameObject.Find("ScheduleResult"));
		Assert.Equal(UIManager.MAIN_BUTTON.HOME, GameObject.Find("Set_UI").GetComponent<UIManager>().activeContent);
		// Month 5 is labelled with WORD_MONTH[4].
		Assert.Equal(5, Data.month);
		Assert.Equal("1500年\r\n" + Constant.WORD_MONTH[4], TextOf("ymd"));
	}

	[Fact]
	public void TheTutorialWalksThroughTheMonthAndItsResultsOnce()
	{
		// With this flag set, closing the tutorial result shows no interstitial, as checked below.
		StartMain(data => data.koukokuFlg = true);
		// Declines the skip prompt, pages through the main tutorial, then opens the schedule from
		// the tutorial button.
		Play("tap SkipNo|wait 5|tap filter|wait 1|tap mainDisp/next|tap mainDisp/next|tap mainDisp/next|tap mainDisp/closeBtn|wait 5|tap filter|wait 1|tap tutoScheduleBtn|wait 3");
		Assert.NotNull(GameObject.Find("ScheduleWindow"));
		Play("tap filter|wait 1|tap scheduleDisp/next|tap scheduleDisp/closeBtn|wait 4|tap filter|wait 1");
		Play("tap schedule_icon_kajiya|tap schedule_icon_kajiya|tap schedule_icon_kajiya|tap schedule_icon_kajiya|tap submitOK|wait 5");
		Assert.True(GameObject.Find("TutorialSet/scheduleProc").activeSelf);

		// スキップしても結果とその説明は一度だけ
		Play("tap Skip|tap Skip|wait 40");
		// The tutorial messages are indexed by row: row 4 follows the results, row 6 follows the
		// month end.
		string[] messages = Build.Data<TutorialMessageData>().sheets[0].list.Select(m => m.message).ToArray();
		Assert.Equal(messages[4], TextOf("TutorialSet/messageBox/messageText"));
		Play("tap filter|wait 1|tap scheduleResultDisp/closeBtn|wait 4|tap filter|wait 1");
		int ads = NendAdInterstitial.shownCount;
		Play("tap ScheduleResult|wait 3");
		Assert.Equal(ads, NendAdInterstitial.shownCount);
		// The tutorial month ends with the month at 2.
		Assert.Equal(2, Data.month);
		Assert.Equal(messages[6], TextOf("TutorialSet/messageBox/messageText"));
	}
}
