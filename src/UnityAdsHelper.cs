using UnityEngine.Advertisements;

/// <summary>
/// Rewarded video ads: shows an ad in a zone and reports the outcome through onFinished (watched to
/// the end) or onFailed (skipped, failed or not ready).
/// </summary>
public static class UnityAdsHelper
{
	public static bool isRewardedAd;
	public static System.Action onFinished;
	public static System.Action onFailed;
	const string gameId = "rewarded-video";

	public static void Initialize()
	{
		if (Advertisement.isSupported && !Advertisement.isInitialized)
		{
			Advertisement.Initialize(gameId, false);
		}
	}

	public static bool IsReady(string zoneId)
	{
		Initialize();
		return Advertisement.IsReady(zoneId);
	}

	public static void ShowAd(string zoneId)
	{
		if (!IsReady(zoneId))
		{
			if (onFailed != null) onFailed();
			return;
		}
		ShowOptions options = new ShowOptions();
		options.resultCallback = result =>
		{
			System.Action done = result == ShowResult.Finished ? onFinished : onFailed;
			if (done != null) done();
		};
		Advertisement.Show(zoneId, options);
	}
}
