/*
 * Connects this component to the ad helper's result callbacks at startup. A finished ad refills
 * health for a pending revive or records a rewarded ad's completion time, and a failed ad ends the
 * level during revive or gameplay or reports a rewarded failure.
 */
using UnityEngine;

public class UnityAdsEventListener : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		UnityAdsHelper.Initialize ();
		// Plain assignment replaces any handler set earlier.
		UnityAdsHelper.onFinished = onFinished;
		UnityAdsHelper.onFailed = onFailed;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	private void onFinished ()
	{
		if (ReviveMenuManager.isRevivePlayer) {
			SingeltonBase<MenuManager>.Instance.RefelHealth (UserPrefs.totalHealthKits);
			ReviveMenuManager.isRevivePlayer = false;


		} else if (UnityAdsHelper.isRewardedAd) {
			SingeltonBase<MenuManager>.Instance.UpdateUnityAdStatus (MenuManager.UnityAdStatus.FINISHED);


			// Stored as DateTime.ToBinary text, so readers must parse it back with FromBinary.
			UserPrefs.adLastTime = System.DateTime.Now.ToBinary ().ToString ();
		}

		// Cleared on every outcome so the next ad starts as non-rewarded.
		UnityAdsHelper.isRewardedAd = false;

	}

	private void onFailed ()
	{

		// Revive and gameplay are checked before the rewarded flag, so a failure there ends the
		// level instead of reporting a rewarded failure.
		if(ReviveMenuManager.isRevivePlayer || SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
		{
			SingeltonBase<MenuManager>.Instance.levelEnd ();
			GameManager.isGameOver = true;
			ModeController.isStoryModeActive = false;
		}
		else if (UnityAdsHelper.isRewardedAd) {
			SingeltonBase<MenuManager>.Instance.UpdateUnityAdStatus (MenuManager.UnityAdStatus.FAILED);
		}


		UnityAdsHelper.isRewardedAd = false;
	
	}

}
