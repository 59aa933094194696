/*
 * Drives the environment-selection menu. On start it registers its GameObject with the MenuManager
 * singleton and hides the unlock-all button once everything is unlocked. When the static isAnimate
 * flag is set, it also opens the unlock-episode dialog after a short delay. Clicks arrive through
 * onClickFunction, which either opens an unlocked environment's missions or passes the environment
 * objects and unlock-all button to the unlock-all-episodes state through ParameterValues, which
 * getValues hands out. Unlock progress lives in UserPrefs.UnlockEnvLevelsCount, where each entry
 * is a level threshold and -1 marks an environment already unlocked. The static unlockEnvironment
 * uses up a threshold and records its index in envUnlocked, which animateUnlockEnvironment reads
 * to blink that environment's lock.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class EnvironmentsMenuManager : IMenuManager
{
	/// <summary>
	/// Static, so unlockEnvironment can set it without an instance; -1 means no unlock is waiting
	/// to be animated.
	/// </summary>
	public static int envUnlocked =-1;
    public GameObject unlockAllBtn;
	public List<object> ParameterValues;
	public GameObject[] environments;
	public static bool isAnimate;
	// Use this for initialization
	void Start ()
    {
        sendReferenceToMenuManager();
        if(UserPrefs.isUnlockAll)
        {
            unlockAllBtn.SetActive(false);
        }
        if(isAnimate)
        {
            StartCoroutine(unlockDialog());
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void sendReferenceToMenuManager()
    {
        SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.EnvironmentsMenuManager, gameObject);
    }

    public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        switch (btnName)
        {
            case ButtonNames.ButtonName.SELECT:

                // The environment index comes from the last character of the button's name, minus
                // one: a button named "Env3" gives 2. Only one digit is read, and a name that
                // doesn't end in a digit makes int.Parse throw.
                int envno = int.Parse(btn.gameObject.name[btn.gameObject.name.Length-1].ToString()) - 1;
                // An environment is open once the levels played reach its threshold; a stored -1
                // also passes for any non-negative played count.
                if (UserPrefs.UnlockEnvLevelsCount[envno] - UserPrefs.totalLevelsPlayed <= 0 || UserPrefs.isUnlockAll)
                {
                    UserPrefs.currentEnvironmentNo = envno;
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MISSIONSSCREEN);
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("EnvironmentMenu:Enviornment0" + (UserPrefs.currentEnvironmentNo + 1) + "_" + UserPrefs.environments[UserPrefs.currentEnvironmentNo]);
                }
                else
                {
                    // A fresh list is built on each click on a locked environment, and getValues
                    // hands it out afterwards.
                    ParameterValues = new List<object>();
                    ParameterValues.Add(environments);
                    ParameterValues.Add(unlockAllBtn);
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.UNLOCK_ALL_EPISODES);
                }
                break;
			case ButtonNames.ButtonName.HOME:
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
				break;
			case ButtonNames.ButtonName.STORE:
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
				break;
			case ButtonNames.ButtonName.GET:
				UnityAdsHelper.isRewardedAd = true;
				UnityAdsHelper.ShowAd("rewardedVideoZone");
				SingeltonBase<GAManager>.Instance.LogDesignEvent("RewardedVideos:Environment  Menu:FreeCash");
				break;
            case ButtonNames.ButtonName.RESTORE:
                SingeltonBase<GameManager>.Instance.Restore();
                break;
			case ButtonNames.ButtonName.ADDCASH:
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BANKSCREEN);
				break;
			case ButtonNames.ButtonName.BUY_ALL_EPISODES:
				SingeltonBase<GameManager>.Instance.PurchasePackage(7);
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				// The unlock-all flag is checked right after the purchase call; when it is set,
				// every environment is marked -1, its EnvironmentInfo status is refreshed and the
				// unlock-all button is hidden.
				if(UserPrefs.isUnlockAll)
				{
					for (int i = 0; i < environments.Length; i++) 
					{
						UserPrefs.UnlockEnvLevelsCount[i]=-1;
						environments[i].GetComponent<EnvironmentInfo>().setStatus();
					}
					unlockAllBtn.SetActive(false);
				}
				break;
        }
    }



    /// <summary>
    /// Scans environments in order and unlocks the first whose threshold equals totalLevelsPlayed
    /// exactly and is not already -1. For example, with thresholds {0, 5, 10} and 5 levels played,
    /// index 1 becomes -1, envUnlocked is set to 1 and the method returns true. A match at index 0
    /// is still marked -1, but it returns false and resets envUnlocked, so the first environment
    /// never reports an unlock.
    /// </summary>
    public static bool unlockEnvironment()
    {
        bool doUnlock = false;
        for (int i = 0; i < UserPrefs.totalEnvironments; i++)
        {
            if (UserPrefs.UnlockEnvLevelsCount[i] - UserPrefs.totalLevelsPlayed == 0 && UserPrefs.UnlockEnvLevelsCount[i]!=-1)
            {
				envUnlocked=i;
                UserPrefs.UnlockEnvLevelsCount[i] = -1;
                doUnlock = true;
                
                break;
            }
        }

		if (doUnlock && envUnlocked != 0) 
		{
			return true;
		}

		envUnlocked = -1;
		return false;
    }

	/// <summary>
	/// Blinks the lock sprite four times, half a second on and half a second off, about four
	/// seconds of scaled time, and leaves it hidden.
	/// </summary>
	IEnumerator animate(GameObject lockSprite)
	{
		for (int i = 0; i < 4; i++) 
		{
			lockSprite.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			lockSprite.SetActive(false);
			yield return new WaitForSeconds(0.5f);
		}
		
	}

	IEnumerator unlockDialog()
	{
		yield return new WaitForSeconds(0.3f);
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.UNLOCK_EPISODE);
	}

	public void animateUnlockEnvironment()
	{
		// Index 0 and out-of-range indices are skipped, which fits unlockEnvironment never
		// reporting environment 0. isAnimate is cleared only when an animation actually starts,
		// and envUnlocked is left as it is.
		if(envUnlocked<1 || envUnlocked>= environments.Length || UserPrefs.isUnlockAll)
		{
			return;
		}
		isAnimate=false;
		Transform lockSprite=environments[envUnlocked].transform.FindChild("lock");
		StartCoroutine(animate(lockSprite.gameObject));
	}
	
	public List<object> getValues ()
	{
		return ParameterValues;
	}
}
