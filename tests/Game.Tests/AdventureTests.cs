using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdventureTests : GameTest
{
	static readonly string[] Ways = { "up", "right", "down", "left" };

	static AdventureBattleProc Proc { get { return GameObject.FindGameObjectWithTag("AdventureProc").GetComponent<AdventureBattleProc>(); } }
	static AdventureResultData Result { get { return GameObject.FindGameObjectWithTag("AdventureProc").GetComponent<AdventureResultData>(); } }
	static bool ResultShown { get { return GameObject.Find("AdventureResultWindow") != null; } }

	/// <summary>From the main screen (tutorial done) through the first stage's confirmation to the ready screen.</summary>
	static void ReadyAdventure(Action<GameData> prepare)
	{
		StartMain(data => { data.saveData.firstFlg = data.saveData.tutoFlg_adv = false; prepare(data); });
		Player.Tap("AdventureButton");
		Player.Wait(1.5f);
		Player.Tap("btnStage0");
		Player.Tap("btnYes");
		Player.Wait(0.5f);
	}

	/// <summary>Swipes the way of the first mob or boss arrow as it comes into range, until the condition holds or the result shows.</summary>
	static void Fight(Func<bool> until)
	{
		while (!until() && !ResultShown)
		{
			if (!Player.WaitFor(() => until() || ResultShown || Proc.activeMobArray != null && Proc.activeMobArray.Count > 0 && InReach((GameObject)Proc.activeMobArray[0]), 60)) return;
			if (until() || ResultShown) return;
			GameObject target = (GameObject)Proc.activeMobArray[0];
			MobManager mob = target.GetComponent<MobManager>();
			Player.Swipe(Ways[mob != null ? mob.arrowDir : target.GetComponent<BossArrow>().arrowDir]);
		}
	}

	// a swipe takes some 0.23 s, in which the target walks some 35 px into the perfect range [-21, 1]
	static bool InReach(GameObject target)
	{
		float x = target.transform.localPosition.x;
		return x > 0 && x <= 25;
	}

	[Fact]
	public void StageIsConfirmedWithItsNameAndRankAndAFullBagStopsTheStart()
	{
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
		Assert.Equal(2, GameObject.Find("AdventureStageConfirmWindow/starPlace").transform.childCount);
		Player.Tap("btnNo");
		Assert.Null(GameObject.Find("AdventureStageConfirmWindow"));

		// 持ち物 1 個 > 上限 0: 警告だけ出て冒険は始まらない
		Player.Tap("btnStage0");
		Player.Tap("btnYes");
		Assert.NotNull(GameObject.Find(Constant.MAIN_PARENT_POPUP + "/ItemCheckAlert(Clone)"));
		Assert.Null(GameObject.Find(Constant.GO_ADV_PROC_WINDOW));
		Player.Tap("ItemCheckAlert(Clone)/btnClose");
		Assert.Null(GameObject.Find("ItemCheckAlert(Clone)"));
	}

	[Fact]
	public void SwipesBeatTheMobsAndTheBossWhoseGaugeFillsFirst()
	{
		ReadyAdventure(data => { });
		Assert.Equal("フォルト平原", TextOf("stageName"));
		Player.Tap("readyFilter");
		Player.Wait(3.5f);
		Assert.True(Proc.actionActiveFlg);
		float start = Time.time;

		// ボスは 30 秒で現れ、数秒歩いてから HP ゲージが満ちて戦闘になる
		Fight(() => Proc.bossBattleFlg);
		Assert.InRange(Time.time - start, 32f, 40f);
		int hits = Result.perfect + Result.nice;
		Assert.True(hits > 5);
		Assert.Equal(Result.maxCombo, hits);
		Assert.True(Result.money >= hits * 8);
		Player.Wait(0.2f);
		Assert.Equal(1000f, Proc.bossHPBar.value);

		Fight(() => false);
		Assert.Equal(AdventureBattleProc.ADV_PROC_STATUS.CLEAR, Proc.proc_status);
		Assert.Equal(0f, Proc.bossHPBar.value);
		// ボスの HP 1000 を一撃では削れない
		Assert.True(Result.perfect + Result.nice - hits > 5);
		Assert.True(Result.money >= hits * 8 + 450);
	}
}
