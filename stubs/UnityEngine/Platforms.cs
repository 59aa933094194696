// Stand-in for the Unity engine (platform services): Social sign-in/achievements where nobody signs in, and Unity Ads that are always ready and finish on the next frame.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile { }
	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	internal sealed class LocalUser : ILocalUser
	{
		public bool authenticated { get { return false; } }
		public void Authenticate(Action<bool> callback) { Debug.Log("Social: sign-in is not available"); callback?.Invoke(false); }
	}

	internal sealed class LocalPlatform : ISocialPlatform
	{
		public ILocalUser localUser { get; } = new LocalUser();
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { Debug.Log("Social: not signed in, progress " + achievementID + " " + progress + " not reported"); callback?.Invoke(false); }
		public void ReportScore(long score, string board, Action<bool> callback) { Debug.Log("Social: not signed in, score " + score + " on " + board + " not reported"); callback?.Invoke(false); }
		public void ShowAchievementsUI() { Debug.Log("Social: achievements UI (not signed in)"); }
		public void ShowLeaderboardUI() { Debug.Log("Social: leaderboard UI (not signed in)"); }
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		public static ISocialPlatform Active { get; } = new LocalPlatform();
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}
	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }
		public static bool isSupported { get { return true; } }
		public static void Initialize(string gameId, bool testMode) { isInitialized = true; }
		/// <summary>
		/// Every zone reports ready here, even before Initialize, while the real service answers by
		/// whether an ad has loaded.
		/// </summary>
		public static bool IsReady(string zoneId) { return true; }
		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("Advertisement: showing ad" + (zoneId != null ? " (" + zoneId + ")" : "") + ", finished");
			// The ad plays over the game: its result arrives on the next frame, after the caller's own lines.
			var playback = new GameObject("Advertisement");
			Object.DontDestroyOnLoad(playback);
			// The callback always gets Finished one frame later, whereas the real service can also
			// report Skipped or Failed.
			playback.AddComponent<AdPlayback>().done = () => options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
	class AdPlayback : MonoBehaviour
	{
		internal Action done;
		void Update() { Destroy(gameObject); var d = done; done = null; d?.Invoke(); }
	}
}
