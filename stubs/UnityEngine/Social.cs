// Stands in for Unity's Social API (Google Play / Game Center sign-in): a local user that signs in at once; reports are kept here and printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		// PlayGamesPlatform.Activate puts its own user here, as Unity's Social.Active does.
		public static ILocalUser localUser { get; set; } = new LocalUser();
		// What the game reported: achievement id -> percent, leaderboard id -> last score.
		public static Dictionary<string, double> reportedProgress = new Dictionary<string, double>();
		public static Dictionary<string, long> reportedScores = new Dictionary<string, long>();

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(reportedProgress.Where(p => p.Value >= 100).Select(p => (IAchievement)new Achievement { id = p.Key }).ToArray());
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = localUser.authenticated;
			if (ok) reportedProgress[achievementID] = progress;
			Console.WriteLine("Social: achievement " + achievementID + " " + progress + "%" + (ok ? "" : " not reported (signed out)"));
			callback?.Invoke(ok);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = localUser.authenticated;
			if (ok) reportedScores[board] = score;
			Console.WriteLine("Social: score " + score + " on " + board + (ok ? "" : " not reported (signed out)"));
			callback?.Invoke(ok);
		}

		public static void ShowAchievementsUI() { Console.WriteLine("Social: achievements screen"); }

		public static void ShowLeaderboardUI() { Console.WriteLine("Social: leaderboards screen"); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; set; }
	}

	public class Achievement : IAchievement
	{
		public string id { get; set; }
	}

	// The signed-in player: Authenticate answers true at once.
	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Console.WriteLine("Social: signed in");
			callback?.Invoke(true);
		}

		public void SetAuthenticated(bool value) { authenticated = value; }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
		public static void ResetAllAchievements(Action<bool> callback)
		{
			Social.reportedProgress.Clear();
			callback?.Invoke(true);
		}

		public static void ShowDefaultAchievementCompletionBanner(bool value) { }
	}
}
