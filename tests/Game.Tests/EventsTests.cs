/*
 * Plays month-end events through the real UI and checks what they show and what they change in the
 * game data. Each test starts the main screen with a prepared girl, whose month, hearts, age,
 * money and bag choose the event. The month then ends either through the schedule screens or
 * directly through EndMonth, and the test steps through the event windows with taps and holds. The
 * helpers all work on the shared Player and Data, so their order matters: prepare callbacks run
 * before GameMain loads, and EndMonth only works once the GameManager object exists. Most tests
 * end by asserting that no exception reached the engine loop.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EventsTests : GameTest
{
	/// <summary>
	/// Clearing both tutorial flags is what StartPlaying does for a girl past the tutorial, so no
	/// tutorial window covers the event. The fixed name lets the texts that contain her name be
	/// compared literally, and month and hearts are what the month end judges.
	/// </summary>
	static void Prepare(GameData data, int month, int hart)
	{
		data.saveData.firstFlg = false;
		data.saveData.tutoFlg_adv = false;
		data.activeGirl.name = "ハナ";
		data.month = month;
		data.activeGirl.hart = hart;
	}

	/// <summary>The month's end as the schedule's result hands it on: the small events of the month's schedules, then JudgeEvent.</summary>
	static void EndMonth(params ScheduleData.Param[] schedules)
	{
		// The list of small events must be built before JudgeEvent runs, because the draw reads
		// from it. Every call here passes no schedules. SendMessage reaches JudgeEvent by name on
		// the GameManager's components.
		GameObject game = GameObject.Find("GameManager");
		game.GetComponent<EventController>().CreateSmallEventList(schedules);
		game.SendMessage("JudgeEvent");
		Player.Wait(1);
	}

	/// <summary>After a big event or the birthday: a small event that may follow (15% at least) is played through its first choice.</summary>
	static void SmallEventIfAny()
	{
		Player.Wait(2);
		// If no EventWindow is up after the wait, no small event was drawn and the state is left
		// to the caller. Otherwise the helper holds through the text, takes the first choice and
		// holds through the result, so the window is closed before the caller checks the month.
		if (GameObject.Find("EventWindow") == null) return;
		Player.Hold("messageBtn", 1);
		Player.Tap("choices_1");
		Player.Hold("messageBtn", 1);
		Player.Wait(2);
	}

	/// <summary>
	/// Fails the test if the object never appears within WaitFor's default time. This is for
	/// buttons that only come up after an animation.
	/// </summary>
	static void Tapped(string name)
	{
		Assert.True(Player.WaitFor(() => GameObject.Find(name) != null));
		Player.Tap(name);
	}

	[Fact]
	public void AMonthEndEventTypesItsLinesOffersChoicesAndAppliesTheResult()
	{
		// モラルの実績 1 段目は取得済み (その賞金が所持金に混ざらないように)
		StartMain(data => { Prepare(data, 3, 200); data.money = 1000; data.achieve_rank_status[4] = 1; });
		// Fills the month's four slots with the same lesson, confirms it and skips the schedule
		// animation.
		foreach (string line in "tap ScheduleButton|wait 1.5|tap tabLesson|tap schedule_icon_reihou|tap schedule_icon_reihou|tap schedule_icon_reihou|tap schedule_icon_reihou|tap submitOK|wait 1|tap Skip".Split('|'))
			Player.Command(line);
		// The result screen can take long to come up, so this waits up to 60.
		Assert.True(Player.WaitFor(() => GameObject.Find("ScheduleResult/tapMsg") != null, 60));
		// These snapshots are taken after the lessons have already applied, so the deltas checked
		// below come from the event alone.
		int money = Data.money, items = Data.itemList.Count, moral = Data.activeGirl.moral, renown = Data.activeGirl.renown;
		// 起伏度 200 なら 35%: 抽選 (24) を当てる。礼法の小イベントはないので "base" の行
		Random.InitState(1);
		// Tapping the result ends the month, and the event window must be there at once.
		Player.Tap("ScheduleResult");
		Assert.NotNull(GameObject.Find("EventWindow"));
		Player.Wait(2);
		Assert.Equal("町でハナは泣いている子を見つけた。", TextOf("EventWindow/messageBox/messageText"));
		Player.Tap("messageBtn");
		Player.Wait(2);
		// The NPC's name and figure appear only with the second line.
		Assert.Equal("迷子", TextOf("EventWindow/messageBox/npcName"));
		Assert.NotNull(GameObject.Find("npcPlace/npc"));
		Player.Hold("messageBtn", 1);
		// The hold runs the text through to the choices; choices_3 being absent shows that this
		// event offers fewer than three choices.
		Assert.Equal("一緒に探す", TextOf("choices_1/choices_1_txt"));
		Assert.Null(GameObject.Find("choices_3"));

		Player.Tap("choices_1");
		Player.Wait(3);
		Assert.Equal("ありがとう、おねえちゃん！", TextOf("EventWindow/messageBox/messageText"));
		Player.Hold("messageBtn", 1);
		Player.Wait(2);
		Assert.Null(GameObject.Find("EventWindow"));
		// The month goes from 3 to 4 and the hearts from 200 to 205, so the first choice gave +5
		// hearts along with the other rewards.
		Assert.Equal(4, Data.month);
		Assert.Equal(moral + 10, Data.activeGirl.moral);
		Assert.Equal(205, Data.activeGirl.hart);
		Assert.Equal(renown + 10, Data.activeGirl.renown);
		Assert.Equal(money + 100, Data.money);
		Assert.Equal(items + 1, Data.itemList.Count);
		Assert.Equal("花束をもらった", TextOf("toastMessage"));
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void ALineBringingAnotherNpcGivesItTheFaceAndPlaysItsEffectsInAnyOrder()
	{
		StartMain(data => Prepare(data, 8, 0));
		// Month 8 with 0 hearts brings an event window; only its typewriter is reused here.
		EndMonth();
		Assert.NotNull(GameObject.Find("npcPlace/npc"));
		EventTypewriter typewriter = GameObject.Find("EventWindow/messageBox").GetComponent<EventTypewriter>();
		// One line carries an NPC tag (name, image, face number) followed by a shake and a flash
		// tag. After typing, only the plain text is left in the message.
		typewriter.initMessage(new[] { "[NPC:迷子:npc2:3][shake:0.5]ママ[flash:1,1,1,1:1]" });
		typewriter.StartMessage();
		Player.Wait(2);
		Assert.Equal("ママ", TextOf("EventWindow/messageBox/messageText"));
		// The tag's image "npc2" and face "3" become the face texture name npc2_3.
		Assert.Equal("Npc/face/npc2_3", GameObject.Find("npcPlace/npc").GetComponent<NPCManager>().face.sprite.texture.name);
		Assert.Empty(EngineLoop.Exceptions);
	}

	/// <summary>
	/// Builds a bag entry straight from a row of the first ItemData sheet. Row 13 is the one listed
	/// as the bouquet in the birthday test.
	/// </summary>
	static SaveData.MyItemData Present(int row)
	{
		SaveData.MyItemData item = new SaveData.MyItemData();
		item.itemNo = 7;
		item.itemDetail = Build.Data<ItemData>().sheets[0].list[row];
		return item;
	}

	[Fact]
	public void OnHerBirthdayAPresentFromTheBagGivesItsReactionAndTheMonthGoesOn()
	{
		// Month 1 at age 13 is her birthday here, and the bag holds exactly one present.
		StartMain(data => { Prepare(data, 1, 0); data.activeGirl.age = 13; data.itemList.Add(Present(13)); });
		EndMonth();
		Assert.Equal("今日はハナの誕生日。", TextOf("EventWindow/messageBox/messageText"));
		Player.Hold("messageBtn", 1);
		// Row 0 of the present list is always the "give nothing" entry, followed by the bag's
		// items. The missing row 2 shows that only the one bag item is listed.
		Assert.Equal("なにもあげない", TextOf("BirthEvent/presentScroll/presentContent/0/itemName"));
		Assert.Equal("花束", TextOf("presentContent/1/itemName"));
		Assert.Null(GameObject.Find("presentContent/2"));

		Player.Tap("presentContent/1");
		Assert.Contains("花束", TextOf("PresentAlert(Clone)/Text"));
		Player.Tap("btnSubmit");
		Player.Wait(1);
		Assert.Null(GameObject.Find("BirthEvent"));
		// Giving the present removes it from the bag, and the hearts go from 0 to 10.
		Assert.Empty(Data.itemList);
		Assert.Equal(" 好感度+10", TextOf("toastMessage"));
		Assert.Equal(10, Data.activeGirl.hart);
		Player.Wait(1);
		Assert.Equal("とってもうれしい！ありがとう！", TextOf("EventWindow/messageBox/messageText"));
		Player.Hold("messageBtn", 1);
		SmallEventIfAny();
		Assert.Null(GameObject.Find("EventWindow"));
		Assert.Equal(2, Data.month);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void GoldForHerBirthdayLeavesTheMoney()
	{
		// With 1200 G the 1000 G gift is affordable and leaves 200. It gives +5 hearts, half of
		// what the bouquet gives.
		StartMain(data => { Prepare(data, 1, 0); data.activeGirl.age = 13; data.money = 1200; });
		EndMonth();
		Player.Hold("messageBtn", 1);
		Player.Tap("gold1000");
		Assert.Contains("1000G", TextOf("PresentAlert(Clone)/Text"));
		Player.Tap("btnSubmit");
		Player.Wait(1);
		Assert.Null(GameObject.Find("BirthEvent"));
		Assert.Equal(200, Data.money);
		Assert.Equal("好感度+5", TextOf("toastMessage"));
		Assert.Equal(5, Data.activeGirl.hart);
		Player.Hold("messageBtn", 1);
		SmallEventIfAny();
		Assert.Equal(2, Data.month);
	}

	[Fact]
	public void TheDanceTournamentIsWonByTappingTheLitButtonsInBothRounds()
	{
		StartMain(data => Prepare(data, 8, 0));
		EndMonth();
		// The first choice enters the tournament.
		Player.Hold("messageBtn", 1);
		Player.Tap("choices_1");
		Player.Hold("messageBtn", 1);
		Player.Wait(2);
		Assert.Equal("舞踏会、準決勝（ヘル）！", TextOf("YearEventWindow/messageBox/messageText"));
		// Two rounds are played, each opened from the window's message box.
		for (int round = 0; round < 2; round++)
		{
			Player.Hold("YearEventWindow/messageBox/messageBtn", 1);
			Tapped("startBtn");
			// The description popup appears only before the first round.
			if (round == 0) Tapped("discriptionClose");
			YearEventManager year = GameObject.Find("YearEventWindow").GetComponent<YearEventManager>();
			Animator dancer = GameObject.Find("danceCharaParent/chara").GetComponent<Animator>();
			// startFlg stays true while a round is running.
			Player.WaitFor(() => year.startFlg);
			int lit = 0;
			// Each pass waits up to 3 s for either the round's end or an enabled button whose red
			// channel is over 0.5, which counts as lit. The tap goes to the first lit button
			// found. The loop stops when the round ends or the wait times out.
			while (Player.WaitFor(() => !year.startFlg || System.Array.Exists(year.btns, b => b.GetComponent<Button>().enabled && b.GetComponent<Image>().color.r > 0.5f), 3) && year.startFlg)
			{
				Player.Tap(System.Array.Find(year.btns, b => b.GetComponent<Image>().color.r > 0.5f).name);
				lit++;
			}
			// More than five lit buttons must have been hit in each round.
			Assert.True(lit > 5);
			// 振りの終わり (AnimEnd) でステップに戻る
			Assert.True(dancer.triggers.FindAll(t => t == "STEP").Count >= lit);
			// After a round either the next message box comes up or the whole window closes.
			Assert.True(Player.WaitFor(() => GameObject.Find("YearEventWindow/messageBox") != null || GameObject.Find("YearEventWindow") == null, 10));
		}
		// Winning both rounds counts one victory.
		Assert.Equal(1, Data.danceTournamentVictoryCount);
		Player.Wait(2);
		Assert.Equal("ハナは舞踏会で優勝した！", TextOf("EventWindow/messageBox/messageText"));
		Player.Hold("messageBtn", 1);
		Player.Wait(1);
		Assert.Equal("舞踏会で優勝！", TextOf("toastMessage"));
		SmallEventIfAny();
		Assert.Equal(9, Data.month);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void TheMainStoryAtThirteenShowsHerNameAndSkipPassesTheMonth()
	{
		// December at age 13 brings the main story instead of the month's event.
		StartMain(data => { Prepare(data, 12, 0); data.activeGirl.age = 13; });
		EndMonth();
		// Only the first story line is shown at the start.
		Assert.Equal("ハナの物語 第1章", TextOf("MainStory(Clone)/story_1"));
		Assert.Null(GameObject.Find("story_2"));
		Player.Wait(5);
		// Skip ends the story at once. The month wraps from 12 to 1 and the age goes from 13 to
		// 14.
		Player.Tap("skipBtn");
		Assert.Null(GameObject.Find("MainStory(Clone)"));
		Assert.Equal(1, Data.month);
		Assert.Equal(14, Data.activeGirl.age);
		Player.Wait(1);
		Assert.NotNull(GameObject.Find("CharactorSet/chara"));
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void AtTwentyTheOnlyEndingPlaysToFinAndANewGirlIsNamed()
	{
		// At age 20 with endingFlg set, the ending starts as the screen loads. The money is given
		// an odd value so the carry-over can be checked.
		StartMain(data => { Prepare(data, 2, 0); data.activeGirl.age = 20; data.endingFlg = true; data.money = 777; });
		Assert.Equal("村娘", TextOf("EndingWindow/ending/endingTitle"));
		// Taps through the ending pages, each after 3 s, for at most four pages until the closing
		// text appears.
		for (int i = 0; i < 4 && GameObject.Find("endText") == null; i++) { Player.Wait(3); Player.Tap("EndingWindow/ending/messageBox"); }
		Assert.Equal("fin.", TextOf("endText"));
		Assert.True(Player.WaitFor(() => SceneManager.GetActiveScene().name == "NameMaking", 6));
		Assert.True(Data.unlockEndingData[36]);
		// A second girl is added, she starts at age 12, and the money carries over.
		Assert.Equal(2, Data.girlAryData.Count);
		Assert.Equal(12, Data.activeGirl.age);
		Assert.Equal(777, Data.money);
		Player.Wait(1.5f);
		Player.Type("nameInputField", "ユキ");
		Player.Tap("NextButton");
		Assert.True(Player.WaitFor(() => SceneManager.GetActiveScene().name == "LoginBonus", 2));
		Assert.Equal("ユキ", Data.activeGirl.name);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void WhenSeveralEndingsAreMetSheChoosesOneFromTheList()
	{
		// High strength and renown meet a second ending's conditions, so a list is offered
		// instead. The list puts that ending before the default one.
		StartMain(data => { Prepare(data, 2, 0); data.activeGirl.age = 20; data.endingFlg = true; data.activeGirl.strength = 1000; data.activeGirl.renown = 300; });
		Assert.Equal("騎士", TextOf("endingContent/0/itemName"));
		Assert.Equal("村娘", TextOf("endingContent/1/itemName"));
		Player.Tap("endingContent/0");
		Player.Tap("btnSubmit");
		Player.Wait(1);
		Assert.Null(GameObject.Find("EndingSelectManager"));
		Assert.Equal("騎士", TextOf("EndingWindow/ending/endingTitle"));
	}
}
