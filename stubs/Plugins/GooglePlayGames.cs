// Stands in for the Google Play Games plug-in (sign-in): Activate installs a local user that signs in at once; its stats show no purchases.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform instance;

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance {
			get {
				if (instance == null) instance = new PlayGamesPlatform();
				return instance;
			}
		}

		public ILocalUser localUser { get; } = new PlayGamesLocalUser();

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			if (instance == null) instance = new PlayGamesPlatform();
		}

		// Routes Social to Google Play Games: Social.localUser becomes this platform's PlayGamesLocalUser.
		public static PlayGamesPlatform Activate()
		{
			Social.localUser = Instance.localUser;
			return Instance;
		}

		public void SignOut()
		{
			((PlayGamesLocalUser)localUser).SetAuthenticated(false);
			Console.WriteLine("PlayGames: signed out");
		}
	}

	public class PlayGamesLocalUser : LocalUser
	{
		public void GetStats(Action<CommonStatusCodes, PlayerStats> callback)
		{
			callback(CommonStatusCodes.Success, new PlayerStats());
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes { Success = 0 }

	// A player who has bought nothing; no spend percentile is known.
	public class PlayerStats
	{
		public int NumberOfPurchases { get; } = 0;
		public float SpendPercentile { get; } = -1;
		public bool HasSpendPercentile() { return SpendPercentile >= 0; }
	}

	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}
