/*
 * Drives the mission selection screen. Start restores normal time and clears the store, bank and
 * inventory reward-ad flags, then registers this object with the MenuManager singleton. Update
 * re-syncs the forward and back buttons every frame, and when UserPrefs.animateMissionScreen is
 * set it starts a delayed slide to the next mission. Each slide moves UserPrefs.currentMissionNo
 * one step, saves it and scrolls the panel one page. onClickFunction acts only while GameManager
 * reports MISSIONSSCREEN, and buy actions leave their arguments in ParameterValues for retrieval
 * through getValues after the state change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionsMenuManager : IMenuManager
{
    /// <summary>
    /// Holds the previous game state, captured when BUYGUN leads to a shield purchase.
    /// </summary>
    public static GameManager.GameState state;

    /// <summary>
    /// Set to true when PLAY is pressed on an unlocked mission but SubtractEnergy fails. This class
    /// only ever sets it to true, so clearing it is left to other code.
    /// </summary>
    public static bool refillEnergy = false;

    /// <summary>
    /// True while a purchase started from BUYGUN on this screen is under way. Start here and
    /// StoreMenuManager.Start both clear it.
    /// </summary>
    public static bool isMissionScreenBuy = false;

    /// <summary>
    /// Arguments for the purchase state entered next. A weapon purchase stores only the one-based
    /// item id. Equipment stores four values: the zero-based item index, the button, the cost-type
    /// sprite and an amount.
    /// </summary>
    public List<System.Object> ParameterValues;

    #region UIVariables

    public GameObject MissionScreenPanel;
    public GameObject backwardButton;
    public GameObject forwardButton;

    #endregion

    #region Overridden Functions

    void Start()
    {
        // Restores normal time in case an earlier screen left the game paused.
        Time.timeScale = 1;

        // Set the Game State to zero so that when we want to watch reward ad for store it should work fine.
        StoreMenuManager.isStateSet = false;
        BankScreenEventListner.isStateSet = false;
        InventoryScreenEventListner.isStateSet = false;

        isMissionScreenBuy = false;


        sendReferenceToMenuManager();
    }

    void Update()
    {
        // Runs every frame, so button visibility follows currentMissionNo however that value was
        // changed.
        disableFirstLastButton();

        if (UserPrefs.animateMissionScreen)
        {
            // Both flags are cleared right after the coroutine starts, so it starts once per
            // completed mission. The slide itself happens 1.5 s later.
            StartCoroutine(AnimateToNextMissionAfterMissionComplete());
            UserPrefs.animateMissionScreen = false;
            UserPrefs.isMissionCompleted = false;
        }
    }

    #endregion

    private void sendReferenceToMenuManager()
    {
        SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.MissionsMenuManager, gameObject);
    }

    #region MenuActionListners

    public void BackActionListner()
    {
        SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
    }

    #endregion

    #region MissionWindowActionListners

    public void SlideRight()
    {
        
        Debug.Log("SlideRight" + UserPrefs.currentMissionNo);

        // Missions are numbered from 1 up to totalMissions for the current environment, so this
        // check stops the slide at the last mission.
        if (UserPrefs.currentMissionNo == UserPrefs.totalMissions[UserPrefs.currentEnvironmentNo])
        {
            return;
        }

        // The indicator is given the old and new index before the counter moves. For example,
        // leaving mission 2 calls Set(2, 3).
        SingeltonBase<SliderIndicator>.Instance.Set(UserPrefs.currentMissionNo, UserPrefs.currentMissionNo + 1);
        UserPrefs.currentMissionNo++;
        UserPrefs.Save();
        // Shifts the panel 1260 units left, one page per mission. This mirrors the +1260 in
        // SlideLeft.
        MissionScreenPanel.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(-1260, 0, 0));
        Debug.Log("SlideRight" + UserPrefs.currentMissionNo);
    }

    public void SlideLeft()
    {
        if (UserPrefs.currentMissionNo == 1)
        {
            return;
        }

        SingeltonBase<SliderIndicator>.Instance.Set(UserPrefs.currentMissionNo, UserPrefs.currentMissionNo - 1);
        UserPrefs.currentMissionNo--;
        UserPrefs.Save();
        MissionScreenPanel.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(1260, 0, 0));
        
    }

    /// <summary>
    /// Waits 1.5 s of scaled time, so the wait stalls while timeScale is 0. It then slides forward
    /// and tweens the panel in from x = -1 over 0.8 s. On the last mission SlideRight returns
    /// without moving, but the tween still plays.
    /// </summary>
    IEnumerator AnimateToNextMissionAfterMissionComplete()
    {
        yield return new WaitForSeconds(1.5f);

        SlideRight();

        iTween.MoveFrom(MissionScreenPanel, iTween.Hash("x", -1.0f, "time", .8f));                
    }

    #endregion

    #region Button Status

    public void disableFirstLastButton()
    {

        // Hides the forward button on the last mission and the back button on mission 1. An
        // environment with a single mission hides both.
        if (UserPrefs.currentMissionNo == UserPrefs.totalMissions[UserPrefs.currentEnvironmentNo])
        {
            forwardButton.SetActive(false);
        }
        else
        {
            forwardButton.SetActive(true);
        }

        if (UserPrefs.currentMissionNo == 1)
        {
            backwardButton.SetActive(false);
        }
        else
        {
            backwardButton.SetActive(true);
        }
    }

    #endregion

    public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        // Clicks are ignored whenever any state other than MISSIONSSCREEN is current.
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.MISSIONSSCREEN)
        {
            switch (btnName)
            {
                case ButtonNames.ButtonName.HOME:
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
                    break;

                case ButtonNames.ButtonName.ADDCASH:
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BANKSCREEN);
                    break;

                case ButtonNames.ButtonName.MOVEBACKWARD:
                    SlideLeft();
                    break;

                case ButtonNames.ButtonName.MOVEFORWARD:
                    SlideRight();
                    break;

                case ButtonNames.ButtonName.PLAY:

                    // selectedWeapons holds one-based ids, while currentWeaponId and weaponsList
                    // are zero-based. For example, id 3 sets currentWeaponId to 2 and activates
                    // only weaponsList[2].
                    WeaponController.currentWeaponId = UserPrefs.selectedWeapons[0] - 1;

                    for (int i = 0; i < WeaponController.weaponsList.Length; i++)
                    {
                        if (i + 1 == UserPrefs.selectedWeapons[0])
                        {
                            WeaponController.weaponsList[i].Active = true;
                        }
                        else
                        {
                            WeaponController.weaponsList[i].Active = false;
                        }
                    }                    

                    // A locked mission routes to UNLOCKMISSION without spending energy. An
                    // unlocked mission consumes its energyToConsume, and only when that succeeds
                    // are stats reset, loading started and lastPlayedLevel recorded.
                    if (MissionScreenStatus.LevelIsUnlocked(UserPrefs.currentMissionNo, UserPrefs.currentEnvironmentNo))
                    {
                        if (SingeltonBase<GameManager>.Instance.SubtractEnergy(MissionManager.mission[UserPrefs.currentMissionNo - 1].energyToConsume))
                        {
                            MissionManager.ResetCurrentMissionStats();
                            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);

                            UserPrefs.lastPlayedLevel = UserPrefs.currentMissionNo;
                        }
                        else
                        {
                            refillEnergy = true;
                        }
                    }
                    else
                    {
                        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.UNLOCKMISSION);
                    }

                    // The tutorial event is logged whenever the flow is not NONE, even if the
                    // mission did not start. For environment 0 the event name begins
                    // "Tutorial:Menus:Enviornment01_". Starting mission 3 during the flow sets it
                    // to NONE and saves.
                    if (UserPrefs.TutorialFlowState != TutorialFlowController.FLOW_STATE.NONE.GetHashCode())
                    {
                        SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Menus:Enviornment0" + (UserPrefs.currentEnvironmentNo + 1) + "_" + UserPrefs.environments[UserPrefs.currentEnvironmentNo] + ":Mission" + UserPrefs.currentMissionNo + ":Start");

                        if (UserPrefs.currentMissionNo == 3)
                        {
                            // tutorial ends.
                            UserPrefs.TutorialFlowState = TutorialFlowController.FLOW_STATE.NONE.GetHashCode();
                            UserPrefs.Save();
                        }
                    }

                    break;

                case ButtonNames.ButtonName.STORE:

                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
                    break;

                case ButtonNames.ButtonName.BUYGUN:

                    // A button whose label reads EQUIPPED does nothing.
                    if (btn.transform.GetComponentInChildren<UILabel>().text == "EQUIPPED")
                    {
                        return;
                    }

                    isMissionScreenBuy = true;

                    // Reads the mission number from the name of the button's great-grandparent,
                    // starting at character index 7. For example, seven characters followed by 4
                    // yields 4.
                    int missionNo = int.Parse(btn.transform.parent.parent.parent.name.Substring(7));

                    // Item ids are one-based and laid out in ranges: weapons first (1 to
                    // weaponsCount), then health kits, then shields.
                    int recommendedItemId = MissionManager.mission[missionNo - 1].recommendedItems[UserPrefs.currentEnvironmentNo];

                    // A weapon that is neither unlocked nor selected opens BUYWEAPON. Otherwise
                    // the weapon is equipped directly and the gun status is refreshed.
                    if (recommendedItemId <= WeaponController.weaponsCount)
                    {
                        if (!StoreMenuStatus.IsWeaponUnlocked(recommendedItemId) && !StoreMenuStatus.IsWeaponSelected(recommendedItemId))
                        {
                            ParameterValues = new List<System.Object>();
                            ParameterValues.Add(recommendedItemId);

                            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYWEAPON);
                        }
                        else
                        {
                            UserPrefs.selectedWeapons[0] = recommendedItemId;
                            UserPrefs.Save();
                            gameObject.GetComponent<MissionScreenStatus>().SetGunsStatus();
                        }
                    }
                    else if (recommendedItemId <= (WeaponController.weaponsCount + WeaponController.healthKitCount))
                    {
                        UISprite costTypeUISprite = btn.GetComponentInChildren<UISprite>();

                        ParameterValues = new List<System.Object>();
                        // Equipment uses a zero-based index, so id 7 is passed as 6. Health kits
                        // use an amount of 1.
                        ParameterValues.Add((recommendedItemId - 1));
                        ParameterValues.Add(btn);
                        ParameterValues.Add(costTypeUISprite);
                        ParameterValues.Add(1);

                        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYEQUIPMENT);
                    }
                    else
                    {
                        UILabel costUILabel = btn.GetComponentInChildren<UILabel>();
                        UISprite costTypeUISprite = btn.GetComponentInChildren<UISprite>();

                        // For shields, the fourth value is the Shield item's Damage rather than a
                        // count.
                        Shield shieldObject = WeaponController.itemsList[recommendedItemId - 1] as Shield;
                        int shild = shieldObject.Damage;

                        // Captures the state to return to before switching to BUYEQUIPMENT.
                        state = SingeltonBase<GameManager>.Instance.GetPreviousGameState();

                        ParameterValues = new List<System.Object>();
                        ParameterValues.Add((recommendedItemId - 1));
                        ParameterValues.Add(btn);
                        ParameterValues.Add(costTypeUISprite);
                        ParameterValues.Add(shild);

                        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYEQUIPMENT);
                    }

                    break;
                case ButtonNames.ButtonName.FREECASH:
                    // Marks the ad as rewarded before showing it, then logs the free-cash event.
                    UnityAdsHelper.isRewardedAd = true;
                    UnityAdsHelper.ShowAd("rewardedVideoZone");
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("RewardedVideos:MissionScreens:FreeCash");
                    break;
            }
        }
    }

    /// <summary>
    /// Refreshes gun status through the MissionScreenStatus component on this same object.
    /// </summary>
    public void updateStatus()
    {
        gameObject.GetComponent<MissionScreenStatus>().SetGunsStatus();
    }

    /// <summary>
    /// Returns the list filled by the last BUYGUN click, or null if no buy has been clicked yet.
    /// </summary>
    public List<System.Object> getValues()
    {
        return ParameterValues;
    }
}
