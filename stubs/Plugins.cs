// Stand-ins for the phone plug-ins the scripts call: the Google Play Games wrapper (GoogleGPGS), the
// AdMob wrapper (AdmobAd) and the Facebook SDK (FB, Facebook.HttpMethod). No service is reached:
// each keeps what it was asked and prints it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod
	{
		POST
	}
}

public static class FB
{
	/// <summary>False until the player logs in to Facebook (the host's facebook command).</summary>
	public static bool IsLoggedIn;

	public static void API(string query, Facebook.HttpMethod method, Action<object> callback, WWWForm formData)
	{
		Engine.Print("Facebook: " + method + " " + query + " " + string.Join(" | ", formData.fields));
	}
}

public class GoogleGPGS
{
	static GoogleGPGS instance;
	bool signedIn;
	public List<string> achievements = new List<string>();
	public List<string> scores = new List<string>();

	public static GoogleGPGS Instance()
	{
		return instance ?? (instance = new GoogleGPGS());
	}

	public void Login()
	{
		signedIn = true;
		Engine.Print("Play Games: signed in");
	}

	public bool IsUserLoggedIn()
	{
		return signedIn;
	}

	public void UnlockAchievement(string id)
	{
		achievements.Add(id);
		Engine.Print("Play Games: unlocked " + id);
	}

	public void SubmitScore(string leaderboardId, long score)
	{
		scores.Add(leaderboardId + " " + score);
		Engine.Print("Play Games: score " + leaderboardId + " " + score);
	}

	public void ShowAchievements()
	{
		Engine.Print("Play Games achievements: " + string.Join(", ", achievements));
	}

	public void ShowAllLeaderboards()
	{
		Engine.Print("Play Games leaderboards: " + string.Join(", ", scores));
	}
}

public class AdmobAd
{
	static AdmobAd instance;
	bool loaded;

	public static AdmobAd Instance()
	{
		return instance ?? (instance = new AdmobAd());
	}

	public void Init(string publisherId)
	{
		Engine.Print("AdMob: init " + publisherId);
	}

	public void LoadInterstitialAd(bool isTesting)
	{
		loaded = true;
		Engine.Print("AdMob: interstitial loaded");
	}

	/// <summary>Shows only what a load brought.</summary>
	public void ShowInterstitialAd()
	{
		Engine.Print(loaded ? "AdMob: interstitial shown" : "AdMob: no interstitial loaded");
		loaded = false;
	}
}
