/*
 * Unlock-all-episodes dialog. Start pulls the environment objects and the unlock-all button from
 * MenuManager.getValues before registering, so whoever opens the dialog must first store them as
 * [GameObject[] environments, GameObject button]. BUY_ALL_EPISODES returns to the previous state
 * and calls PurchasePackage(7). If UserPrefs.isUnlockAll is true afterwards, it writes -1 for each
 * environment's unlock count, refreshes that environment and hides the button.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnlockAllEpisodesMenuManager : IMenuManager {

    void Start()
    {
        setValues();
        sendReferenceToMenuManager();
    }

    void Update()
    {

    }

    #region MemberVariables
    private GameObject unlockAllBtn;
    private GameObject[] environments;
    private List<System.Object> ParameterValues;
    #endregion

    private void sendReferenceToMenuManager()
    {
        SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.UnlockAllEpisodesMenuManager, gameObject);
    }

    public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {

        switch (btnName)
        {
            case ButtonNames.ButtonName.CANCEL:

                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
                break;

            case ButtonNames.ButtonName.BUY_ALL_EPISODES:

                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());

                SingeltonBase<GameManager>.Instance.PurchasePackage(7);

                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

                
                SingeltonBase<GAManager>.Instance.LogDesignEvent("EnvironmentMenu:UnlockAll:Buy");

                // The flag is checked immediately after the purchase call, so this screen updates
                // only if the call has already set isUnlockAll. Otherwise nothing on the screen
                // changes.
                if (UserPrefs.isUnlockAll)
                {
                    for (int i = 0; i < environments.Length; i++)
                    {
                        // Writes -1 at every index up to environments.Length, so
                        // UnlockEnvLevelsCount needs at least that many entries.
                        UserPrefs.UnlockEnvLevelsCount[i] = -1;

                        environments[i].GetComponent<EnvironmentInfo>().setStatus();
                    }

                    unlockAllBtn.SetActive(false);
                }

                break;
        }
    }

    public void setValues()
    {
        // Index 0 must hold a GameObject[] and index 1 a GameObject. A value of any other type
        // becomes null through the as casts.
        List<System.Object> ParameterValue = SingeltonBase<MenuManager>.Instance.getValues();

        environments = ParameterValue[0] as GameObject[];

        unlockAllBtn = ParameterValue[1] as GameObject;

    }

}
