using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EventsTests : GameTest
{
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
		GameObject game = GameObject.Find("GameManager");
		game.GetComponent<EventController>().CreateSmallEventList(schedules);
		game.SendMessage("JudgeEvent");
		Player.Wait(1);
	}

	static GameObject Tapped(string name)
	{
		Assert.True(Player.WaitFor(() => GameObject.Find(name) != null));
		Player.Tap(name);
		return GameObject.Find(name);
	}

	[Fact]
	public void AMonthEndEventTypesItsLinesOffersChoicesAndAppliesTheResult()
	{
		// 起伏度 200 なら 35%: 起きるまで 3 月の終わりをくり返す (起きなければ月がすぐ進む)
		StartMain(data => Prepare(data, 3, 200));
		int tries = 0;
		while (GameObject.Find("EventWindow") == null)
		{
			Assert.True(++tries < 40);
			Data.month = 3;
			EndMonth();
			if (GameObject.Find("EventWindow") == null) Assert.Equal(4, Data.month);
		}
		int money = Data.money, items = Data.itemList.Count, moral = Data.activeGirl.moral, renown = Data.activeGirl.renown;

		Player.Wait(1);
		Assert.Equal("町でハナは泣いている子を見つけた。", TextOf("EventWindow/messageBox/messageText"));
		Player.Tap("messageBtn");
		Player.Wait(2);
		Assert.Equal("迷子", TextOf("EventWindow/messageBox/npcName"));
		Assert.NotNull(GameObject.Find("npcPlace/npc"));
		Player.Hold("messageBtn", 1);
		Assert.Equal("一緒に探す", TextOf("choices_1/choices_1_txt"));
		Assert.Null(GameObject.Find("choices_3"));

		Player.Tap("choices_1");
		Player.Wait(3);
		Assert.Equal("ありがとう、おねえちゃん！", TextOf("EventWindow/messageBox/messageText"));
		Player.Hold("messageBtn", 1);
		Player.Wait(2);
		Assert.Null(GameObject.Find("EventWindow"));
		Assert.Equal(4, Data.month);
		Assert.Equal(moral + 10, Data.activeGirl.moral);
		Assert.Equal(205, Data.activeGirl.hart);
		Assert.Equal(renown + 10, Data.activeGirl.renown);
		Assert.Equal(money + 100, Data.money);
		Assert.Equal(items + 1, Data.itemList.Count);
		Assert.Equal("花束をもらった", TextOf("toastMessage"));
	}
}
