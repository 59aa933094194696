/*
 * Runs the store screen. Navigation buttons switch GameManager states. EQUIP, BUYHEALTHKIT and
 * BUYSHIELD read a slot number from the last character of the button name, then either equip
 * directly or fill ParameterValues and switch to a buy state. Start clears
 * MissionsMenuManager.isMissionScreenBuy, so purchases here are not flagged as mission-screen
 * buys, and then registers with MenuManager. Item ids run weapons first, then health kits, then
 * shields, so kit and shield slots are offset by the counts before them.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreMenuManager : IMenuManager {

    #region UIVariables
    
    /// <summary>
    /// Previous game state, captured whenever BUYSHIELD is clicked.
    /// </summary>
    public static GameManager.GameState state;    
    /// <summary>
    /// Cleared by MainMenuManager.Start and MissionsMenuManager.Start so the store's reward-ad flow
    /// starts fresh.
    /// </summary>
    public static bool isStateSet = false;

    /// <summary>
    /// Arguments for the next buy state, read back through getValues. The list stays null until a
    /// buy is clicked.
    /// </summary>
    public List<System.Object> ParameterValues = null;

    #endregion

    void Start()
    {
        MissionsMenuManager.isMissionScreenBuy = false;
        sendReferenceToMenuManager();
    }

    void Update()
    {

    }

    private void sendReferenceToMenuManager()
    {
        SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.StoreMenuManager, gameObject);
    }


    public void FreeDeals()
    {
        if (UserPrefs.isAmazonBuild)
        {
        }
        else
        {

        }
    }

    public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        switch (btnName)
        {
            case ButtonNames.ButtonName.HOME:

                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
                break;

            case ButtonNames.ButtonName.BACK:

                BackActionListner();
                break;

            case ButtonNames.ButtonName.BANK:

                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BANKSCREEN);
                break;

            case ButtonNames.ButtonName.MISSIONS:

                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MISSIONSSCREEN);
                break;

            case ButtonNames.ButtonName.EQUIP:

                // Only the last character is parsed, so slots range from 0 to 9. For example, a
                // name ending in 3 selects weapon 3.
                int selection = int.Parse(btn.gameObject.name[btn.gameObject.name.Length - 1].ToString());

                // If the weapon is unlocked but not selected, it is equipped and logged. If it is
                // locked and not selected, BUYWEAPON opens. Clicking the already selected weapon
                // does nothing.
                if (StoreMenuStatus.IsWeaponUnlocked(selection) && !StoreMenuStatus.IsWeaponSelected(selection))
                {
                    UserPrefs.selectedWeapons[0] = selection;
                    UserPrefs.Save();


                                        if(selection == 1)
                                        {
                                        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store Selection Menu:Weapons:Pistol:Equip");
                                    }
                    else if (selection == 2)
                    {
                        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store Selection Menu:Weapons:MP5:Equip");
                    }
                    else if (selection == 3)
                    {
                        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store Selection Menu:Weapons:UMP:Equip");
                    }
                    else if (selection == 4)
                    {
                        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store Selection Menu:Weapons:Ak-74:Equip");
                    }
                    else if (selection == 5)
                    {
                        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store Selection Menu:Weapons:ACWR:Equip");
                    }


                    // Refreshes the weapon buttons so they show the new selection.
                    gameObject.GetComponent<StoreMenuStatus>().SetStatusOfWeapons();
                   
                }
                else if (!StoreMenuStatus.IsWeaponUnlocked(selection) && !StoreMenuStatus.IsWeaponSelected(selection))
                {
                    ParameterValues = new List<System.Object>();
                    ParameterValues.Add(selection);

                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYWEAPON);

                    // After the state switch, looks up a StoreMenuStatus in the scene and calls
                    // switchOffTutorialState on it if one exists.
                    StoreMenuStatus storeMenuStatus = FindObjectOfType(typeof(StoreMenuStatus)) as StoreMenuStatus;
                    if (storeMenuStatus)
                    {
                        storeMenuStatus.switchOffTutorialState();
                    }
                }
                break;
            
            case ButtonNames.ButtonName.BUYHEALTHKIT:

                int kitSlot = int.Parse(btn.gameObject.name[btn.gameObject.name.Length - 1].ToString());
                UISprite costTypeUISprite2 = btn.GetComponentInChildren<UISprite>();

                ParameterValues = new List<System.Object>();
                // Converts the kit slot to a zero-based item index placed after the weapons. For
                // example, with weaponsCount 5, slot 2 gives 2 + 5 - 1 = 6.
                ParameterValues.Add((kitSlot + WeaponController.weaponsCount) - 1);
                ParameterValues.Add(btn);
                ParameterValues.Add(costTypeUISprite2);
                ParameterValues.Add(1);                
                 
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYEQUIPMENT);

                StoreMenuStatus storeMenuStatus1 = FindObjectOfType(typeof(StoreMenuStatus)) as StoreMenuStatus;
                if (storeMenuStatus1)
                {
                    storeMenuStatus1.switchOffTutorialState();
                }

                    Debug.LogError("Reminder Remove Test Code");
                    // Slot 1 sets EquipedBinocolar to BASIC and slot 2 to ADCANCE, stored as the
                    // enum's hash code. Any other slot leaves it unchanged.
                    if (kitSlot == 1)
                    {
                        UserPrefs.EquipedBinocolar = RadarController.BINOCOLAR_DEVICES.BASIC.GetHashCode();
                    }
                    else if (kitSlot == 2)
                    {
                        UserPrefs.EquipedBinocolar = RadarController.BINOCOLAR_DEVICES.ADCANCE.GetHashCode();
                    }

                    break;

            case ButtonNames.ButtonName.BUYSHIELD:
                
                UILabel costUILabel = btn.GetComponentInChildren<UILabel>();
                UISprite costTypeUISprite = btn.GetComponentInChildren<UISprite>();

                // The shield amount is parsed from the sibling label named gun1Damage, so that
                // label must hold an integer string.
                int shild = int.Parse(btn.transform.parent.Find("gun1Damage").gameObject.GetComponent<UILabel>().text);

                // Captured before the label check, so the state is recorded even when no purchase
                // follows.
                state = SingeltonBase<GameManager>.Instance.GetPreviousGameState();

                // Only a button labelled BUY starts a purchase.
                if (costUILabel.text == "BUY")
                {                 
                    int shieldSlot = int.Parse(btn.gameObject.name[btn.gameObject.name.Length - 1].ToString());

                    ParameterValues = new List<System.Object>();
                    // Shield slots come after weapons and kits. For example, with 5 weapons and 2
                    // kits, slot 1 gives 1 + 7 - 1 = 7.
                    ParameterValues.Add((shieldSlot + (WeaponController.weaponsCount + WeaponController.healthKitCount) - 1));
                    ParameterValues.Add(btn);
                    ParameterValues.Add(costTypeUISprite);
                    ParameterValues.Add(shild);
                    
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYEQUIPMENT);

                    Debug.LogError("Reminder Remove Test Code");
                    // Slots 1 to 3 set EquipedRadar to BEEP_DISTANCE, BEEP_DISTANCE_DIRECTION and
                    // ADVANCE respectively. Any other slot leaves it unchanged.
                    if (shieldSlot == 1)
                    {
                        UserPrefs.EquipedRadar = RadarController.RADAR_DEVICES.BEEP_DISTANCE.GetHashCode();
                    }
                    else if (shieldSlot == 2)
                    {
                        UserPrefs.EquipedRadar = RadarController.RADAR_DEVICES.BEEP_DISTANCE_DIRECTION.GetHashCode();
                    }
                    else if (shieldSlot == 3)
                    {
                        UserPrefs.EquipedRadar = RadarController.RADAR_DEVICES.ADVANCE.GetHashCode();
                    }
                }
                break;

            case ButtonNames.ButtonName.FREECASH:
                UnityAdsHelper.isRewardedAd = true;
                UnityAdsHelper.ShowAd("rewardedVideoZone");
                SingeltonBase<GAManager>.Instance.LogDesignEvent("RewardedVideos:StoreScreen:FreeCash");
                break;
        }
    }

    /// <summary>
    /// Lets GameManager return to whatever state was current before the store.
    /// </summary>
    public void BackActionListner()
    {
        SingeltonBase<GameManager>.Instance.ChangeToPreviousState();
    }

    /// <summary>
    /// Refreshes the weapon buttons through the StoreMenuStatus component on this same object.
    /// </summary>
    public void updateStatus()
    {
        gameObject.GetComponent<StoreMenuStatus>().SetStatusOfWeapons();
    }

    /// <summary>
    /// Returns the list from the last buy click, or null if no buy has been clicked yet.
    /// </summary>
    public List<System.Object> getValues()
    {
        return ParameterValues;
    }
}
