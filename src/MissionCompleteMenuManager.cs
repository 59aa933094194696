/*
 * Shows the results after a mission is won. Start works out accuracy, xp and cash from the mission
 * stats, then starts the label counters, records stars and unlocks, adds the totals to UserPrefs
 * and registers with the menu manager. Two seconds later it stops game time. The OK and RETRY
 * buttons set the time scale back to 1 before or while leaving the screen, and OK also counts
 * completions toward the rate-us prompt.
 */
using UnityEngine;

public class MissionCompleteMenuManager : IMenuManager 
{	
	private int xp = 0;
	
	private int accuracy = 0;
	
	private int skils = 0;
	
	private int cash = 0;
	
	public GameObject accuracyLabel;
	public GameObject cashLabel;
	public GameObject headShotsLabel;
	public GameObject hitsLabel;
	
	
	void Start ()
	{
		// Mission 1 is scored as ten hits out of ten shots, so it always gets a full result.
		if(UserPrefs.currentMissionNo == 1)
		{
			MissionManager.totalHits = 10;
			MissionManager.totalShots = 10;
		}	
		
		if(MissionManager.totalHits != 0)
		{
			// Each hit is worth 75 if it was a headshot and 50 otherwise, averaged over all hits
			// with integer division before rounding. For example, 10 hits with 4 headshots give
			// 300/10 plus 300/10, so accuracy is 60.
			accuracy = Mathf.RoundToInt(((MissionManager.headShots*75)/MissionManager.totalHits) + ((MissionManager.totalHits-MissionManager.headShots)*50/MissionManager.totalHits));
		
			if(accuracy > 100 || UserPrefs.currentMissionNo == 1)
				accuracy = 100;
		
			// Continuing the example, xp is 60 + 10 + 4*2 = 78, and cash is the mission's base
			// cash plus 78.
			xp = Mathf.RoundToInt(accuracy + 10 + MissionManager.headShots*2);
			cash = MissionManager.mission[UserPrefs.currentMissionNo-1].cashToEarn + xp;
		}
		else
		{
			// With no hits, accuracy and xp stay 0 and only the base cash is paid, which also
			// avoids dividing by zero above.
			cash = MissionManager.mission[UserPrefs.currentMissionNo-1].cashToEarn;
		}
	
		// Only the hits label's figure is random; accuracy, xp and cash are the ones worked out above.
		skils = Random.Range(0,100);
		
		
		// Any equipped shield type is refilled to full after a win.
		if(UserPrefs.currentShieldType != 0)
		{
			UserPrefs.shield = 100f;
			UserPrefs.Save();
		}
		

		
		
		startLabelCounter(accuracyLabel, accuracy);
		startLabelCounter(cashLabel, cash);
		// This label counts up to the mission's base cash, not to a headshot count.
		startLabelCounter(headShotsLabel, MissionManager.mission[UserPrefs.currentMissionNo-1].cashToEarn);
		startLabelCounter(hitsLabel, skils);
		
			
		// These must come after the figures above: star rating reads accuracy, and the totals read
		// cash and xp.
		setMissionsStatus();
		saveTotalValues();
		
		sendReferenceToMenuManager();
		
		SingeltonBase<MenuManager>.Instance.DisablePlayerControls(false);
		
		if(UserPrefs.currentMissionNo < 3 && UserPrefs.currentEnvironmentNo == MissionControler.ENVIRONMNET_ID.DUST_DAY.GetHashCode())	//only for tutorial
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Mission"+UserPrefs.currentMissionNo+":End");
		
		// Invoke runs on scaled time, so the counters get two seconds of game time before time is
		// stopped.
		Invoke("setTimeScale", 2f);
		
	}
	
	void setTimeScale()
	{
		Time.timeScale = 0f;	
	}
	
