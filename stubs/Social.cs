// Stand-in for Unity's Social API and its Game Center platform. There is no Game Center here:
// the local user's sign-in answers false, and reports answer that they failed.
using System;

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public bool authenticated;
		public string userName = "";
		public string id = "";
		public bool underage;

		public void Authenticate(Action<bool> callback)
		{
			callback(authenticated);
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		public static void ShowDefaultAchievementCompletionBanner(bool value)
		{
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static SocialPlatforms.LocalUser localUser = new SocialPlatforms.LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			callback(false);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			callback(false);
		}
	}
}
