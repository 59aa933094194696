/*
 * Handles button clicks on the mission-selection menu: it registers itself with MenuManager at
 * start, then onClickFunction switches on the button name to pick levels, slide the level panel,
 * open other screens through GameManager state changes, or open external pages. Picking a level
 * saves it as the last mission for the current environment, then either slides the begin screen in
 * with fresh stats or, for a locked level, moves to the unlock-mission state.
 */
using UnityEngine;

public class MainMManager : IMenuManager {
	
	public GameObject beginScreen;
	public GameObject scrollablePanel;
	
	/// <summary>
	/// Local x of the begin screen at start; setStats slides the screen back to it.
	/// </summary>
	private float startingX;
	
	void Start () {
		startingX = beginScreen.transform.localPosition.x;
		sendReferenceToMenuManager();
		// Restores the mission last picked in this environment, so the highlight and stats start
		// on it.
		UserPrefs.currentMissionNo =  UserPrefs.lastMissionSelected[UserPrefs.currentEnvironmentNo];
	}
	
	private void sendReferenceToMenuManager(){
		MenuManager.Instance.register(MenuManagerEnums.MenuManager.MainMenuManager , this.gameObject);
	}
	
	public override void onClickFunction(ButtonNames.ButtonName btnName , GameObject btn) {
		switch (btnName) {
		case ButtonNames.ButtonName.SKIP:
			iTween.MoveTo(beginScreen,iTween.Hash("x",4.0f,"time",0.6, "ignoretimescale", true, "islocal", true));
			break;
		case ButtonNames.ButtonName.LEVEL:
			// The clicked button's GameObject name must parse as an integer mission number; a
			// non-numeric name throws FormatException before anything is saved.
			UserPrefs.currentMissionNo = int.Parse(btn.transform.name); 
			UserPrefs.lastMissionSelected[UserPrefs.currentEnvironmentNo] = UserPrefs.currentMissionNo;
			UserPrefs.Save();
			
			if(MissionScreenStatus.LevelIsUnlocked(UserPrefs.currentMissionNo,UserPrefs.currentEnvironmentNo)){
				
				if(GameManager.Instance.GetCurrentGameState() == GameManager.GameState.UNLOCKMISSION){
					GameManager.Instance.ChangeState(GameManager.GameState.MAINMENU);
				}
				
				// A hidden begin screen is shown and animated in from x 4; a visible one slides
				// out, and setStats, invoked by name after 0.5 s, refills it and slides it back to
				// startingX.
				if(beginScreen.activeSelf == false){
					gameObject.GetComponent<MissionStatsController>().setStats();
					beginScreen.SetActive(true);
					iTween.MoveFrom(beginScreen,iTween.Hash("x",4.0f,"time",0.5,"ignoretimescale", true, "islocal", true));
				}
				else{
					iTween.MoveTo(beginScreen,iTween.Hash("x",4.0f,"time",0.6,"ignoretimescale", true, "islocal", true));
					Invoke("setStats",0.5f);
					
				}
				gameObject.GetComponent<MainScreenStatus>().setMissionDetails();
				GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND); 
				
				
			}
			else{
				iTween.MoveTo(beginScreen,iTween.Hash("x",4.0f,"time",0.6, "ignoretimescale", true, "islocal", true));
				// A locked level hides the begin screen and enters UNLOCKMISSION; the unlocked
				// branch above returns to MAINMENU when a playable level is then picked.
				GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.UNLOCKMISSION); 
			}
			break;
		case ButtonNames.ButtonName.ADDCASH:
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.BANKSCREEN);
			break;
		case ButtonNames.ButtonName.PLAY:
			UserPrefs.transitionFromBuyGun = false;
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.WEAPONSCREEN);
			break;
		case ButtonNames.ButtonName.BUYGUN:
			UserPrefs.transitionFromBuyGun = true;
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.WEAPONSCREEN);
			break;
		case ButtonNames.ButtonName.FREECASH:
			UnityAdsHelper.isRewardedAd = true;
			UnityAdsHelper.ShowAd("rewardedVideoZone");
			GAManager.Instance.LogDesignEvent("RewardedVideos:MissionScreens:FreeCash");
			break;
		case ButtonNames.ButtonName.FACEBOOK:
			ShowFacebook();
			break;
		case ButtonNames.ButtonName.MOREGAMES:
			MoreGames();
			break;
		case ButtonNames.ButtonName.TWITTER:
			ShowTwitter();
			break;
		case ButtonNames.ButtonName.SETTINGS:
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.SETTINGS);
			// A new settings screen is created from this Resources prefab on every click.
			Instantiate(Resources.Load("Menus_/SettingsScreen"));
			break;
		case ButtonNames.ButtonName.NEXT:
			SlideRight();
			break;
		case ButtonNames.ButtonName.PREV:
			SlideLeft();
			break;
		}
	}
	
	
	
	
	public void ShowFacebook(){
		UserPrefs.isFbFan = true;
		GameManager.Instance.SubmitAchievement();
		Application.OpenURL("http://www.facebook.com/examplestudio");
	}
	
	public void ShowTwitter(){				
		UserPrefs.isTwitterAnnouncer = true;
		GameManager.Instance.SubmitAchievement();
		Application.OpenURL("http://www.twitter.com/Brilaro");
	}
	
	public void MoreGames(){
		if(UserPrefs.isAmazonBuild){
			Application.OpenURL("amzn://apps/android?s=com.brilaro");
		}
		else{
			
			Application.OpenURL("market://search?q=brilaro");
		}
	}
	
	/// <summary>
	/// Reached only through Invoke by its string name, so renaming it silently stops the delayed
	/// refresh.
	/// </summary>
	private void setStats(){
		gameObject.GetComponent<MissionStatsController>().setStats();
		iTween.MoveTo(beginScreen,iTween.Hash("x",startingX,"time",0.5,"ignoretimescale", true, "islocal", true));
	}
	
	public void SlideRight() {
		// Each click shifts the draggable panel by 900 units; SlideLeft moves the same amount the
		// other way.
		scrollablePanel.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(-900,0,0));
		
		
		Debug.Log("SlideRight" + UserPrefs.currentMissionNo);
	}
	
	public void SlideLeft() {
		scrollablePanel.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(900,0,0));
		
	}
}
