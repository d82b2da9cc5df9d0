/*
 * xUnit tests that drive the player's car in Level 1. Each starts a race through Play, holds a
 * touch or sets Input state, and steps Engine by frames or by seconds. It then checks the player
 * car's script, the drawn labels, the saved PlayerPrefs and the lines Engine logged.
 */
using System;
using UnityEngine;
using Xunit;

public class DrivingTests
{
	[Fact]
	public void HeldRightTouchDrivesThroughTheCheckpointsToAWin()
	{
		Play.Race(() => PlayerPrefs.SetInt("RacesWon", 4));
		GoogleGPGS.Instance().Login();
		Play.Touch(1000);
		// Stops once the player's car object is no longer active; the 3000-frame cap keeps a car
		// that never gets there from looping forever.
		for (int frame = 0; frame < 3000 && Engine.Find("Auto").activeInHierarchy; frame++)
			Engine.Frame();
		Engine.Frame();
		// Eight is the number of checkpoints Level1 builds.
		Assert.Equal(8, Play.Player.currentPathObj);
		Assert.Equal(new[] { "YOU CAME FIRST. CONGRATULATIONS!" }, Play.Labels("titleTextStyle"));
		Assert.Equal(400, PlayerPrefs.GetInt("TotalCoins"));
		// RacesWon was seeded at 4, so this win makes 5.
		Assert.Equal(5, PlayerPrefs.GetInt("RacesWon"));
		Assert.True(Play.Said("Play Games: score LEADERBOARD_RACES_WON_ID 5"));
		Assert.True(Play.Said("Play Games: unlocked ACHIEVEMENT_5_WINS_ID"));
		Assert.True(Play.Said("Play Games: score LEADERBOARD_COINS_EARNED_ID 400"));
		Play.Click("playAgainButtonStyle");
		Assert.True(Play.Said("Scene: Level 1"));
	}

	[Fact]
	public void LeftTouchBrakesWithTheBackLightThenReversesAndReleaseRollsToAStop()
	{
		Play.Race();
		Play.Touch(1000);
		Engine.Run(3);
		float speed = Play.Player.currentSpeed;
		Assert.InRange(speed, 30, 60);
		Play.Touch(100);
		Engine.Run(0.1f);
		Assert.True(Engine.Find("Back Light").activeInHierarchy);
		Assert.True(Play.Player.currentSpeed < speed);
		Engine.Run(5);
		Assert.InRange(Play.Player.currentSpeed, -51, -49);
		Assert.False(Engine.Find("Back Light").activeInHierarchy);
		Input.touches = new Touch[0];
		Engine.Run(5);
		Assert.Equal(0, Play.Player.currentSpeed);
	}

	[Fact]
	public void TiltSteersTheFrontWheels()
	{
		Play.Race();
		Play.Touch(1000);
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Engine.Run(3);
		Assert.Equal(7.5f, Play.Player.wheelFL.steerAngle);
		// The car starts at x 0, so ending past x 1 shows the tilt turned it toward positive x.
		Assert.True(Play.Player.transform.position.x > 1);
	}

	[Fact]
	public void HigherSavedSpeedLevelGivesAHigherTopSpeed()
	{
		Func<int, float> topSpeedAt = level =>
		{
			Play.Race(() => PlayerPrefs.SetInt("speed", level));
			Play.Touch(1000);
			float top = 0;
			for (int frame = 0; frame < 750; frame++)
			{
				Engine.Frame();
				top = Math.Max(top, Play.Player.currentSpeed);
			}
			return top;
		};
		Assert.InRange(topSpeedAt(3), 134, 137);
		Assert.InRange(topSpeedAt(10), 178, 182);
		Assert.InRange(Play.Player.audio.pitch, 2.9f, 3.1f);
	}
}