	//send reference to the menumanger
	private void sendReferenceToMenuManager()
	{
		SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.MissionCompleteMenuManager, gameObject);
	}
	
	/// <summary>
	/// This function is the implementaion of abstract function
	/// This function is the callback of particular object
	/// </summary>
	/// <param name="btnName">Button Name.</param>
	/// <param name="btn">Button.</param>
	public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
	{		
		switch(btnName)
		{
		case ButtonNames.ButtonName.OK:   
			// Undoes the stop from setTimeScale, which may already have run.
			Time.timeScale = 1f;
			UserPrefs.isMissionCompleted = true;
			
			SingeltonBase<GameManager>.Instance.RateUsCount++;
			
			//if user  is in funnel.. make it invalid..always return to menu screen
			UserPrefs.TutorialFlowState = TutorialFlowController.FLOW_STATE.NONE.GetHashCode();
			
			// Every fourth completion, for example at counts 4 and 8, shows the rate-us prompt if
			// the player has not rated yet, and the menus are not loaded on that path.
			if(SingeltonBase<GameManager>.Instance.RateUsCount % 4 == 0 && !UserPrefs.isRatesUS && UserPrefs.TutorialFlowState == TutorialFlowController.FLOW_STATE.NONE.GetHashCode())
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.RATEUS);
			}
			else
			{
				if(UserPrefs.currentMissionNo == 2 && UserPrefs.TutorialFlowState != TutorialFlowController.FLOW_STATE.NONE.GetHashCode())
				{
					SingeltonBase<MenuManager>.Instance.destroyScreen(SingeltonBase<GameManager>.Instance.GetCurrentGameState());
				}
				
				// A time stop still pending would freeze the menus if they take long to load.
				CancelInvoke("setTimeScale");
				Application.LoadLevelAsync("MenusScene");
				Resources.UnloadUnusedAssets();
				setTutorialStatus();
			}
			
			break;
		
		case ButtonNames.ButtonName.RETRY:   
			
			// Reloads the current scene to replay the same mission, restoring the time scale after
			// the load call.
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			Application.LoadLevel(Application.loadedLevel);
            Time.timeScale = 1f;
			break;
		
		}
		
	}
	
	/// <summary>
	/// Marks the first tutorial done after mission 1, and in the DUST_DAY environment moves an
	/// active tutorial flow from mission 1 to the mission 2 start step, or from mission 2 to the
	/// mission 3 store step.
	/// </summary>
	public void setTutorialStatus()
	{
		if(UserPrefs.currentMissionNo == 1 && !UserPrefs.isFirstTutorialCompleted)
		{
			UserPrefs.isFirstTutorialCompleted = true;
			UserPrefs.Save();
		}
		
		if(UserPrefs.currentMissionNo == 1 && UserPrefs.currentEnvironmentNo == MissionControler.ENVIRONMNET_ID.DUST_DAY.GetHashCode() && UserPrefs.TutorialFlowState != TutorialFlowController.FLOW_STATE.NONE.GetHashCode())
			UserPrefs.TutorialFlowState = TutorialFlowController.FLOW_STATE.MISSION_2_START.GetHashCode();
		else if(UserPrefs.currentMissionNo == 2 && UserPrefs.currentEnvironmentNo == MissionControler.ENVIRONMNET_ID.DUST_DAY.GetHashCode() && UserPrefs.TutorialFlowState != TutorialFlowController.FLOW_STATE.NONE.GetHashCode())
			UserPrefs.TutorialFlowState = TutorialFlowController.FLOW_STATE.MISSION_3_STORE.GetHashCode();
	}
	
	/// <summary>
	/// Sets the used parameter
	/// </summary>
	public void setMissionsStatus()
    {
		// A mission is added to the played list only once per environment, at the next free index
		// given by that environment's count.
		if(!MissionScreenStatus.LevelIsPlayed(UserPrefs.currentMissionNo , UserPrefs.currentEnvironmentNo ))
		{
			UserPrefs.playedLevels[UserPrefs.currentEnvironmentNo, UserPrefs.playedLevelsCount[UserPrefs.currentEnvironmentNo]] = UserPrefs.currentMissionNo ;
			UserPrefs.playedLevelsCount[UserPrefs.currentEnvironmentNo]++;
			UserPrefs.totalLevelsPlayed ++;
			
		}
		
		int stars = 0;
		// Stars come from accuracy in steps of 25 and are kept between 1 and 3: 60 gives 2, 75
		// gives 3, 100 gives 4 which becomes 3, and anything under 25 gives 0 which becomes 1.
		stars = accuracy/25;
		stars = stars >= 4?3:stars;
		stars = stars <= 0?1:stars;
		
		//for thefirst level set as 3 stars
		stars = UserPrefs.currentMissionNo == 1?3:stars;
		
		// Keeps the best rating, so a weaker replay never lowers the stored stars.
		UserPrefs.starsOnMissions[UserPrefs.currentMissionNo - 1] = UserPrefs.starsOnMissions[UserPrefs.currentMissionNo - 1] < stars ? stars : UserPrefs.starsOnMissions[UserPrefs.currentMissionNo - 1];
		
		// Unlocks the next mission by appending it, unless it is already unlocked or this is the
		// last mission of the environment.
		if(!MissionScreenStatus.LevelIsUnlocked(UserPrefs.currentMissionNo + 1,UserPrefs.currentEnvironmentNo)
			&& UserPrefs.currentMissionNo != UserPrefs.totalMissions[UserPrefs.currentEnvironmentNo])
		{
			UserPrefs.unlockedLevels[UserPrefs.currentEnvironmentNo, UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]] = UserPrefs.currentMissionNo + 1;
			UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]++;
		}		
    }
	
	/// <summary>
	/// Starts the label counter.
	/// </summary>
	/// <param name="label">Label.</param>
	/// <param name="value">Value.</param>
	private void startLabelCounter(GameObject label, float value)
	{
		// Each label object must carry a CounterAnimation component, which counts up to the given
		// value.
		label.GetComponent<CounterAnimation>().StartCounter(value);
	}
	
	/// <summary>
	/// Adds the mission's cash and xp to the saved totals, plus one skull for every two headshots,
	/// rounded down, so 5 headshots give 2 skulls.
	/// </summary>
	private void saveTotalValues()
	{
		//Collect total cash
		UserPrefs.totalCash += cash;
		
		//GameAnalytics
		SingeltonBase<GAManager>.Instance.LogDesignEvent("MissionSuccess::Mission"+UserPrefs.currentMissionNo.ToString());
		
		//Collect total Xp
		UserPrefs.totalXp += xp;
		
		//Collect total Skulls
		UserPrefs.totalSkulls += Mathf.FloorToInt(MissionManager.headShots/2);
		
		//Save values in Prefs
		UserPrefs.Save();
	}
}
