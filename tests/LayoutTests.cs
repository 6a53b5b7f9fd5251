/*
 * Checks what levels and the menu draw over time and space: hint countdowns in the hinted levels,
 * that every rect on the picker and level grid fits the screen, and that the loading bar widens
 * while a level loads.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LayoutTests : Play
{
	[Fact]
	public void EachHintCountsDownFromItsDurationToZero()
	{
		foreach ((int level, int seconds) in new[] { (4, 5), (6, 5), (8, 5), (9, 5), (11, 5), (12, 5), (13, 8), (15, 10) })
		{
			Load("Level " + level);
			Assert.True(Drawn("(" + seconds + ")"), "Level " + level);
			// For a 5-second hint this waits 4.6 s, just before the end, where the label must read
			// (0); Invariant keeps a decimal point whatever the culture.
			Run(FormattableString.Invariant($"wait {seconds - 0.4}"));
			Assert.True(Drawn("(0)"), "Level " + level);
			// Another 0.5 s passes the full duration, so no Label may be drawn at all.
			Run("wait 0.5");
			Assert.DoesNotContain(GUI.drawn, d => d.kind == "Label");
		}
	}

	/// <summary>
	/// A rect passes only if it lies wholly within 0..Screen.width by 0..Screen.height; the failing
	/// entry's ToString names it in the message.
	/// </summary>
	static void AssertOnScreen() => Assert.All(GUI.drawn, d => Assert.True(d.rect.x >= 0 && d.rect.y >= 0 && d.rect.x + d.rect.width <= Screen.width && d.rect.y + d.rect.height <= Screen.height, d.ToString()));

	[Fact]
	public void PickerAndLevelGridLieOnTheLandscapeScreen()
	{
		// Level 1 needs no key; storing 1 for levels 2 to 15 unlocks every other grid button.
		for (int n = 2; n <= 15; n++)
			PlayerPrefs.SetInt("Level " + n, 1);
		RestartAccepted();
		Rect start = GUI.drawn.Single(d => d.content == "startGameBtn").rect;
		Tap("startGameBtn");
		AssertOnScreen();
		// The back button must take exactly the rect the start button had.
		Assert.Equal(start, GUI.drawn.Single(d => d.content == "backBtn").rect);
		Tap("backBtn");

		for (int n = 1; n <= 15; n++)
		{
			OpenLevelGrid();
			AssertOnScreen();
			Tap("level" + n + "Btn");
			Run("wait 1");
			Assert.Equal("Level " + n, Application.loadedLevelName);
			Load("mainMenu");
		}
	}

	[Fact]
	public void LoadingBarGrowsWithTheLoad()
	{
		RestartAccepted();
		OpenLevelGrid();
		Tap("level1Btn");
		float width = GUI.drawn.Single(d => d.content == "progressBar").rect.width;
		Run("wait 0.1");
		float later = GUI.drawn.Single(d => d.content == "progressBar").rect.width;
		// These bounds require the first width to be positive and at least one pixel short of the
		// later one, which stays below the screen width.
		Assert.InRange(width, 1, later - 1);
		Assert.InRange(later, width + 1, Screen.width - 1);
	}
}
