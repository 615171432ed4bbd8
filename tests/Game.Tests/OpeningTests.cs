/*
 * Plays the opening scene and records each story text as it appears, until name making loads. The
 * recorded texts must match the opening data rows in order, and the opened flag must be set.
 * Skipping must reach the same scene and set the same flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class OpeningTests : GameTest
{
	static void LaunchOpening()
	{
		Player.Launch();
		Player.Wait(0.1f);
		SceneManager.LoadScene("Opening");
		Player.Wait(0.1f);
	}

	[Fact]
	public void TheStoryRowsPlayInTurnThenNameMakingFollows()
	{
		LaunchOpening();
		Text text = GameObject.Find("openingText").GetComponent<Text>();
		List<string> shown = new List<string>();
		Assert.True(Player.WaitFor(() =>
		{
			// Adds the text only when it is non-empty and differs from the last entry, so a row
			// that stays on screen over many polls counts once.
			if (text.text != "" && (shown.Count == 0 || shown[shown.Count - 1] != text.text)) shown.Add(text.text);
			return SceneManager.GetActiveScene().name == "NameMaking";
		}, 200));

		List<string> rows = new List<string>();
		foreach (OpeningData.Param row in Build.Data<OpeningData>().sheets[0].list) rows.Add(row.Story);
		Assert.Equal(rows, shown);
		Assert.True(Data.openinged);
	}

	[Fact]
	public void SkipGoesToNameMaking()
	{
		LaunchOpening();
		Player.Wait(5);
		Player.Tap("SkipButton");
		Assert.Equal("NameMaking", SceneManager.GetActiveScene().name);
		Assert.True(Data.openinged);
	}
}
