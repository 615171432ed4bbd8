/*
 * Drives adventure mode through the UI the way a player would. ReadyAdventure goes from the main
 * screen to the first stage's ready screen. Fight then keeps swiping in the arrow direction of the
 * front enemy whenever that enemy is within InReach, until a condition holds or the result window
 * appears. The tests check the stage confirmation and full-bag alert, the hit and gold counts
 * through the boss fight, the video boost and what closing the result saves, the wait after a
 * loss, and the tutorial path. Proc and Result look up the AdventureProc-tagged object on every
 * read, so they always refer to the current battle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdventureTests : GameTest
{
	/// <summary>
	/// arrowDir is used directly as the index, so arrowDir 2 swipes "down" and 3 swipes "left".
	/// </summary>
	static readonly string[] Ways = { "up", "right", "down", "left" };

	/// <summary>
	/// Found again on every access; once the adventure closes, the tagged object is gone (the win
	/// test asserts this), so reading Proc then has no object to work with.
	/// </summary>
	static AdventureBattleProc Proc { get { return GameObject.FindGameObjectWithTag("AdventureProc").GetComponent<AdventureBattleProc>(); } }
	static AdventureResultData Result { get { return GameObject.FindGameObjectWithTag("AdventureProc").GetComponent<AdventureResultData>(); } }
	static bool ResultShown { get { return GameObject.Find("AdventureResultWindow") != null; } }

	/// <summary>From the main screen (tutorial done) through the first stage's confirmation to the ready screen.</summary>
	static void ReadyAdventure(Action<GameData> prepare)
	{
		StartPlaying(prepare);
		Player.Tap("AdventureButton");
		Player.Wait(1.5f);
		Player.Tap("btnStage0");
		Player.Tap("btnYes");
		Player.Wait(0.5f);
	}

	/// <summary>Swipes the way of the first mob or boss arrow as it comes into range, until the condition holds or the result shows.</summary>
	static void Fight(Func<bool> until)
	{
		// Each pass waits for the next reachable enemy and swipes once. The loop also returns when
		// a 60 s wait ends without the condition, the result window or a reachable enemy.
		while (!until() && !ResultShown)
		{
			// && binds tighter than ||, so the list checks guard only the enemy branch; the wait
			// still ends as soon as until or ResultShown holds.
			if (!Player.WaitFor(() => until() || ResultShown || Proc.activeMobArray != null && Proc.activeMobArray.Count > 0 && InReach((GameObject)Proc.activeMobArray[0]), 60)) return;
			// Tells which branch ended the wait; activeMobArray[0] is read below only when an
			// enemy came into reach.
			if (until() || ResultShown) return;
			GameObject target = (GameObject)Proc.activeMobArray[0];
			MobManager mob = target.GetComponent<MobManager>();
			// An element without MobManager is treated as the boss's arrow, so it must carry
			// BossArrow; either arrowDir picks the swipe from Ways.
			Player.Swipe(Ways[mob != null ? mob.arrowDir : target.GetComponent<BossArrow>().arrowDir]);
		}
	}

	// a swipe takes some 0.23 s, in which the target walks some 35 px into the perfect range [-21, 1]
	static bool InReach(GameObject target)
	{
		// Only positions in 0 < x <= 25 count. For example, x = 20 minus the roughly 35 px walked
		// during the swipe lands at -15, inside the perfect range.
		float x = target.transform.localPosition.x;
		return x > 0 && x <= 25;
	}

	[Fact]
	public void StageIsConfirmedWithItsNameAndRankAndAFullBagStopsTheStart()
	{
		// Clearing both flags skips the tutorials. maxCarry 0 with one item in the bag sets up the
		// over-limit case checked at btnStage0.
		StartMain(data =>
		{
			data.saveData.firstFlg = data.saveData.tutoFlg_adv = false;
			data.maxCarry = 0;
			data.itemList.Add(new SaveData.MyItemData());
		});
		Player.Tap("AdventureButton");
		Player.Wait(1.5f);
		Assert.NotNull(GameObject.Find(Constant.MAIN_PARENT_WINDOW + "/AdventureWindow"));

		Player.Tap("btnStage1");
		Assert.Equal("『イリスの森』", TextOf("txtPlaceName"));
		// Stage 1's rank is shown as one child of starPlace per star, two here.
		Assert.Equal(2, GameObject.Find("AdventureStageConfirmWindow/starPlace").transform.childCount);
		Player.Tap("btnNo");
		Assert.Null(GameObject.Find("AdventureStageConfirmWindow"));

		// 持ち物 1 個 > 上限 0: 警告だけ出て冒険は始まらない
		Player.Tap("btnStage0");
		Player.Tap("btnYes");
		// With the bag over its limit, confirming opens only the alert popup, and no adventure
		// window is created.
		Assert.NotNull(GameObject.Find(Constant.MAIN_PARENT_POPUP + "/ItemCheckAlert(Clone)"));
		Assert.Null(GameObject.Find(Constant.GO_ADV_PROC_WINDOW));
		Player.Tap("ItemCheckAlert(Clone)/btnClose");
		Assert.Null(GameObject.Find("ItemCheckAlert(Clone)"));
	}

	[Fact]
	public void SwipesBeatTheMobsAndTheBossWhoseGaugeFillsFirst()
	{
		// The empty prepare action keeps the default save. readyFilter starts the stage, and 3.5 s
		// later the action phase must be running.
		ReadyAdventure(data => { });
		Assert.Equal("フォルト平原", TextOf("stageName"));
		Player.Tap("readyFilter");
		Player.Wait(3.5f);
		Assert.True(Proc.actionActiveFlg);
		float start = Time.time;

		// ボスは 30 秒で現れ、数秒歩いてから HP ゲージが満ちて戦闘になる
		Fight(() => Proc.bossBattleFlg);
		// Fight stops when bossBattleFlg turns on. The 32–40 s window allows for the boss
		// appearing at 30 s plus its walk and gauge fill.
		Assert.InRange(Time.time - start, 32f, 40f);
		int hits = Result.perfect + Result.nice;
		Assert.True(hits > 5);
		// maxCombo equal to every hit so far means no miss broke the chain.
		Assert.Equal(Result.maxCombo, hits);
		Assert.True(Result.money >= hits * 8);
		Player.Wait(0.2f);
		// 0.2 s after the boss fight begins, its gauge must be full at 1000.
		Assert.Equal(1000f, Proc.bossHPBar.value);

		// An until that never holds fights on until the result window shows or a 60 s wait ends.
		Fight(() => false);
		Assert.Equal(AdventureBattleProc.ADV_PROC_STATUS.CLEAR, Proc.proc_status);
		Assert.Equal(0f, Proc.bossHPBar.value);
		// ボスの HP 1000 を一撃では削れない
		Assert.True(Result.perfect + Result.nice - hits > 5);
		// The boss phase alone must add more than five hits, and the gold must grow by at least
		// 450 beyond the mob phase's 8 per hit.
		Assert.True(Result.money >= hits * 8 + 450);
	}

	[Fact]
	public void ResultsVideoBoostMultipliesTheGoldAndClosingKeepsGoldAndDrops()
	{
		// 2 回目の冒険: 冒険回数の実績はもう取ってある
		ReadyAdventure(data => data.adventureCount = data.achieve_rank_adventure = 1);
		// The chained assignment sets both adventureCount and achieve_rank_adventure to 1.
		Player.Tap("readyFilter");
		Player.Wait(3.5f);
		// Stops after exactly three hits; nothing more is swiped, and the result is waited for
		// below.
		Fight(() => Result.perfect + Result.nice == 3);
		// Adding a chest guarantees a drop, so items[0] exists when the result window is read.
		Result.AddChest();   // 宝箱が出た
		Assert.True(Player.WaitFor(() => ResultShown, 60));
		Player.Wait(0.1f);
		int money = Result.money;
		string item = Result.items[0].itemDetail.item_name;
		// "n0" uses the current culture's group separator, so 1234 shows as "1,234" under an
		// English culture.
		Assert.Equal(money.ToString("n0"), TextOf("txtMoney"));
		Assert.Equal(item, TextOf("advResultItemBase/itemSet(Clone)/itemName"));

		Player.Tap("btnReward");
		Player.Tap("btnWUPClose");
		// While the boosted reward runs, btnClose's Button is disabled.
		Assert.False(GameObject.Find("btnClose").GetComponent<Button>().enabled);
		Player.Wait(12);
		// The gain must be a whole multiple of FloorToInt(money * 0.3), between 5 and 10 steps.
		// For example, money 1000 gives steps of 300, so a gain of 2100 is 7 steps with remainder
		// 0.
		int half = Mathf.FloorToInt(money * 0.3f);
		Assert.InRange((Result.money - money) / half, 5, 10);
		Assert.Equal(0, (Result.money - money) % half);
		Assert.Equal(Result.money.ToString("n0"), TextOf("txtMoney"));

		// Snapshot taken before closing, so the checks below can measure what closing adds to the
		// save data.
		int boosted = Result.money, items = Data.itemList.Count, drops = Result.items.Count;
		Player.Tap("btnClose");
		// Per this check, the data held 100 gold before the adventure.
		Assert.Equal(100 + boosted, Data.money);
		Assert.Equal(items + drops, Data.itemList.Count);
		// Drops are appended after the existing items in order. The first one is the item shown in
		// the result window; the last carries the newest uniqueItemNo and is marked in
		// itemCompAry.
		SaveData.MyItemData got = (SaveData.MyItemData)Data.itemList[items];
		Assert.Equal(item, got.itemDetail.item_name);
		got = (SaveData.MyItemData)Data.itemList[items + drops - 1];
		Assert.Equal(Data.uniqueItemNo, got.itemNo);
		Assert.True(Data.itemCompAry[got.itemDetail.item_cd]);
		Assert.Equal(2, Data.adventureCount);
		Assert.Null(GameObject.FindGameObjectWithTag("AdventureProc"));
		Assert.Null(GameObject.Find("AdventureResultWindow"));

		// Restart, then a fresh GameData with a FileController loads from storage. This shows the
		// boosted gold was saved, not only kept in memory.
		Restart();
		GameObject go = new GameObject("GameData");
		go.AddComponent<FileController>();
		GameData saved = go.AddComponent<GameData>();
		saved.Load();
		Assert.Equal(100 + boosted, saved.money);
	}

	[Fact]
	public void LostAdventureStillChargesTheButtonUntilTheServersTimePasses()
	{
		ReadyAdventure(data => data.adventureCount = data.achieve_rank_adventure = 1);
		Player.Tap("readyFilter");
		// スワイプしないと 10 体に 10 ずつ削られて負ける
		Assert.True(Player.WaitFor(() => ResultShown, 60));
		// With no swipes, ten enemies each cost 10, so the battle is lost with ten misses and no
		// gold.
		Player.Wait(0.1f);
		Assert.Equal(AdventureBattleProc.ADV_PROC_STATUS.GAMEOVER, Proc.proc_status);
		Assert.Equal(10, Result.miss);
		Assert.Equal("0", TextOf("txtMoney"));
		Player.Tap("btnClose");
		Player.Wait(1.5f);
		// After the loss, AdventureButton is disabled and its advTime label shows the remaining
		// wait.
		Assert.False(GameObject.Find("AdventureButton").GetComponent<Button>().enabled);
		Assert.StartsWith("0 9", TextOf("AdventureButton/advTime"));

		// Putting advLastDate 601 s in the past ends the wait by the next check 1.5 s later. That
		// check re-enables the button and hides advTime.
		Data.advLastDate = DateTime.Now.AddSeconds(-601);
		Player.Wait(1.5f);
		Assert.True(GameObject.Find("AdventureButton").GetComponent<Button>().enabled);
		Assert.False(GameObject.Find("AdventureButton/advTime").GetComponent<Text>().enabled);
	}

	[Fact]
	public void TutorialLeadsToTheFirstStageThroughTheAdventureWindows()
	{
		// チュートリアルは冒険のところから
		StartMain(data => data.saveData.firstFlg = false);
		// Leaving the tutorial flags as they are starts the tutorial. Each filter tap moves it on
		// a step once its 2 s of animation have passed.
		Player.Wait(2);
		Player.Tap("TutorialSet/filter");
		Player.Wait(2);
		Player.Tap("tutoAdventureBtn");
		Player.Wait(2);
		Player.Tap("TutorialSet/filter");
		Assert.True(GameObject.Find("adventureInitDisp").activeSelf);
		// While adventureInitDisp is open, all four stage buttons are disabled.
		for (int i = 0; i < 4; i++) Assert.False(GameObject.Find("AdventureWindow/btnStage" + i).GetComponent<Button>().enabled);
		Player.Tap("adventureInitDisp/closeBtn");
		Player.Wait(2);
		Player.Tap("TutorialSet/filter");
		// The tutorial's own advBtnStage0 leads to the same confirmation window as the normal
		// stage button.
		Player.Tap("advBtnStage0");
		Assert.Equal("『フォルト平原』", TextOf("AdventureStageConfirmWindow/txtPlaceName"));
	}
}
