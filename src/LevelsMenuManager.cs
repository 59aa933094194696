using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Screen for picking a mission in the current environment; clicks are acted on only while the game
/// state is MISSIONSSCREEN.
/// </summary>
public class LevelsMenuManager : IMenuManager {
	
	/// <summary>
	/// Static so other screens can read it after this one hands off to a buy state; set only on the
	/// BUYGUN path here.
	/// </summary>
	public static bool isMissionScreenBuy = false;
	public static bool refillEnergy = false;
	/// <summary>
	/// Holds the state that came before this screen, read when a shield purchase opens
	/// BUYEQUIPMENT.
	/// </summary>
	public static GameManager.GameState state;
	/// <summary>
	/// Arguments for the next buy screen, read through getValues(); each buy path replaces the list
	/// with a new one.
	/// </summary>
	public List<object> ParameterValues;
	
	
	// Use this for initialization
	void Start () {	
		
		//Send reference to the menumanger
		sendReferenceToMenuManager();
     
		
		//stor current mission number in Prefs
		UserPrefs.currentMissionNo = UserPrefs.lastMissionSelected[UserPrefs.currentEnvironmentNo];
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//send reference to the menumanger
	private void sendReferenceToMenuManager()
	{
		SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.MissionsMenuManager, gameObject);
	}
	
	/// <summary>
	/// This function is the implementaion of abstract function
	/// This function is the callback of particular object
	/// </summary>
	/// <param name="btnName">Button Name.</param>
	/// <param name="btn">Button.</param>
	public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
	{		
		
		
		// Clicks that come in while another state is current are dropped, so overlays opened from
		// here do not act on this screen.
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.MISSIONSSCREEN)
		{	
			
			switch(btnName)
			{
			// The button's GameObject name must parse as the mission number, or int.Parse throws.
			case ButtonNames.ButtonName.LEVEL:
				
				//select the current mission
				int previousMissionNo = UserPrefs.currentMissionNo;
				UserPrefs.currentMissionNo = int.Parse(btn.transform.name);
				//update in prefs
				UserPrefs.lastMissionSelected[UserPrefs.currentEnvironmentNo] = UserPrefs.currentMissionNo;
				UserPrefs.Save();
				// The paged list turns to the picked mission, so PLAY starts the mission it shows.
				SingeltonBase<SliderIndicator>.Instance.Set(previousMissionNo, UserPrefs.currentMissionNo);
				GetComponentInChildren<MissionsMenuManager>().MissionScreenPanel.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3((previousMissionNo - UserPrefs.currentMissionNo) * 1260, 0, 0));
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				
				break;
				
				
			case ButtonNames.ButtonName.BACK:
				
				
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.ENVIRONEMNTS);
				break;
				
