/*
 * xUnit tests of the Splash and Main Menu scenes. Each begins a scene through Play, sometimes
 * seeding PlayerPrefs first, and clicks buttons picked by their GUIStyle name. It then checks what
 * was drawn, which objects are active, and the lines Engine logged for links, ads, scene loads and
 * Play Games.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashShowsThenLoadsTheMainMenu()
	{
		Play.Begin("Splash");
		// Scenes.Add names each blank texture after its field, so this name picks out the
		// SplashScreen field that was drawn.
		Assert.Contains(GUI.drawn, d => d.texture == "splashScreenTexture");
		Engine.Run(0.4f);
		Assert.False(Play.Said("Scene: Main Menu"));
		// The menu loads between 0.4 and 0.6 seconds into the splash.
		Engine.Run(0.2f);
		Assert.True(Play.Said("Scene: Main Menu"));
	}

	[Fact]
	public void HostTakesTypedCommandsUntilTheGameQuits()
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try
		{
			Play.Begin("Splash");
			Program.Run(new StringReader("wait 1\nkey Escape\nwait 0.1\nscreen\nprefs\nclick 534 440\nprefs"));
		}
		finally
		{
			// Restores the console even when Run throws, so later tests do not write into this
			// StringWriter.
			Console.SetOut(console);
		}
		// parts[0] holds everything printed before the first "Quit"; the second prefs output falls
		// after it and must not list TotalCoins.
		string[] parts = output.ToString().Split("Quit");
		Assert.Contains("label titleTextStyle \"ARE YOU SURE YOU WANT TO QUIT\"", parts[0]);
		Assert.Contains("TotalCoins = 0", parts[0]);
		Assert.DoesNotContain("TotalCoins", parts[1]);
	}

	[Fact]
	public void PlayLoadsTheRace()
	{
		Play.Begin("Main Menu");
		Play.Click("playNowButtonStyle");
		Assert.True(Play.Said("Scene: Level 1"));
	}

	[Fact]
	public void MechanicShopOpensOverABlackOverlayWithAnInterstitialLoaded()
	{
		Play.Begin("Main Menu");
		Play.Click("mechanicShopButtonStyle");
		Engine.Frame();
		Assert.True(Engine.Find("Mechanic Shop").activeInHierarchy);
		// The overlay no longer shows the "texture" placeholder Add gave its GUITexture, but one
		// named blackTexture.
		Assert.Equal("blackTexture", Play.Get<GUITexture>("Overlay").texture.name);
		Assert.True(Play.Said("AdMob: interstitial loaded"));
		Assert.Empty(Play.Buttons("playNowButtonStyle"));
	}

	[Fact]
	public void LinkButtonsOpenTheirPagesAndUnlockTheirAchievements()
	{
		Play.Begin("Main Menu");
		Play.Click("aboutSongButtonStyle");
		Play.Click("twitterButtonStyle");
		Play.Click("facebookButtonStyle");
		Assert.True(Play.Said("OpenURL http://song.example/"));
		Assert.True(Play.Said("OpenURL http://www.twitter.com/weldano"));
		Assert.True(Play.Said("OpenURL https://www.facebook.com/example-page"));
		// The about-song link adds no achievement; Twitter and Facebook each add one, in click
		// order.
		Assert.Equal(new[] { "YOUR_TWITTER_ACHIEVEMENT_ID", "YOUR_FACEBOOK_ACHIEVEMENT_ID" }, GoogleGPGS.Instance().achievements);
	}

	[Fact]
	public void PlayGamesButtonsShowAchievementsAndLeaderboards()
	{
		Play.Begin("Main Menu");
		Play.Click("twitterButtonStyle");
		Play.Click("googleAchmtsButtonStyle");
		Play.Click("googleLdrbrdsButtonStyle");
		Assert.True(Play.Said("Play Games achievements: YOUR_TWITTER_ACHIEVEMENT_ID"));
		Assert.True(Play.Said("Play Games leaderboards: "));
	}

	[Fact]
	public void EscapeAsksBeforeQuittingAndNoCloses()
	{
		Play.Begin("Main Menu");
		Play.Escape();
		Assert.Contains("ARE YOU SURE YOU WANT TO QUIT", Play.Labels("titleTextStyle"));
		Play.Click("noStyle");
		Assert.False(Engine.Find("Quit Dialog").activeInHierarchy);
		Assert.False(Engine.QuitRequested);
		Play.Escape();
		Play.Click("yesStyle");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void FlagLeftByRaceStatsOpensTheShopStraightAway()
	{
		Play.Begin("Main Menu", () => PlayerPrefs.SetInt("OpenMechanicShop", 1));
		Assert.True(Engine.Find("Mechanic Shop").activeInHierarchy);
		Assert.Equal(0, PlayerPrefs.GetInt("OpenMechanicShop"));
	}
}
