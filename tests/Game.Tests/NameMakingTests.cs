/*
 * Drives the name-entry scene through the test player. A name accepted there is stored on the
 * active girl and the login bonus scene follows. The empty, one-character, space-padded
 * one-character and eleven-character names each open an error window and leave both the scene and
 * the stored name unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class NameMakingTests : GameTest
{
	/// <summary>
	/// Loads the scene directly after launch, then waits longer so the input field exists before
	/// typing starts.
	/// </summary>
	static void LaunchNameMaking()
	{
		Player.Launch();
		Player.Wait(0.1f);
		SceneManager.LoadScene("NameMaking");
		Player.Wait(1.5f);
	}

	[Fact]
	public void TheNameIsKeptInTheGirlAndTheLoginBonusFollows()
	{
		LaunchNameMaking();
		Player.Type("nameInputField", "ハナ");
		Player.Tap("NextButton");
		Assert.True(Player.WaitFor(() => SceneManager.GetActiveScene().name == "LoginBonus", 1));
		Assert.Equal("ハナ", Data.activeGirl.name);
	}

	[Fact]
	public void ANameOutsideTwoToTenCharactersShowsTheErrorWindow()
	{
		LaunchNameMaking();
		// Each rejected name must open the window, and its Yes button must close it, so every
		// round starts with no window.
		foreach (string name in new[] { "", "ア", "  ア  ", "アイウエオカキクケコサ" })
		{
			Player.Type("nameInputField", name);
			Player.Tap("NextButton");
			Assert.NotNull(GameObject.Find("Canvas/NameErrorWindow"));
			Player.Tap("NameErrorWindow/YesButton");
			Assert.Null(GameObject.Find("NameErrorWindow"));
		}
		Player.Wait(1);
		Assert.Equal("NameMaking", SceneManager.GetActiveScene().name);
		// None of the rejected rounds wrote a name.
		Assert.Equal("", Data.activeGirl.name);

		// Ten characters is the longest name accepted.
		Player.Type("nameInputField", "アイウエオカキクケコ");
		Player.Tap("NextButton");
		Assert.True(Player.WaitFor(() => SceneManager.GetActiveScene().name == "LoginBonus", 1));
		Assert.Equal("アイウエオカキクケコ", Data.activeGirl.name);
	}
}
