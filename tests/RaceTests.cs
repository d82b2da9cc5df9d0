/*
 * xUnit tests of the Level 1 race. They seed PlayerPrefs, start the scene through Play and move
 * the player with Play.ToCheckpoint or by setting its position. Rivals' progress is faked by
 * sending ReportAI1Checkpoint and the like to TopBar. Engine is stepped in frames or seconds, then
 * coins, stats, labels, buttons, PlayerPrefs and Engine's log are checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	[Fact]
	public void SavedLevelsBecomeThePlayersStatsAndRivalsAreRolledBelowThem()
	{
		Play.Begin("Level 1");
		// With nothing saved, the speed level is written back as 3 and the top speed is 135.
		Assert.Equal(135, Play.Player.topSpeed);
		Assert.Equal(3, PlayerPrefs.GetInt("speed"));
		Play.Begin("Level 1", () =>
		{
			PlayerPrefs.SetInt("speed", 5);
			PlayerPrefs.SetInt("acceleration", 4);
			PlayerPrefs.SetInt("handling", 3);
		});
		var car = Play.Player;
		Assert.Equal(147.86f, car.topSpeed, 2);
		Assert.Equal(22.5f, car.maxTorque, 2);
		Assert.Equal(18.34f, car.maxSteer, 2);
		for (int n = 1; n <= 4; n++)
		{
			// Each upper bound is the player's stat plus a margin: 147.86 + 15 = 162.86 for top
			// speed, 22.5 + 5 = 27.5 for torque, and steer no higher than the player's 18.34.
			Assert.InRange(Play.Rival(n).topSpeed, 90, 162.86f);
			Assert.InRange(Play.Rival(n).maxTorque, 20, 27.5f);
			Assert.InRange(Play.Rival(n).maxSteer, 15, 18.34f);
		}
	}

	[Fact]
	public void FirstRaceShowsTheThreeInstructionsAndLaterRacesDoNot()
	{
		Play.Begin("Level 1");
		Assert.Equal(new[] { "TAP ON THE RIGHT SIDE TO ACCELERATE" }, Play.Labels("messageStyle"));
		Engine.Run(4.1f);
		Assert.Equal(new[] { "TAP ON THE LEFT SIDE TO BRAKE/REVERSE" }, Play.Labels("messageStyle"));
		Engine.Run(4);
		Assert.Equal(new[] { "TILT THE DEVICE TO STEER" }, Play.Labels("messageStyle"));
		Engine.Run(4);
		Assert.Empty(Play.Labels("messageStyle"));
		// A reload counts as a later race, so no instruction is drawn.
		Engine.Load("Level 1");
		Engine.Frame();
		Assert.Empty(Play.Labels("messageStyle"));
	}

	[Fact]
	public void CheckpointsPayFiftyCoinsDividedByThePositionOnTheTopBar()
	{
		Play.Race();
		Play.ToCheckpoint(1);
		var bar = Engine.Find("TopBar");
		bar.SendMessage("ReportAI1Checkpoint", 3);
		bar.SendMessage("ReportAI3Checkpoint", 2);
		Play.ToCheckpoint(2);
		Assert.Equal(100, Play.Player.coinsEarned);
		Play.ToCheckpoint(3);
		Assert.Equal(116, Play.Player.coinsEarned);
		// The second label is the place out of five: the player plus Level1's four rivals.
		Assert.Equal(new[] { "116", "2/5" }, Play.Labels("coinsLabelStyle"));
	}

	[Fact]
	public void OffTheRoadTheWarningShowsAfterTwoSecondsAndCoinsGoAfterFour()
	{
		Play.Race();
		var car = Play.Player;
		car.coinsEarned = 500;
		// x 100 lies outside the road, which Level1 spans from x -30 to 30.
		car.transform.position = new Vector3(100, 0.5f, 0);
		Engine.Run(1.9f);
		Assert.Empty(Play.Labels("messageStyle"));
		Engine.Run(0.2f);
		Assert.Single(Play.Labels("messageStyle"));
		Engine.Run(1.8f);
		Assert.Equal(500, car.coinsEarned);
		Engine.Run(1.1f);
		Assert.InRange(car.coinsEarned, 440, 460);
		car.transform.position = new Vector3(0, 0.5f, 0);
		Engine.Frame();
		Assert.Empty(Play.Labels("messageStyle"));
	}

	[Fact]
	public void SevenSecondsAfterACheckpointThePlayerIsResetToTheNextWithAMessage()
	{
		Play.Race();
		Play.ToCheckpoint(1);
		Engine.Run(6.9f);
		Assert.Equal(1, Play.Player.currentPathObj);
		Engine.Run(0.2f);
		Assert.Equal(2, Play.Player.currentPathObj);
		// Level1 puts checkpoint 2 at z 200, so the reset moves the car there.
		Assert.Equal(200, Play.Player.transform.position.z, 1);
		Assert.Single(Play.Labels("messageStyle"));
		Engine.Run(2);
		Assert.Empty(Play.Labels("messageStyle"));
	}

	[Fact]
	public void HittingARivalPaysCoinsChantsAndTheFifthHitPostsToFacebookOnce()
	{
		Play.Race();
		Play.Player.coinsEarned = 0;
		FB.IsLoggedIn = true;
		GoogleGPGS.Instance().Login();
		var rival = Play.Rival(1);
		// Made active so Physics.Live sees its box, with its script disabled so that only the test
		// places it between hits.
		rival.gameObject.SetActive(true);
		rival.enabled = false;
		for (int hit = 1; hit <= 6; hit++)
		{
			// At (1, 0.5, 1) its box overlaps the player's at the start: x 0.2 to 1.8 against -0.8
			// to 0.8, and z -0.4 to 2.4 against -1.4 to 1.4. Moving it to x 20 ends the overlap,
			// so each hit begins with a fresh Enter.
			rival.transform.position = new Vector3(1, 0.5f, 1);
			Engine.Frame();
			rival.transform.position = new Vector3(20, 0.5f, 0);
			if (hit == 1)
			{
				Assert.Equal(16, Play.Player.coinsEarned);
				Assert.NotNull(Engine.Find("Player Chant(Clone)"));
			}
			Engine.Run(5.1f);
		}
		Assert.Equal(new[] { "<ACHIEVEMENT_ID_FIRST_HIT>", "<ACHIEVEMENT_ID_FIRST_HIT>", "<ACHIEVEMENT_ID_FIRST_HIT>", "<ACHIEVEMENT_ID_FIRST_HIT>", "<ACHIEVEMENT_ID_DASHING_MAMA>", "<ACHIEVEMENT_ID_DASHING_MAMA>" }, GoogleGPGS.Instance().achievements);
		Assert.Single(Engine.Said, l => l.StartsWith("Facebook: POST me/feed message=I'm having fun"));
		Assert.Equal(1, PlayerPrefs.GetInt("PostedToFB"));
		Assert.Single(Engine.Objects, o => o.name == "Collision Sound(Clone)");
	}

	[Fact]
	public void PauseByButtonOrEscapeThenResumeRestartOrLeave()
	{
		Play.Race();
		Play.Click("pauseButtonStyle");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Said("AdMob: interstitial shown"));
		float frozen = Time.time;
		Engine.Frame();
		Assert.Equal(frozen, Time.time);
		Assert.Contains("PAUSED", Play.Labels("titleTextStyle"));
		Play.Click("resumeButtonStyle");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Engine.Find("PauseMenu").activeInHierarchy);
		Play.Escape();
		Engine.Said.Clear();
		// A second Escape while paused logs nothing, so no second interstitial is shown.
		Play.Escape();
		Assert.Empty(Engine.Said);
		Play.Click("restartButtonStyle");
		Assert.True(Play.Said("Scene: Level 1"));
		Assert.Equal(1, Time.timeScale);
		Engine.Frame();
		Play.Escape();
		Play.Click("mainMenuButtonStyle");
		Assert.True(Play.Said("Scene: Main Menu"));
	}

	/// <summary>
	/// Takes the player through all eight checkpoints in order, then runs one more frame before the
	/// results are checked.
	/// </summary>
	static void FinishByCheckpoints()
	{
		for (int cp = 1; cp <= 8; cp++)
			Play.ToCheckpoint(cp);
		Engine.Frame();
	}

	[Fact]
	public void LosingTitlesThePlaceCountsNoWinAndMainMenuShowsTheTotal()
	{
		Play.Race(() => PlayerPrefs.SetInt("TotalCoins", 1000));
		// Rivals 2 and 4 report the last checkpoint before the player gets there, so the player
		// finishes third.
		Engine.Find("TopBar").SendMessage("ReportAI2Checkpoint", 8);
		Engine.Find("TopBar").SendMessage("ReportAI4Checkpoint", 8);
		FinishByCheckpoints();
		Assert.Equal(new[] { "YOU CAME THIRD. NOT BAD!" }, Play.Labels("titleTextStyle"));
		Assert.Equal(new[] { "3/5\n162\n\n" }, Play.Labels("statsTextStyle"));
		Assert.False(PlayerPrefs.HasKey("RacesWon"));
		Play.Click("mainMenuButtonStyle");
		Assert.True(Play.Said("AdMob: interstitial shown"));
		Assert.True(Play.Said("Scene: Main Menu"));
		Engine.Frame();
		// The 1000 seeded coins plus the race's 162.
		Assert.Equal(new[] { "1162" }, Play.Labels("labelStyle"));
	}

	[Fact]
	public void TwitterShareAddsTheBonusOnceAndShopOpensTheMechanicShop()
	{
		Play.Race();
		FinishByCheckpoints();
		Play.Click("twitterButtonStyle");
		Assert.StartsWith("OpenURL https://twitter.com/intent/tweet?text=I+scored+400+coins", Engine.Said.Last());
		int bonus = PlayerPrefs.GetInt("TotalCoins") - 400;
		Assert.InRange(bonus, 100, 999);
		Play.Click("twitterButtonStyle");
		Assert.Equal(400 + bonus, PlayerPrefs.GetInt("TotalCoins"));
		Assert.StartsWith("YOUR BONUS HAS BEEN ADDED!", Play.Labels("bonusTextStyle").Single());
		// Exactly one of the Facebook and Google+ buttons is drawn, and either may be, so the
		// expected link follows the style of the button found.
		var share = Play.Buttons("facebookButtonStyle").Concat(Play.Buttons("gPlusButtonStyle")).Single();
		Play.Click(share);
		Assert.True(Play.Said(share.style == "facebookButtonStyle"
			? "OpenURL http://www.facebook.com/sharer.php?u=http%3A%2F%2Flink.example%2Frace"
			: "OpenURL https://plus.google.com/share?url=http%3A%2F%2Flink.example%2Frace"));
		Play.Click("shopButtonStyle");
		Assert.True(Play.Said("Scene: Main Menu"));
		Engine.Frame();
		Assert.True(Engine.Find("Mechanic Shop").activeInHierarchy);
	}

	[Fact]
	public void GizmosDrawThePathAndThePlayersCentreOfMass()
	{
		Play.Begin("Level 1");
		string[] lines = Program.DrawGizmos().Split('\n');
		// Level1 builds eight checkpoints, so seven lines join them in turn; the first runs from
		// (0, 0, 100) to (6, 0, 200), written in Vector3.ToString's one-decimal form.
		Assert.Equal(7, lines.Count(l => l.StartsWith("line")));
		Assert.Equal(8, lines.Count(l => l.StartsWith("sphere")));
		Assert.Contains("line (0.0, 0.0, 100.0) - (6.0, 0.0, 200.0)", lines);
	}
}
