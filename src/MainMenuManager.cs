/*
 * Runs the main menu screen: it registers with the menu manager on start, makes the background
 * sprite pixel perfect on a timed on/off cycle, and turns button clicks into game state changes,
 * sign-ins, analytics events and external links. Clicks are only handled while the game is in the
 * main menu state, so a screen opened on top of it stops this handler from acting. The MISSIONS
 * button either goes to the environment screen or, through playMissionDirectly, arms the selected
 * weapon and goes straight to loading.
 */
using UnityEngine;

public class MainMenuManager : IMenuManager 
{
	
	private float time = 0f;
	private float mainTimer = 2f;
	bool animated = false;
	float speed = 0;
	float rotationFactor = 0;
	int count = 0;	
	public UISprite background;
	/// <summary>
	/// Time stamp that the glow cycle in Update measures its next switch from; set one second ahead
	/// in Start.
	/// </summary>
	private float time_ = 0.0f;
	private bool isGlowing = false;
	private float glowTime = 1.5f;
	/// <summary>
	/// Negative, so the off switch comes one second after the on switch: after switching on, time_
	/// is now plus 2, and now must reach time_ plus this value, which is one second later.
	/// </summary>
	private float glowDuration = -1f;
	// Use this for initialization

	/// <summary>
	/// Starts this instance.
	/// </summary>
	void Start ()
	{
		time_ = Time.time + 1.0f;
		
		// Only the object tagged MainMenu clears the listeners' isStateSet flags; the inactive
		// androidPanel is found under the menu's root, and this throws if it is absent.
		if(gameObject.tag == "MainMenu")
		{
			StoreMenuManager.isStateSet = false;
			BankScreenEventListner.isStateSet = false;
			InventoryScreenEventListner.isStateSet = false;
			
			transform.root.Find("androidPanel").gameObject.SetActive(true);
		}
		
		//Send reference to the menumanger
		sendReferenceToMenuManager();

	}
	
	
	/// <summary>
	/// Updates this instance.
	/// </summary>
	void Update () 
	{
		
		// Glow cycle traced from Start at time 0: time_ is 1, so it switches on at 2.5 and time_
		// becomes 4.5; it switches off at 3.5 and time_ becomes 3.55; the next switch on comes at
		// 5.05, about 1.5 seconds after each off.
		if(Time.time >= time_+glowTime && !isGlowing)
		{
			
			background.MakePixelPerfect();
			isGlowing = true;
			time_ = Time.time+2.0f;
			
		}
		else if(Time.time >= time_+glowDuration && isGlowing)
		{
			background.MakePixelPerfect();
			isGlowing = false;
			time_ =  Time.time+.05f;
					
		}
		


	}
	
	
	/// <summary>
	/// Sends the reference to menu manager.
	/// </summary>
	private void sendReferenceToMenuManager()
	{
		SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.MainMenuManager, gameObject);
	}
	
	public void ShowFacebook()
	{
		UserPrefs.isFbFan = true;
		SingeltonBase<GameManager>.Instance.SubmitAchievement();
		Application.OpenURL("http://www.facebook.com/examplestudio");
	}
	
	public void ShowTwitter()
	{
		UserPrefs.isTwitterAnnouncer = true;
		SingeltonBase<GameManager>.Instance.SubmitAchievement();
		Application.OpenURL("http://www.twitter.com/ExampleStudio");
	}
	
	public void MoreGames()
	{
	if (UserPrefs.isAmazonBuild) {
			Application.OpenURL("amzn://apps/android?s=com.examplestudio");
		} else {
			Application.OpenURL("market://search?q=examplestudio");
		}
	}
	
	
	/// <summary>
	/// This function is the implementaion of abstract function
	/// This function is the callback of particular object
	/// </summary>
	/// <param name="btnName">Button Name.</param>
	/// <param name="btn">Button.</param>
	public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
	{	
		
		// Clicks that arrive while another state, such as settings or the bank, is current are
		// dropped here.
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.MAINMENU)
		{
			switch(btnName)
			{
				
				
			case ButtonNames.ButtonName.ACHIEVEMENT:
							// Builds that are not the Amazon build sign in to Google first; the
							// achievements are then shown in either kind of build.
							if (!UserPrefs.isAmazonBuild) {
									SingeltonBase<GameManager>.Instance.GoogleSignIn ();
								}
								SingeltonBase<GameManager>.Instance.ShowAchievements ();
								break;
							
							
			case ButtonNames.ButtonName.FACEBOOK:
				ShowFacebook();
				break;
				
			case ButtonNames.ButtonName.LEADERBOARD:
							// Same sign-in rule as for achievements, before the leaderboard is
							// shown.
							if (!UserPrefs.isAmazonBuild) {
									SingeltonBase<GameManager>.Instance.GoogleSignIn ();
									
								}
								SingeltonBase<GameManager>.Instance.ShowLeaderBoard ();
								break;
							
				
			case ButtonNames.ButtonName.MOREGAMES:
				MoreGames();
				break;
				
			case ButtonNames.ButtonName.TWITTER:
				
				ShowTwitter();
				break;
				
			case ButtonNames.ButtonName.SETTINGS:
				
				// The state change comes before the settings prefab is created from Resources, so
				// the new screen starts with the SETTINGS state already current.
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.SETTINGS);
				
				Transform.Instantiate(Resources.Load("Menus_/SettingsScreen"));
				
				break;
				
			case ButtonNames.ButtonName.ADDCASH:
				
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BANKSCREEN);
				break;
				
			case ButtonNames.ButtonName.MISSIONS:
				
				//GameAnalytics
				SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Play");
				
				//Tutorial Funnel log
				if(UserPrefs.TutorialFlowState != TutorialFlowController.FLOW_STATE.NONE.GetHashCode() && UserPrefs.currentEnvironmentNo < UserPrefs.totalEnvironments && UserPrefs.currentEnvironmentNo == MissionControler.ENVIRONMNET_ID.DUST_DAY.GetHashCode()) 
					SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Mission"+UserPrefs.currentMissionNo+":Play");
				
				// The mission number is set to 3 here, before the checks below read it.
				UserPrefs.currentMissionNo = 3;
				
				if(!UserPrefs.isFirstTutorialCompleted && UserPrefs.currentMissionNo == 1)
				{
					playMissionDirectly();
				}
				else
				{
				//Tutorial funnel
				if(UserPrefs.currentMissionNo == 3 && UserPrefs.TutorialFlowState != TutorialFlowController.FLOW_STATE.NONE.GetHashCode())
				{
					// The tutorial flow records whether weapon 2 is already unlocked when mission
					// 3 is reached, choosing between the store success step and the store step.
					if(StoreMenuStatus.IsWeaponUnlocked(2))
						UserPrefs.TutorialFlowState = TutorialFlowController.FLOW_STATE.MISSION_3_STORE_SUCCESS.GetHashCode();
					else
						UserPrefs.TutorialFlowState = TutorialFlowController.FLOW_STATE.MISSION_3_STORE.GetHashCode();
				}
				
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.ENVIRONEMNTS);
				}
				break;
				
						
			case ButtonNames.ButtonName.STORE:

				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
				break;
				
			case ButtonNames.ButtonName.FREECASH:
				//Show advertisement in rewards mode
				UnityAdsHelper.isRewardedAd = true;
				UnityAdsHelper.ShowAd("rewardedVideoZone");
				
				//GameAnalytics
				SingeltonBase<GAManager>.Instance.LogDesignEvent("RewardedVideos:MainmenuScreen:FreeCash");
				break;
			}	
		}
		
	}
	
	/// <summary>
	/// Arms the weapon whose 1-based id is in selectedWeapons[0] and turns all others off, then
	/// goes straight to loading without passing through the environment screen. For example, with
	/// selectedWeapons[0] at 2, currentWeaponId becomes 1 and only weaponsList[1] is active.
	/// </summary>
	public void playMissionDirectly()
	{
		//select the active weapon
		WeaponController.currentWeaponId = UserPrefs.selectedWeapons[0]-1;
		for (int i = 0; i < WeaponController.weaponsList.Length; i++) {
			if (i + 1 == UserPrefs.selectedWeapons[0]) {
				WeaponController.weaponsList[i].Active = true;
			} else {
				WeaponController.weaponsList[i].Active = false;
			}
		}
		
		UserPrefs.currentMissionNo = 3;
		
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
	}
	
}
