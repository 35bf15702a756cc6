// Stands in for the Fyber ad SDK: it starts, and a rewarded video is offered and "watched" at once, no video shown.
// A caller uses it so:
//   FyberCallback.AdAvailable += ad => video = ad;          // a rewarded video is ready
//   FyberCallback.AdFinished += result => { if (result.Message == "CLOSE_FINISHED") reward(); };
//   RewardedVideoRequester.Create().Request();               // -> AdAvailable(ad) at once
//   video.Start();                                           // -> AdFinished(result) at once, Message "CLOSE_FINISHED"
using System;

namespace FyberPlugin
{
	public class Fyber
	{
		public static Fyber With(string appId) { return new Fyber(); }
		public Fyber WithSecurityToken(string securityToken) { return this; }
		public Settings Start() { return new Settings(); }
	}

	public class Settings { }

	public static class FyberCallback
	{
		public static event Action<Ad> AdAvailable;
		public static event Action<AdResult> AdFinished;
		internal static void available(Ad ad) { AdAvailable?.Invoke(ad); }
		internal static void finished(AdResult result) { AdFinished?.Invoke(result); }
	}

	public class RewardedVideoRequester
	{
		public static RewardedVideoRequester Create() { return new RewardedVideoRequester(); }
		public void Request() { FyberCallback.available(new Ad()); }
	}

	public class Ad
	{
		public void Start()
		{
			Console.WriteLine("Fyber: rewarded video finished (no video shown)");
			FyberCallback.finished(new AdResult());
		}
	}

	public class AdResult
	{
		public string Message { get; } = "CLOSE_FINISHED";
	}
}
