/*
 * Drives the LoginBonus scene after Launch has loaded the save, checking the daily grant and which
 * reward each login day gives. The login count and the last login date are set directly on Data to
 * reach later days, and a Restart followed by a second Launch shows that the same day grants
 * nothing more.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoginBonusTests : GameTest
{
	static void LoadLoginBonus()
	{
		SceneManager.LoadScene("LoginBonus");
		Player.Wait(0.1f);
	}

	[Fact]
	public void TheDaysBonusIsGrantedOnceADay()
	{
		Player.Launch();
		Player.Wait(0.1f);
		LoadLoginBonus();
		// The first login raises the count from 0 to 1, gives 5 crystals and records today.
		Assert.True(Player.WaitFor(() => Data.loginCount == 1, 10));
		Assert.Equal(5, Data.crystal);
		Assert.Equal(DateTime.Today, Data.loginLastDate);
		Assert.Contains("getTxt: 1日目 5個 プレゼント！", Player.Show());
		Player.Tap("LoginBonusButton");
		Assert.Contains("getTxt: 明日は 1000G プレゼント！", Player.Show());
		Player.Tap("LoginBonusButton");
		Assert.Equal("GameMain", SceneManager.GetActiveScene().name);

		Restart();
		Player.Launch();
		Player.Wait(0.1f);
		LoadLoginBonus();
		// On the same day the scene passes straight on to GameMain without granting anything.
		Assert.Equal("GameMain", SceneManager.GetActiveScene().name);
		Assert.Equal(1, Data.loginCount);
		Assert.Equal(5, Data.crystal);
	}

	[Fact]
	public void LaterDaysGrantMoneyAndClothTicketsFromTheirRows()
	{
		Player.Launch();
		Player.Wait(0.1f);
		int money = Data.money;

		// 6日目: 二段目へ回り込むマス、チケット
		Data.loginCount = 5;
		LoadLoginBonus();
		Assert.True(Player.WaitFor(() => Data.loginCount == 6, 10));
		Assert.Equal(1, Data.clothTicket);

		// 11日目: 二枚目のカレンダー、ゴールド
		Data.loginCount = 10;
		// The earlier grant set the date to today, so it is moved back a day to let the day 11
		// grant happen in the same run.
		Data.loginLastDate = DateTime.Today.AddDays(-1);
		LoadLoginBonus();
		Assert.True(Player.WaitFor(() => Data.loginCount == 11, 10));
		Assert.Equal(money + 1000, Data.money);
		Assert.Equal("1000G\r\n11日目", GameObject.Find("LoginBonus0/Text").GetComponent<Text>().text);
	}
}
