/*
 * Revive offer shown during gameplay. Start clears isRevivePlayer, disables player controls and
 * freezes time with timeScale 0. FREECASH shows a rewarded ad, sets isRevivePlayer, removes the
 * screen, and restores time and controls. CANCEL restores time, ends the level and flags game
 * over. Both choices are logged per mission.
 */
using UnityEngine;

public class ReviveMenuManager : IMenuManager {

    /// <summary>
    /// Set when the player picks the ad revive, and cleared each time this screen starts.
    /// </summary>
    public static bool isRevivePlayer = false;

    public static bool IS_REVIEW_PLAYER_SHOWN = false;

    void Start()
    {
        isRevivePlayer = false;


        SingeltonBase<MenuManager>.Instance.DisablePlayerControls(false);
        // Freezes gameplay behind the dialog. Both buttons set timeScale back to 1.
        Time.timeScale = 0;

        sendReferenceToMenuManager();
    }


    void Update()
    { 
    }

    private void sendReferenceToMenuManager()
    {
        SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.ReviveMenuManager, gameObject);
    }

    public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        switch (btnName)
        {
            case ButtonNames.ButtonName.FREECASH:

                UnityAdsHelper.ShowAd("rewardedVideoZone");
                isRevivePlayer = true;

                // The screen is found by tag and destroyed. Unity defers the destroy to the end of
                // the frame, so the remaining lines of this case still run.
                if (GameObject.FindWithTag("ReviveScreen") != null)
                {
                    Destroy(GameObject.FindWithTag("ReviveScreen"));
                }

                Time.timeScale = 1;

                SingeltonBase<MenuManager>.Instance.enablePlayerControles();

                SingeltonBase<MenuManager>.Instance.hideDeathSprite();

                // Clears the last-bullet flag so the revived player continues.
                MissionManager.LastBullet = false;

                SingeltonBase<GAManager>.Instance.LogDesignEvent("Revive::Mission" + UserPrefs.currentMissionNo + ":Yes");
                SingeltonBase<GAManager>.Instance.LogDesignEvent("RewardedVideos:ReviveScreen");
                break;

                
            case ButtonNames.ButtonName.CANCEL:

                Time.timeScale = 1;
                SingeltonBase<MenuManager>.Instance.levelEnd();
                GameManager.isGameOver = true;
                ModeController.isStoryModeActive = false;

                SingeltonBase<GAManager>.Instance.LogDesignEvent("Revive::Mission" + UserPrefs.currentMissionNo + ":No");

                if (GameObject.FindWithTag("ReviveScreen") != null)
                {
                    Destroy(GameObject.FindWithTag("ReviveScreen"));
                }
                break;
        }
    }
}
