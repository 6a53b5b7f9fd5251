/*
 * Drives the main menu from a fresh start: the privacy notice, the services started once it is
 * accepted, the menu's outbound buttons, the tractor picker and the level grid's locks.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void AcceptingTheNoticeShowsTheMenuStartsTheServicesAndIsRemembered()
	{
		Assert.True(Drawn("Privacy notice. Accept: press MainMenu acceptPolicy. Learn more: press MainMenu leanMorePolicy."));
		// Learn-more only opens the policy page; the notice stays until accept is pressed.
		Assert.Contains("OpenURL http://www.example-games.example/privacy-policy.html", Run("press MainMenu leanMorePolicy"));

		// Accepting starts the ad services, activates and signs in to the game service, hides the
		// notice and stores 1 under acceptPolicy.
		string said = Run("press MainMenu acceptPolicy");
		Assert.Contains("Unity Ads: initialised", said);
		Assert.Contains("Chartboost: interstitial", said);
		Assert.Contains("Google Play Games: activated", said);
		Assert.Contains("Google Play Games: signed in", said);
		Assert.True(GameVars.isLoggedIn);
		Assert.True(Drawn("startGameBtn"));
		Assert.Null(GameObject.Find("PrivacyNotice"));
		Assert.Equal(1, PlayerPrefs.GetInt("acceptPolicy"));

		// Restart keeps the PlayerPrefs file, so the stored acceptance skips the notice after one
		// frame.
		Restart();
		Run("wait 0.1");
		Assert.True(Drawn("startGameBtn"));
		Assert.Null(GameObject.Find("PrivacyNotice"));
	}

	[Fact]
	public void MenuButtonsRateSignInShowLeaderboardsAndStart()
	{
		RestartAccepted();
		Assert.Contains("OpenURL market://details?id=", Tap("rateGameBtn"));
		Assert.Contains("OpenURL https://www.facebook.com/", Tap("sfbIcon"));
		// The first leaderboard tap only signs in; the second tap shows the leaderboards.
		string said = Tap("leaderBoardBtn");
		Assert.Contains("signed in", said);
		Assert.DoesNotContain("show leaderboards", said);
		Assert.Contains("Social: show leaderboards", Tap("leaderBoardBtn"));
		Assert.Contains("Select your tractor", Tap("startGameBtn"));
	}

	[Fact]
	public void TractorPickerTakesOnlyTapsOnATractor()
	{
		RestartAccepted();
		Tap("startGameBtn");
		// A tap at 640 200 hits no tractor, so no colour is chosen and the prompt stays on screen.
		Run("tap 640 200");
		Assert.Null(GameVars.tractorColor);
		Assert.True(Drawn("Select your tractor by clicking on it :)"));
		Tap("backBtn");
		Assert.True(Drawn("startGameBtn"));

		// OpenLevelGrid taps 320 300, which selects Red and opens the grid; 960 300 selects Blue.
		OpenLevelGrid();
		Assert.Equal("Red", GameVars.tractorColor);
		Assert.True(Drawn("level1Btn"));
		Tap("backBtn");
		Tap("startGameBtn");
		Run("tap 960 300");
		Assert.Equal("Blue", GameVars.tractorColor);
	}

	[Fact]
	public void LevelGridLoadsOnlyUnlockedLevels()
	{
		// Only Level 3 is unlocked, so level 2 is drawn as a locked button that loads nothing and
		// shows no progress bar.
		PlayerPrefs.SetInt("Level 3", 1);
		RestartAccepted();
		OpenLevelGrid();
		Assert.False(Drawn("level2Btn"));
		Tap("levelLockedBtn");
		Run("wait 1");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.False(Drawn("progressBar"));

		Tap("level3Btn");
		Assert.True(Drawn("progressBar"));
		Run("wait 1");
		Assert.Equal("Level 3", Application.loadedLevelName);

		Load("mainMenu");
		OpenLevelGrid();
		Tap("backBtn");
		Assert.True(Drawn("startGameBtn"));
	}
}
