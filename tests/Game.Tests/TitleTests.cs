/*
 * Checks the title scene. The splash and start filter clear, the Start image then keeps changing
 * alpha, and Transfer opens its window. On launch the present popup comes first, then the news
 * window. After prefs are saved and the game restarts, the news does not appear again.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void SplashFadesIntoTheBlinkingStartAndTransferOpensItsWindow()
	{
		Player.Launch();
		// At 9 the splash is still up, and 2.5 later it and the filter are gone.
		Player.Wait(9);
		Assert.NotNull(GameObject.Find("Canvas/Splash(Clone)"));
		Assert.NotNull(GameObject.Find("StartFilter"));

		Player.Wait(2.5f);
		Assert.Null(GameObject.Find("Splash(Clone)"));
		Assert.Null(GameObject.Find("StartFilter"));
		Image start = GameObject.Find("Start").GetComponent<Image>();
		float alpha = start.color.a;
		Player.Wait(0.5f);
		// Two alpha reads half a unit apart must differ, which detects the blinking.
		Assert.NotEqual(alpha, start.color.a);

		Player.Tap("Transfer");
		Assert.NotNull(GameObject.Find("TransferWindow(Clone)"));
	}

	[Fact]
	public void ThePresentPopupThenTheNewsComeFromTheServerAndTheNewsShowsOnce()
	{
		Player.Launch();
		Assert.True(Player.WaitFor(() => GameObject.Find("PresentWindow(Clone)") != null));
		Player.Tap("PresentWindow(Clone)/CloseButton");
		Assert.True(Player.WaitFor(() => GameObject.Find("TitleInfoPlace/TitleInfoWindow/closeButtonSet1") != null));
		Assert.Equal("ポケットガール2へようこそ！", GameObject.Find("TitleInfoWindow/InfoText").GetComponent<Text>().text.Trim());
		Player.Tap("closeButtonSet1/CloseButton");
		Player.Wait(0.1f);
		Assert.Null(GameObject.Find("TitleInfoWindow"));

		// Writes the preferences to disk before the restart, so whatever the first run stored is
		// present on the second launch.
		PlayerPrefs.Save();
		Restart();
		Player.Launch();
		Assert.True(Player.WaitFor(() => GameObject.Find("PresentWindow(Clone)") != null));
		Player.Tap("PresentWindow(Clone)/CloseButton");
		// The news must not appear within a bound of 1 after the popup closes.
		Assert.False(Player.WaitFor(() => GameObject.Find("TitleInfoWindow") != null, 1));
	}
}
