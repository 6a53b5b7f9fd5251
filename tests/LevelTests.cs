/*
 * Loads single levels and checks what starting, driving, parking, pausing and camera switching do
 * to time, sound, wheel colliders, saved prefs and the lines printed for ads and the leaderboard
 * service.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void LevelStartRunsTimeAndSoundRequestsAnAdAndFindsItsLeaderboard()
	{
		// timeScale is zeroed first so the check after loading shows that starting a level sets it
		// back to 1.
		Time.timeScale = 0;
		GameVars.isLoggedIn = true;
		Assert.Contains("AdMob: interstitial requested", Load("Level 7"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get<AudioSource>("midPoint").mute);
		Assert.Equal("LEADERBOARD_ID_LEVEL_7", Get<ingameGUI>("GUI").leaderBoardID);

		// Logged out, the GUI gets no leaderboard ID, so no score can be posted for the level.
		GameVars.isLoggedIn = false;
		Load("Level 8");
		Assert.Null(Get<ingameGUI>("GUI").leaderBoardID);
	}

	[Fact]
	public void OnlyTheHintLevelsShowAHint()
	{
		// Level 1 is hinted here but has no entry in the countdown test's list.
		int[] hinted = { 1, 4, 6, 8, 9, 11, 12, 13, 15 };
		for (int n = 1; n <= 15; n++)
		{
			Load("Level " + n);
			Assert.Equal(hinted.Contains(n), GUI.drawn.Any(d => d.kind == "Label"));
		}
	}

	[Fact]
	public void CameraButtonSwitchesToTheCabCameraWithMirrorsAndBack()
	{
		Load("Level 2");
		Tap("Camera");
		Assert.True(GameObject.Find("HeadCamera").activeSelf);
		Assert.NotNull(GameObject.Find("Mirrors"));
		Assert.NotNull(GameObject.Find("MirrorsT"));
		Tap("Camera");
		Assert.NotNull(Camera.main);
		Assert.Null(GameObject.Find("HeadCamera"));
		Assert.Null(GameObject.Find("Mirrors"));
	}

	[Fact]
	public void DrivingTakesRpmFromTheWheelsShiftsGearsAndSteers()
	{
		Load("Level 2");
		DriveScript drive = Get<DriveScript>("Tractor");
		Run("hold 1223 610", "wheels 500");
		Assert.Equal(2000, drive.EngineRPM, 1);
		Assert.Equal(0, drive.CurrentGear);
		Assert.Equal(-150, drive.BackLeftWheel.motorTorque, 1);
		// The emission follows (-RPM / 3000 + 6) * 2: at 2000 RPM that is (-0.667 + 6) * 2 ≈
		// 10.667.
		Assert.Equal((-2000f / 3000 + 6) * 2, drive.exhaustParticle.emissionRate, 3);

		// Doubling wheel speed to 1000 shifts up to gear 2, where the RPM reads 2000 again and
		// back torque doubles to -300.
		Run("wheels 1000", "wait 0.1");
		Assert.Equal(2, drive.CurrentGear);
		Assert.Equal(2000, drive.EngineRPM, 1);
		Assert.Equal(-300, drive.BackRightWheel.motorTorque, 1);

		Run("hold 300 620", "wait 0.1");
		Assert.Equal(30, drive.FrontLeftWheel.steerAngle, 1);
		Assert.Equal(30, drive.FrontRightWheel.steerAngle, 1);
		Run("release", "wait 0.1");
		Assert.Equal(0, drive.FrontLeftWheel.steerAngle);

		Transform wheel = GameObject.Find("FrontLeftWheel").transform;
		// The wheel object sits at height 0.5 and turns over time, separately from the collider
		// values above.
		Assert.Equal(0.5f, wheel.position.y, 3);
		Quaternion before = wheel.rotation;
		Run("wait 0.1");
		Assert.NotEqual(before, wheel.rotation);
	}

	[Fact]
	public void ParkingUnloadsThenCompletesTheLevelOnce()
	{
		GameVars.isLoggedIn = true;
		Load("Level 1");
		Run("enter Trailer Hitch");
		Assert.DoesNotContain(GUI.drawn, d => d.kind == "Label");
		// Corner3 is left before Corner4 is entered, so the trailer must not unload: all four
		// corners have to be inside at the same time.
		Run("enter UnloadingPlace Corner1", "enter UnloadingPlace Corner2", "enter UnloadingPlace Corner3", "exit UnloadingPlace Corner3", "enter UnloadingPlace Corner4");
		Assert.False(Get<wagonEmptyScript>("Trailer").unloadNow);
		// Re-entering Corner3 completes the set; 4.5 s is too soon, and the extra second below
		// finishes the level with a stored time of 5.
		Run("enter UnloadingPlace Corner3", "wait 4.5");
		Assert.False(Drawn("WELL DONE!"));

		string said = Run("wait 1");
		Assert.True(Drawn("WELL DONE!"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level 2"));
		Assert.Equal(5, PlayerPrefs.GetInt("Level 1 time"));
		Assert.Contains("AdMob: interstitial displayed", said);
		Assert.Contains("Social: score 5 to LEADERBOARD_ID_LEVEL_1", said);
		Assert.Contains("Social: achievement ACHIEVEMENT_ID_LEVEL_1", said);

		Tap("refreshBtn");
		// Refresh resets the trailer's own timeScale to 1, which is the scale the wagon's unload
		// timer advances by.
		Assert.Equal(1, Get<wagonEmptyScript>("Trailer").timeScale);
		// The repeat parks in the same 5 s, so the screen reports it as the best time.
		Run("wait 2", "enter UnloadingPlace Corner1", "enter UnloadingPlace Corner2", "enter UnloadingPlace Corner3", "enter UnloadingPlace Corner4", "wait 5.5");
		Assert.True(Drawn("Best time: 5 seconds!"));
		Tap("nextLvlBtn");
		Assert.Equal("Level 2", Application.loadedLevelName);
	}

	[Fact]
	public void PauseStopsTimeAndResumes()
	{
		Load("Level 3");
		Tap("pauseBtn");
		// timeSinceLevelLoad staying equal across a one-second wait shows that pause freezes game
		// time.
		float paused = Time.timeSinceLevelLoad;
		Run("wait 1");
		Assert.True(Drawn("PAUSED"));
		Assert.Equal(paused, Time.timeSinceLevelLoad);
		Assert.True(Get<AudioSource>("midPoint").mute);

		Tap("continueBtn");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Drawn("PAUSED"));
		Assert.False(Get<AudioSource>("midPoint").mute);

		Tap("pauseBtn");
		Tap("refreshBtn");
		Assert.Equal("Level 3", Application.loadedLevelName);
		// Refresh from the pause screen reloads Level 3, so time since load starts again near
		// zero.
		Assert.True(Time.timeSinceLevelLoad < 0.1f);
	}
}
