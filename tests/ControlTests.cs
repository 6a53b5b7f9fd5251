/*
 * Drives Level 2 through Play's command engine and reads wheel colliders to check the pedals, the
 * gear toggle and the brake. It then checks the fail screen: time freezes, every third failure
 * prints an ad line, overview returns to the menu, and skip plays a video and unlocks the next
 * level.
 */
using UnityEngine;
using Xunit;

public class ControlTests : Play
{
	[Fact]
	public void PedalsDriveForwardAndAfterTheTransmissionControlInReverseAndBrake()
	{
		Load("Level 2");
		DriveScript drive = Get<DriveScript>("Tractor");
		// Holding the pedal before any gear tap gives -150 on both back wheels.
		Run("hold 1223 610", "wait 0.1");
		Assert.Equal(-150, drive.BackLeftWheel.motorTorque, 1);
		Assert.Equal(-150, drive.BackRightWheel.motorTorque, 1);
		Run("release", "wait 0.1");
		Assert.Equal(0, drive.BackLeftWheel.motorTorque);

		// The tap at 1226 263 toggles the transmission, so the same pedal hold now yields +150.
		Run("tap 1226 263", "hold 1223 610", "wait 0.1");
		Assert.Equal(150, drive.BackLeftWheel.motorTorque, 1);

		// The pedal is released first, so motor torque is back at 0 while all four wheels carry
		// drive.BrakeTorque.
		Run("release", "hold 1107 641", "wait 0.1");
		Assert.Equal(0, drive.BackLeftWheel.motorTorque);
		foreach (WheelCollider wheel in new[] { drive.FrontLeftWheel, drive.FrontRightWheel, drive.BackLeftWheel, drive.BackRightWheel })
			Assert.Equal(drive.BrakeTorque, wheel.brakeTorque);
		Run("release", "wait 0.1");
		Assert.Equal(0, drive.FrontLeftWheel.brakeTorque);
	}

	[Fact]
	public void CrashFailsTheLevelEveryThirdFailureShowsAnAdAndSkipPlaysAVideo()
	{
		Load("Level 2");
		for (int failure = 1; failure <= 3; failure++)
		{
			string said = Run("hit Tractor");
			Assert.True(Drawn("YOU FAILED!"));
			Assert.Equal(0, Time.timeScale);
			// failure == 3 is true only on the third pass, so the ad line must be printed then and
			// never on passes one and two.
			Assert.Equal(failure == 3, said.Contains("Unity Ads: shows"));
			Tap("refreshBtn");
			Assert.False(Drawn("YOU FAILED!"));
			Assert.Equal(1, Time.timeScale);
		}
		Run("hit Tractor");
		Tap("overviewBtn");
		Assert.Equal("mainMenu", Application.loadedLevelName);

		Load("Level 2");
		Run("hit Tractor");
		// The skip unlocks Level 3 by storing 1 under its name, which is the key the level grid
		// reads.
		Assert.Contains("Unity Ads: shows rewardedVideo", Tap("skipLvlBtn"));
		Assert.Equal("Level 3", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Level 3"));
	}
}
