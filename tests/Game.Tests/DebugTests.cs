/*
 * Checks the debug entry points. The debug start form fills the save and opens the main screen,
 * and the debug buttons unlock endings, preset abilities for particular endings, and open the
 * birthday present, an event, the tournament and the main story. Each step waits for the windows
 * it opens before tapping the next.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DebugTests : GameTest
{
	[Fact]
	public void DebugStartOpensTheMainScreenWithTheTypedValues()
	{
		Player.Launch();
		Player.Wait(0.1f);
		Player.Tap("Debug");
		// Values typed into the form's input fields; the checks below read them back from the
		// screen and from the saved file.
		Player.Type("ifYear", "1503");
		Player.Type("ifName", "ミナ");
		Player.Type("ifStr", "321");
		Player.Type("ifMoney", "5000");
		Player.Type("ifCrystal", "30");
		Player.Type("ifStage", "2");
		Player.Type("ifStep", "3");
		Player.Tap("StartButton");
		// ボイスを一つずつ読み直してから GameMain
		Assert.True(Player.WaitFor(() => GameObject.Find("CharactorSet/chara") != null));

		Assert.Equal("ミナ", TextOf("girlsName"));
		Assert.Equal("5,000", TextOf("money"));
		Assert.Equal("30", TextOf("crystal"));
		// Typed stage 2 and step 3 are expected to give step 8 and unlock stage [1,2], and the
		// body sprite then uses chara8.
		Assert.Equal(8, Data.activeGirl.step);
		Assert.True(Data.unlockStageData[1, 2]);
		Assert.Equal("Chara/body/chara8body_full", GameObject.Find("CharactorSet/chara").GetComponent<CharactorTap>().charactorBaseBody.sprite.texture.name);
		Assert.Null(GameObject.FindGameObjectWithTag("Tutorial"));
		// The file read through FileController holds the typed year and strength, so debug start
		// also saved.
		SaveData saved = GameObject.Find("GameData").GetComponent<FileController>().load();
		Assert.Equal(1503, saved.nowYear);
		Assert.Equal(321, saved.girl.strength);
	}

	[Fact]
	public void DebugButtonsUnlockTheAlbumAndPresetTheEndingAbilities()
	{
		StartPlaying(data => { });
		Player.Tap("btnAlbumDebug");
		// Assert.True is passed as the per-element check, so every entry of unlockEndingData must
		// be true.
		Assert.All(Data.unlockEndingData, Assert.True);
		Player.Tap("AlbumButton");
		Player.Wait(2);
		Player.Tap("tabEnding");
		Player.Wait(1);
		Assert.Equal("100 %", TextOf("lblComp"));

		Player.Tap("btnEndingSatanDebug");
		Player.Wait(1);
		Assert.Equal("魔王", TextOf("EndingWindow/ending/endingTitle"));
		// Destroy takes effect at the end of the frame, so 0.1 s passes before the next debug
		// ending opens.
		Object.Destroy(GameObject.Find("EndingWindow"));
		Player.Wait(0.1f);

		Player.Tap("btnEndingBadDebug");
		// The bad-ending button sets strength -500 and rankJob[0] 3 before the ending window opens
		// a second later.
		Assert.Equal(-500, Data.activeGirl.strength);
		Assert.Equal(3, Data.activeGirl.rankJob[0]);
		Player.Wait(1);
		Assert.Equal(Build.Data<EndingData>().sheets[0].list[(int)EndingSelectManager.END_NAME.BAD_1].end_message, TextOf("EndingWindow/ending/endingTitle"));
	}

	[Fact]
	public void DebugButtonsStartAnEventAndOpenTheStoryTheTournamentAndThePresent()
	{
		StartPlaying(data => data.activeGirl.name = "ハナ");
		// 誕生日のプレゼント: 贈ると反応とトーストの後、ウィンドウが閉じる
		Player.Tap("btnPresentDebug");
		GameObject popup = GameObject.Find(Constant.MAIN_PARENT_POPUP);
		Assert.NotNull(popup.GetComponentInChildren<EventBirthManager>());
		Player.Tap("gold500");
		Player.Tap("btnSubmit");
		Player.Wait(1);
		Assert.Equal("好感度+1", TextOf("toastMessage"));
		// Holding messageBtn for 1 s moves past the reaction, and the 2 s wait lets the window
		// close.
		Player.Hold("messageBtn", 1);
		Player.Wait(2);

		Player.Tap("btnEventDebug");
		// One button per EventData row.
		Assert.Equal(Build.Data<EventData>().sheets[0].list.Count, GameObject.Find("EventDebug/scrollBase").transform.childCount);
		// Row 14's event, whose text must include the girl's name set in prepare.
		Player.Tap("EventDebug/scrollBase/14");
		Player.Wait(3);
		Assert.Null(GameObject.Find("EventDebug"));
		Assert.Contains("ハナ", TextOf("EventWindow/messageBox/messageText"));

		// 大会は開いているイベントウィンドウの上で始まり、司会の言葉の後にスタート
		Player.Tap("btnYearEventDebug");
		Assert.NotNull(popup.GetComponentInChildren<YearEventManager>());
		Player.Hold("YearEventWindow/messageBox/messageBtn", 1);
		Assert.True(Player.WaitFor(() => GameObject.Find("startBtn") != null));
		Player.Tap("btnMainStoryDebug");
		Assert.NotNull(popup.GetComponentInChildren<MainStoryController>());
	}
}
