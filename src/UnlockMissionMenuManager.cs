/*
 * Handles the menu for unlocking a mission with in-game cash. Start registers this GameObject with
 * MenuManager, and onClickFunction handles CANCEL and OK. OK charges the mission's skullsToUnlock
 * through GameManager.SubtractCash, adds the mission to UserPrefs.unlockedLevels and saves. If the
 * charge succeeded, it refreshes the main menu's mission details and MissionStatsController and
 * slides in its begin screen. unlockMissionIfEnoughCash_ is a longer variant that also records
 * played levels and can move on to the next mission.
 */
using UnityEngine;

//--------------------------------------------------------------------------
//--------------------------------------------------------------------------
public class UnlockMissionMenuManager : IMenuManager
{
	#region Hooks
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	private void Start()
	{	
		sendReferenceToMenuManager();	
	}//void Start()
	

	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	private void Update()
	{
			
	}//void Update()
	
	#endregion Hooks

	#region Member Functions
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	private void sendReferenceToMenuManager()
	{
		SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.UnlockMissionMenuManager, gameObject);
	}//	private void sendReferenceToMenuManager()
	
	
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
	{
		switch(btnName)
		{
			case ButtonNames.ButtonName.CANCEL:
			{
				// Coming from anywhere other than the store loads MenusScene asynchronously.
				// Coming from the store switches back to MAINMENU with a click sound.
				if(SingeltonBase<GameManager>.Instance.GetPreviousGameState() != GameManager.GameState.STORE)
					Application.LoadLevelAsync("MenusScene");
				else
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
					
				break;
			}
			
			case ButtonNames.ButtonName.OK:
			{
				bool isChange = unlockMissionIfEnoughCash();
				
				// GameObject.Find matches the name Unity gives an instantiated copy and finds only
				// active objects. Without one, the refresh is skipped.
				if(isChange && GameObject.Find("MainMenu(Clone)"))
				{
					GameObject.Find("MainMenu(Clone)").GetComponent<MainScreenStatus>().setMissionDetails();
					GameObject.Find("MainMenu(Clone)").GetComponent<MissionStatsController>().setStats();
					
					GameObject.Find("MainMenu(Clone)").GetComponent<MainMManager>().beginScreen.SetActive(true);
					// Without islocal, x 0.130 is a world position, reached over 0.5 s even while
					// the game is paused through timescale.
					iTween.MoveTo(GameObject.Find("MainMenu(Clone)").GetComponent<MainMManager>().beginScreen, iTween.Hash("x",0.130f,"time",0.5,"ignoretimescale",true));
				}
				// Runs whether or not the unlock succeeded.
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
				break;
			}
			
		}//switch(btnName)
		
	}//	public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public bool unlockMissionIfEnoughCash_()
	{
		// The cost comes from the entry at currentMissionNo - 1, and the branch runs only when
		// SubtractCash returns true.
		if(SingeltonBase<GameManager>.Instance.SubtractCash(MissionManager.mission[UserPrefs.currentMissionNo - 1].skullsToUnlock) == true)
		{
			if(!MissionScreenStatus.LevelIsPlayed(UserPrefs.currentMissionNo,UserPrefs.currentEnvironmentNo))
			{
				// Appends at the environment's current count, then increments it. A full row
				// throws IndexOutOfRangeException.
				UserPrefs.playedLevels[UserPrefs.currentEnvironmentNo,UserPrefs.playedLevelsCount[UserPrefs.currentEnvironmentNo]] = UserPrefs.currentMissionNo;
				UserPrefs.playedLevelsCount[UserPrefs.currentEnvironmentNo]++;
			}
		
			// Goes on if the next mission is still locked, or if the player came from the store
			// and the current mission is locked.
			if(!MissionScreenStatus.LevelIsUnlocked(UserPrefs.currentMissionNo + 1,UserPrefs.currentEnvironmentNo) || (!MissionScreenStatus.LevelIsUnlocked(UserPrefs.currentMissionNo,UserPrefs.currentEnvironmentNo) && SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.STORE) )
			{
				Debug.Log("Current Mission "+ SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				if(SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.STORE)
				{
					UserPrefs.unlockedLevels[UserPrefs.currentEnvironmentNo,UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]] = UserPrefs.currentMissionNo;
					UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]++;
				}
				else
				{
					// On the last mission, for example current 10 of 10, it clamps and returns
					// true without unlocking anything.
					if(UserPrefs.currentMissionNo >= UserPrefs.totalMissions[UserPrefs.currentEnvironmentNo])
					{
						UserPrefs.currentMissionNo = UserPrefs.totalMissions[UserPrefs.currentEnvironmentNo];
						return true;
					}
						
			
					// Otherwise it unlocks the next mission and moves to it: current 4 adds 5 to
					// the list and becomes 5.
					UserPrefs.unlockedLevels[UserPrefs.currentEnvironmentNo,UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]] = UserPrefs.currentMissionNo + 1;
					UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]++;
					UserPrefs.currentMissionNo++;
				}
			}
			return true;
		}
		// On a failed charge, this flag is set before returning false.
		SwitchScene.loadStoreMenu = true;
		return false;
	}
	
	public bool unlockMissionIfEnoughCash()
	{
		// Adds the current mission rather than the next one, with no check for an existing entry,
		// so repeating an unlock lists it twice.
		if(SingeltonBase<GameManager>.Instance.SubtractCash(MissionManager.mission[UserPrefs.currentMissionNo - 1].skullsToUnlock) == true)
		{
			UserPrefs.unlockedLevels[UserPrefs.currentEnvironmentNo,UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]] = UserPrefs.currentMissionNo;
			UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]++;
			// Saving straight after the append keeps the unlock even if the scene changes.
			UserPrefs.Save();
			
			return true;
		}
		// Unlike the variant above, a failed charge here changes neither the lists nor
		// SwitchScene.loadStoreMenu.
		return false;
	}
	
	#endregion Member Functions
}//public class UnlockMissionMenuManager : IMenuManager
