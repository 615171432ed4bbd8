/*
 * Checks what GameMain shows right after StartMain: a new girl's screen, the adventure cooldown,
 * and when the tutorial starts. One test restarts and reads the save from disk to prove that the
 * girl's name was written.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameMainTests : GameTest
{
	[Fact]
	public void MainScreenComesUpForANewGirl()
	{
		StartMain(data => data.activeGirl.name = "ハナ");

		AudioSource bgm = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<AudioSource>();
		Assert.True(bgm.isPlaying);
		Assert.EndsWith("/MAIN", bgm.clip.name);
		GameObject chara = GameObject.Find("CharactorSet/chara");
		Assert.Equal("Chara/body/chara0body_full", chara.GetComponent<CharactorTap>().charactorBaseBody.sprite.texture.name);
		// A new save shows the tutorial's skip prompt and the info button's badge.
		Assert.True(GameObject.Find("TutorialSet/tutoSkipWindow").activeSelf);
		Assert.True(GameObject.Find("btnInfo/patch").activeSelf);
		Assert.Equal("Event/BackGround/bg_home_0", GameObject.Find("background/bg").GetComponent<Image>().sprite.texture.name);
		Assert.Null(GameObject.Find("gameFirstFilter"));
		Assert.False(GameObject.Find("AdventureButton/advTime").GetComponent<Text>().enabled);
		Assert.True(GameObject.Find("AdventureButton").GetComponent<Button>().enabled);

		// A new game starts in the first month of year 1500 with 100 money and zeros elsewhere.
		Assert.Equal("1500年\r\n" + Constant.WORD_MONTH[0], TextOf("ymd"));
		Assert.Equal("ハナ", TextOf("girlsName"));
		Assert.Equal("0", TextOf("crystal"));
		Assert.Equal("100", TextOf("money"));
		Assert.Equal("0", TextOf("favorite"));
		Assert.Equal("0", TextOf("renown"));

		// 保存されたのは名前の入った娘
		Restart();
		// Restart clears all objects, so a GameData with its FileController is built by hand and
		// Load reads the saved file.
		GameObject go = new GameObject("GameData");
		go.AddComponent<FileController>();
		GameData saved = go.AddComponent<GameData>();
		saved.Load();
		Assert.Equal("ハナ", saved.activeGirl.name);
	}

	[Fact]
	public void AdventureWaitsForTheServersChargeTimeAfterTheLastAdventure()
	{
		// The last adventure was 60 s ago, so the timer is shown and the button stays disabled
		// while the charge time runs.
		StartMain(data => data.advLastDate = DateTime.Now.AddSeconds(-60));

		Text timer = GameObject.Find("AdventureButton/advTime").GetComponent<Text>();
		Assert.True(timer.enabled);
		Assert.False(GameObject.Find("AdventureButton").GetComponent<Button>().enabled);
		// adv_time.txt: 600 秒、冒険から 1 分ほどたったので残り 8 分台
		Assert.StartsWith("0 8", timer.text);
	}

	[Fact]
	public void TutorialStartsOnlyForANewSaveOrGoesOnAtTheAdventure()
	{
		// With firstFlg cleared there is no skip prompt, and after 5 s the tutorial shows row 6 of
		// the tutorial message sheet.
		StartMain(data => data.saveData.firstFlg = false);
		Assert.Null(GameObject.Find("TutorialSet/tutoSkipWindow"));
		Player.Wait(5);
		Assert.Equal(Build.Data<TutorialMessageData>().sheets[0].list[6].message, TextOf("TutorialSet/messageBox/messageText"));

		Restart();
		// Clearing only tutoFlg_adv leaves no Tutorial-tagged object at all.
		StartMain(data => data.saveData.tutoFlg_adv = false);
		Assert.Null(GameObject.FindGameObjectWithTag("Tutorial"));
	}
}
