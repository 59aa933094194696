/*
 * Sets up the main menu when the scene starts. It sets sound and game state, and when the last
 * mission was completed it moves to the next mission, capped at the environment's mission total.
 */
using UnityEngine;

public class SwitchScene : MonoBehaviour {
    public static bool loadStoreMenu = false;
	// Use this for initialization
	void Start () {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MAINMENU,GameManager.GameState.MAINMENU);
        // A new player (nothing seeded or saved yet) is briefed over the first main menu.
        if(UserPrefs.unlockedWeaponsCount == 0) Instantiate(Resources.Load("Menus_/IntroScreen"));
       
        if(UserPrefs.isMissionCompleted){
            UserPrefs.currentMissionNo += 1;
            UserPrefs.isMissionCompleted = false;
            // With a total of 10 and mission 10 just completed, the number becomes 11. That shows
            // the game-complete screen, and the number is then clamped back to 10.
            if(UserPrefs.currentMissionNo > UserPrefs.totalMissions[UserPrefs.currentEnvironmentNo]) Instantiate(Resources.Load("Menus_/GameCompleteScreen"));
            if(UserPrefs.currentMissionNo >= UserPrefs.totalMissions[UserPrefs.currentEnvironmentNo]){
                  UserPrefs.currentMissionNo  = UserPrefs.totalMissions[UserPrefs.currentEnvironmentNo];
            }

            UserPrefs.lastMissionSelected[UserPrefs.currentEnvironmentNo] = UserPrefs.currentMissionNo;
        }
        	SingeltonBase<MenuManager>.Instance.currentMenu = 1;
      
	}
	
	
}
