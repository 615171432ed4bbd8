/*
 * Checks the main screen's widgets through taps: the girl's touch reactions, news and adverts,
 * status, options, achievements, sharing and reviewing, the month's passing, the full tutorial,
 * window switching and a login day. Most tests start past the tutorial through StartPlaying, and
 * some force the month end with GameManager.PassTime. Play runs a '|'-separated script in which
 * "read" taps the tutorial text until its box hides. Changed statics are restored in finally, and
 * URL lists are cleared before the taps whose opened addresses are checked.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainScreenTests : GameTest
{
	/// <summary>
	/// Returns the first active component of that type in the scene, or null once its window is
	/// gone.
	/// </summary>
	static T Find<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }

	[Fact]
	public void TheGirlOfAGrownStepAnswersTouchesAndHeartsNeverFallBelowZero()
	{
		// Step 12 selects character 12's body.
		StartPlaying(data => data.activeGirl.step = 12);
		CharactorTap chara = GameObject.Find("CharactorSet/chara").GetComponent<CharactorTap>();
		Assert.Equal(12, chara.charaNo);
		Assert.Equal("Chara/body/chara12body_full", chara.charactorBaseBody.sprite.texture.name);

		// The tapped area picks the line and the face, here face 4 of character 12.
		Player.Tap("tapOther");
		Assert.Equal("何か調べもの？", TextOf("msgText"));
		Assert.Equal(Constant.CHARA_GRAPHIC_FACE + "12_4_full", chara.charactorBaseFace.sprite.texture.name);

		// 笑顔は 20% でハート +1、怒り顔は 25% で -2 (0 より下がらない)
		UnityEngine.Random.InitState(1);
		// Taps repeat 4.1 s apart, at most 30 times, until the seeded draw changes the hearts. The
		// head then gives 0 to 1, and the bust takes 1 to 0, since 1 minus 2 is held at zero.
		for (int i = 0; i < 30 && Data.activeGirl.hart == 0; i++) { Player.Wait(4.1f); Player.Tap("tapHead"); }
		Assert.Equal(1, Data.activeGirl.hart);
		for (int i = 0; i < 30 && Data.activeGirl.hart == 1; i++) { Player.Wait(4.1f); Player.Tap("tapBust"); }
		Assert.Equal("不潔です！", TextOf("msgText"));
		Assert.Equal(0, Data.activeGirl.hart);
	}

	[Fact]
	public void NewsAreMarkedReadAndWithoutNewsTheAdvertOpensItsAddress()
	{
		StartPlaying(data => { });
		Player.Tap("btnInfo");
		Player.Wait(0.1f);
		// Opening news hides the badge and stores "1" under newinfo.
		Assert.Equal("新しいお知らせがあります\r\n", TextOf("InfoBoardWindow/infoText"));
		Assert.False(Find<InfoBoardManager>().patch.activeSelf);
		Assert.Equal("1", PlayerPrefs.GetString("newinfo"));

		string news = Constant.NEW_INFO_FILE_ANDROID;
		// Constant is static and outlives the test, so the file name is restored in finally.
		Constant.NEW_INFO_FILE_ANDROID = Constant.DATA_DOMAIN + "/data_pokega2/no_news.txt";
		try
		{
			Restart();
			StartPlaying(data => { });
			// Cleared so that index 0 is the address opened by this tap.
			Application.openedURLs.Clear();
			Player.Tap("btnInfo");
			Player.Wait(0.1f);
			Assert.StartsWith("ぽけがシリーズもよろしくね", TextOf("koukokuText"));
			Player.Tap("koukokuYes");
			Assert.Equal("http://maker.example/pokega", Application.openedURLs[0].Trim());
			Player.Tap("koukokuNo");
			Player.Wait(0.1f);
			Assert.Null(GameObject.Find("InfoBoardWindow"));
		}
		finally
		{
			Constant.NEW_INFO_FILE_ANDROID = news;
		}
	}

	[Fact]
	public void StatusShowsAbilitiesWithItemBonusesAndClosesBackToTheHeader()
	{
		StartPlaying(data => {
			data.activeGirl.strength = 2500;
			data.activeGirl.itemStr = 5;
			data.activeGirl.intelligence = -40;
			data.activeGirl.fatigue = Constant.DANGER_FATIGUE;
		});
		Player.Tap("StatusButton");
		Player.Wait(1);
		StatusSet status = Find<StatusSet>();
		Assert.Equal(Constant.MAIN_PARENT_WINDOW, status.transform.parent.name);
		// Base strength and the item bonus are shown as "2500+5". For intelligence of -40 the text
		// keeps the sign while the slider shows 40.
		Assert.Equal("2500+5", status.strTxt.text);
		Assert.Equal(2500, status.strSlider.value);
		Assert.Equal("-40", status.intTxt.text);
		Assert.Equal(40, status.intSlider.value);
		// Fatigue at DANGER_FATIGUE turns the bar red.
		Assert.Equal("UI/status/bar_red", status.fatigueSlider.transform.Find("Fill Area/Fill").GetComponent<Image>().sprite.texture.name);
		Assert.Equal(Data.activeGirl.name, status.girlName.text);
		Assert.Equal(Data.GetGirlAttackDamage(false).ToString("n0"), status.attack.text);

		Player.Tap("statusClose");
		Player.Wait(1);
		Assert.Null(Find<StatusSet>());
		// Closing returns the top bar to y 346.06, checked to two decimals.
		Assert.Equal(346.06f, GameObject.Find("TOPUI").transform.localPosition.y, 2);
	}

	[Fact]
	public void OptionsSwitchTheSoundsOpenTheAddressesAndAskBeforeQuitting()
	{
		StartPlaying(data => { });
		Application.openedURLs.Clear();
		AudioSource bgm = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<AudioSource>();
		Player.Tap("OptionButton");
		Player.Wait(1.5f);
		Assert.Equal(Constant.MAIN_PARENT_WINDOW, GameObject.Find(Constant.GO_MAIN_OPTION_WINDOW).transform.parent.name);

		Player.Tap("btnBgm");
		// BGM off stores 0, stops the music and labels it OFF; switching it on plays the MAIN clip
		// again.
		Assert.Equal(0, PlayerPrefs.GetInt(Constant.BGM_FLG_NAME));
		Assert.False(bgm.isPlaying);
		Assert.Equal("OFF", TextOf("bgmText"));
		Player.Tap("btnBgm");
		Assert.True(bgm.isPlaying);
		Assert.EndsWith("/MAIN", bgm.clip.name);
		Player.Tap("btnSe");
		Player.Tap("btnVoice");
		// After one tap each, SE is stored as 0 and voice as 1.
		Assert.Equal(0, PlayerPrefs.GetInt(Constant.SE_FLG_NAME));
		Assert.Equal(1, PlayerPrefs.GetInt(Constant.VOICE_FLG_NAME));

		Player.Tap("btnHelp");
		Player.Tap("btnTwitter");
		Player.Tap("btnMail");
		// The three link buttons open their addresses in tap order.
		Assert.Equal(new[] { Constant.URL_HELP, Constant.URL_TWITTER, Constant.URL_MAIL }, Application.openedURLs);

		Player.Tap("btnGameEnd");
		Assert.Equal(Constant.MAIN_PARENT_POPUP, GameObject.Find("ExitWindow").transform.parent.name);
		Player.Tap("GameEndNo");
		Player.Wait(0.1f);
		Assert.Null(GameObject.Find("ExitWindow"));
		Player.Tap("btnGameEnd");
		// No closes the exit window, and Yes requests the quit.
		Player.Tap("GameEndYes");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void AchievementsMetTogetherPayAndShareOneToastAndTheTrophyListShowsAll()
	{
		StartPlaying(data => {
			data.activeGirl.strength = 150;
			data.activeGirl.intelligence = 150;
		});
		int money = Data.money;
		// Strength and intelligence both pass 100, so one month pays the first reward twice and
		// puts both toasts into a single AchieveSet.
		GameObject.Find("GameManager").GetComponent<GameManager>().PassTime();
		Assert.Equal(money + 2 * AchieveManager.REWARD_STATUS[0], Data.money);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<AchieveSet>());
		Player.Wait(0.1f);
		Assert.Equal(2, GameObject.Find("AchieveSet/toastPlace").transform.childCount);
		Assert.Equal("腕力 100 達成！", TextOf("achieveItem/achieveMsg"));

		Player.Tap("btnAchieve");
		Transform list = Find<AchieveWindow>().achieveListTransform;
		// The trophy list has 26 rows. The strength row counts 150 towards 500 and holds one
		// trophy per reward tier.
		Assert.Equal(26, list.childCount);
		Transform strength = list.GetChild(0);
		Assert.Equal("150/500", strength.Find("txtExp").GetComponent<Text>().text);
		Transform rank = strength.Find("rankPlace");
		Assert.Equal(AchieveManager.REWARD_STATUS.Length, rank.childCount);
		Assert.Equal("UI/achieve/trophy_on", rank.GetChild(rank.childCount - 1).GetComponent<Image>().sprite.texture.name);
		Player.Tap("achieveClose");
		Player.Wait(0.1f);
		Assert.Null(Find<AchieveWindow>());
	}

	[Fact]
	public void SharingPaysACrystalOnceADayAndReviewingPaysTwoOnce()
	{
		StartPlaying(data => {
			while (data.girlAryData.Count < 2) data.girlAryData.Add(new SaveData.GirlsData());
		});
		int crystal = Data.crystal;
		Player.Tap("btnShare");
		Player.Wait(1);
		Assert.Equal(crystal + 1, Data.crystal);
		Assert.Equal("クリスタルの原石を1個手に入れました", TextOf("toastMessage"));
		// A second share on the same day pays nothing.
		Player.Tap("btnShare");
		Player.Wait(1);
		Assert.Equal(crystal + 1, Data.crystal);

		Application.openedURLs.Clear();
		Player.Tap("btnReview");
		// "After" only closes the window. "Now" opens the review address, pays 2 crystals after
		// the wait, sets reviewFlg and removes the button.
		Player.Tap("btnAfterReview");
		Player.Wait(0.1f);
		Assert.Null(GameObject.Find("ReviewWindow"));
		Player.Tap("btnReview");
		Player.Tap("btnNowReview");
		Assert.Equal(Constant.REVIEW_URL_ANDROID, Application.openedURLs[0]);
		Player.Wait(1.5f);
		Assert.Equal(crystal + 3, Data.crystal);
		Assert.True(Data.reviewFlg);
		Assert.Null(GameObject.Find("btnReview"));
	}

	[Fact]
	public void AMonthPassesWithTheNoticeBeforeTheEndAndInJanuaryTheGirlGrowsUp()
	{
		StartPlaying(data => { data.activeGirl.age = 19; data.month = 11; data.activeGirl.appeal = 300; });
		foreach (string line in "tap ScheduleButton|wait 1.5|tap schedule_icon_kajiya|tap schedule_icon_kajiya|tap schedule_icon_kajiya|tap schedule_icon_kajiya|tap submitOK".Split('|')) Player.Command(line);
		Assert.True(Player.WaitFor(() => GameObject.Find("ScheduleResult/tapMsg") != null, 60));
		UnityEngine.Random.InitState(4); // 小イベントなし
		Player.Tap("ScheduleResult");
		Player.Wait(1.5f);
		// November becomes December, which for a 19-year-old shows the one-month notice, and
		// appeal 300 meets the appeal achievement.
		Assert.Equal("1500年\r\n" + Constant.WORD_MONTH[11], TextOf("ymd"));
		Assert.Equal("旅立ちの日まで、あとひと月", TextOf("ui_popup_place/EndingBeforeMonth(Clone)/endText"));
		Assert.Equal("魅力 100 達成！", TextOf("achieveMsg"));
		Restart();
		// The prepare callback checks that month 12 was saved.
		StartPlaying(data => Assert.Equal(12, data.month));

		// 13 歳の 12 月は物語のイベントが終わって月が進む: ここでは直接
		Data.activeGirl.age = 13;
		GameObject.Find("GameManager").GetComponent<GameManager>().PassTime();
		Player.Wait(2);
		// December at 13 wraps to January at 14 and the step becomes 4. One ActiveChara remains,
		// now drawn as character 4.
		Assert.Equal(1, Data.month);
		Assert.Equal(14, Data.activeGirl.age);
		Assert.Equal(4, Data.activeGirl.step);
		Assert.Single(GameObject.FindGameObjectsWithTag("ActiveChara"));
		CharactorTap chara = GameObject.Find("CharactorSet/chara").GetComponent<CharactorTap>();
		Assert.Equal("Chara/body/chara4body_full", chara.charactorBaseBody.sprite.texture.name);
		Player.Tap("tapHead");
		Assert.Equal("ふふ、照れちゃう", TextOf("msgText"));
	}

	/// <summary>Player lines split by '|'; "read" taps the tutorial's message through to its end.</summary>
	static void Play(string lines)
	{
		foreach (string line in lines.Split('|'))
		{
			// For a "read" line the message box is looked up when that line runs. The filter is
			// tapped every 0.3 s, at most 30 times, until the box hides, and other lines go to
			// Player.Command.
			GameObject box = line == "read" ? GameObject.Find("TutorialSet").GetComponent<TutorialManager>().messageBox : null;
			for (int i = 0; box != null && box.activeSelf && i < 30; i++) { Player.Tap("TutorialSet/filter"); Player.Wait(0.3f); }
			if (box == null) Player.Command(line);
		}
	}

	[Fact]
	public void TheWholeTutorialWalksThroughTheScheduleAndTheFirstAdventureOnce()
	{
		StartMain(data => data.koukokuFlg = true);
		// Declines the skip and pages through the main screen's explanation.
		Play("tap SkipNo|wait 1|read|tap mainDisp/next|tap mainDisp/next|tap mainDisp/next|tap mainDisp/closeBtn|wait 1");
		// 次の文を打つ間、前の文の矢印は点滅をやめて消えている
		Assert.Equal(0, GameObject.Find("TutorialSet/messageBox/msgArrow").GetComponent<Image>().color.a);
		Play("read");
		// The schedule part fills four slots, skips the animation and waits 40 s for the result.
		Play("tap tutoScheduleBtn|wait 3|read|tap scheduleDisp/next|tap scheduleDisp/closeBtn|wait 1|read");
		Play("tap schedule_icon_kajiya|tap schedule_icon_kajiya|tap schedule_icon_kajiya|tap schedule_icon_kajiya|tap submitOK|wait 5|tap Skip|wait 40|read");
		Play("tap scheduleResultDisp/closeBtn|wait 1|read|tap ScheduleResult|wait 3|read");
		// The tutorial's month end moves January to February.
		Assert.Equal(2, Data.month);
		Play("tap tutoAdventureBtn|wait 2|read|tap adventureInitDisp/closeBtn|wait 1|read|tap advBtnStage0|wait 0.2");
		Assert.True(GameObject.Find("advConfirmBtnSet").activeInHierarchy);
		Play("tap advConfirmYes|wait 2|read|tap adventureDisp/next|tap adventureDisp/closeBtn|wait 1|read|tap readyFilter");
		// The tutorial adventure may take up to 60 s before the message box returns.
		Assert.True(Player.WaitFor(() => GameObject.Find("TutorialSet/messageBox") != null, 60));
		Play("wait 1|read|tap adventureResultDisp/closeBtn|wait 1|read|tap btnClose|wait 1|read|tap tutorialEndDisp/next|tap tutorialEndDisp/closeBtn|wait 1");
		Assert.Null(GameObject.FindGameObjectWithTag("Tutorial"));
		// The tutorial's adventure is not counted, and the options button is usable again
		// afterwards.
		Assert.Equal(0, Data.adventureCount);
		Assert.True(GameObject.Find("OptionButton").GetComponent<Button>().enabled);

		Restart();
		// The saved tutoFlg_adv stays false, so no tutorial returns after a restart.
		StartMain(data => Assert.False(data.saveData.tutoFlg_adv));
		Assert.Null(GameObject.FindGameObjectWithTag("Tutorial"));
	}

	[Fact]
	public void MenusOpenUnderTheWindowPlaceHomeClosesThemAndEscapeAsksToQuit()
	{
		StartPlaying(data => { });
		Image filter = GameObject.Find("transitionFilter").GetComponent<Image>();
		Player.Tap("OptionButton");
		Player.Wait(1.5f);
		Assert.NotNull(GameObject.Find(Constant.MAIN_PARENT_WINDOW + "/" + Constant.GO_MAIN_OPTION_WINDOW));
		// Opening a menu leaves the transition filter disabled.
		Assert.False(filter.enabled);

		Player.Tap("ScheduleButton");
		Player.Wait(1.5f);
		// Opening the schedule removes the options window, and Home removes the schedule.
		Assert.Null(GameObject.Find(Constant.GO_MAIN_OPTION_WINDOW));
		Assert.NotNull(GameObject.Find(Constant.MAIN_PARENT_WINDOW + "/" + Constant.GO_MAIN_SCHEDULE_WINDOW));
		Player.Tap("HomeButton");
		Player.Wait(1.5f);
		Assert.Null(GameObject.Find(Constant.GO_MAIN_SCHEDULE_WINDOW));
		Assert.False(filter.enabled);

		// Escape on the main screen brings the exit prompt, and its "yes" requests the quit.
		Player.Key(KeyCode.Escape);
		Player.Wait(0.1f);
		Player.Tap("ExitYes");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void TheLoginBonusOfTheTwentyFirstDayIsOnAWholePage()
	{
		Player.Launch();
		Player.Wait(0.1f);
		// A count of 20 makes this day 21, which grants one cloth ticket.
		Data.loginCount = 20;
		SceneManager.LoadScene("LoginBonus");
		Assert.True(Player.WaitFor(() => Data.loginCount == 21, 10));
		Assert.Equal(1, Data.clothTicket);
	}
}