			case ButtonNames.ButtonName.ADDCASH:
				
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BANKSCREEN);
				break;
				
			case ButtonNames.ButtonName.PLAY:
				
						//select the active weapon
						WeaponController.currentWeaponId = UserPrefs.selectedWeapons[0]-1;
						// Weapon ids are 1-based and list slots 0-based, so slot i matches id i+1;
						// exactly one weapon stays active.
						for (int i = 0; i < WeaponController.weaponsList.Length; i++) {
								if (i + 1 == UserPrefs.selectedWeapons[0]) {
										WeaponController.weaponsList[i].Active = true;
								} else {
										WeaponController.weaponsList[i].Active = false;
								}
						}
				
				//if the mission is already unlocked, go for it
				if (MissionScreenStatus.LevelIsUnlocked (UserPrefs.currentMissionNo, UserPrefs.currentEnvironmentNo)) {

										
										//Cosume Energy first
										if (SingeltonBase<GameManager>.Instance.SubtractEnergy (MissionManager.mission [UserPrefs.currentMissionNo - 1].energyToConsume)) {
												
												// Stats are reset and the state changed only after
												// energy was taken, so a failed payment never starts
												// the level.
												MissionManager.ResetCurrentMissionStats ();
												SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
												UserPrefs.lastPlayedLevel = UserPrefs.currentMissionNo;
										} else {
												// Static flag read elsewhere; nothing here changes
												// state when energy is short.
												refillEnergy = true;
										}
										
								} else {
										SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.UNLOCKMISSION);
								}
						
						
						
						//GameAnalytics
						//Tutorial
						
						if(UserPrefs.TutorialFlowState != TutorialFlowController.FLOW_STATE.NONE.GetHashCode())
						{
							SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Mission"+UserPrefs.currentMissionNo+":Start");
							// Starting mission 3 ends the tutorial funnel, so later starts are not
							// logged as tutorial events.
							if(UserPrefs.currentMissionNo == 3)
							{
								UserPrefs.TutorialFlowState = TutorialFlowController.FLOW_STATE.NONE.GetHashCode();
								UserPrefs.Save();
							}
						}
						break;
				
				
			case ButtonNames.ButtonName.STORE:

				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
				break;
				
				
			// The button label decides the case: if it reads "EQUIPPED", nothing is done.
			case ButtonNames.ButtonName.BUYGUN:
				
				//if the item is equipped, retrun empty since nothing ahs to be done
				if(btn.transform.GetComponentInChildren<UILabel>().text == "EQUIPPED")
						return;

				isMissionScreenBuy = true;
				
				int missionNo = UserPrefs.currentMissionNo;
				// Item ids are 1-based over one range: weapons first, then health kits, then
				// shields, as the checks below follow.
				int itemId = MissionManager.mission[missionNo-1].recommendedItems[UserPrefs.currentEnvironmentNo];
				
				//Weapon Buying
				if (itemId <= WeaponController.weaponsCount) {
										
										//jump to buy state, if the missin weapon is not bought or equipped already
										if (!StoreMenuStatus.IsWeaponUnlocked (itemId) && !StoreMenuStatus.IsWeaponSelected (itemId)) {
												ParameterValues = new List<object>();
												ParameterValues.Add(itemId);
												SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYWEAPON);
										} else {
									
												//else, equip the missio weapon
												UserPrefs.selectedWeapons [0] = itemId;
												UserPrefs.Save ();
												//update the ui
												gameObject.GetComponent<LevelScreenStatus> ().setStatus ();
										}

								}
									
				//Healthkit buying
				else if (itemId <= WeaponController.weaponsCount + WeaponController.healthKitCount) {
					
										UISprite lockedIcon = btn.GetComponentInChildren<UISprite> ();
										ParameterValues = new List<object>();
										// The buy screen gets a 0-based slot, one below the item
										// id.
										ParameterValues.Add(itemId-1);
										ParameterValues.Add(btn);
										ParameterValues.Add(lockedIcon);
										// Health kits are passed a fixed quantity of 1 where
										// shields pass their damage value.
										ParameterValues.Add (1);
										SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYEQUIPMENT);
								}
					
				//Shield buying	
				else {
					
					UILabel price = btn.GetComponentInChildren<UILabel>();					
					UISprite lockedIcon = btn.GetComponentInChildren<UISprite> ();
					
					// The cast gives null if this slot holds no Shield, and reading Damage would
					// then throw.
					Shield shield = WeaponController.itemsList [itemId-1] as Shield;
					int shieldDamage = shield.Damage;
					state = SingeltonBase<GameManager>.Instance.GetPreviousGameState();
					
					ParameterValues = new List<object>();
					ParameterValues.Add(itemId-1);
					ParameterValues.Add(btn);
					ParameterValues.Add(lockedIcon);
					ParameterValues.Add (shieldDamage);
									
					SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYEQUIPMENT);
				}
					
				
				break;
				
			case ButtonNames.ButtonName.FREECASH:
				//Show advertisement in rewards mode
				UnityAdsHelper.isRewardedAd = true;
				UnityAdsHelper.ShowAd("rewardedVideoZone");
				
				//GameAnalytics
				SingeltonBase<GAManager>.Instance.LogDesignEvent("RewardedVideos:MissionScreens:FreeCash");
				break;
			}

		}
		
		
	}
	
	/// <summary>
	/// Highlights the unlocked missions.
	/// </summary>
	public void updateStatus()
	{
		gameObject.GetComponent<MissionScreenStatus>().SetGunsStatus();
	}
	
	public List<object> getValues()
	{
		return ParameterValues;	
	}
	
	
}
