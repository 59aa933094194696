/*
 * Rate-us dialog in two steps. Start shows step one and hides step two when step1UI is assigned,
 * then registers with MenuManager. OK advances to step two, RATEUS opens the store page through
 * RateUs, and CANCEL reloads the menus scene with time restored. Every choice except CANCEL is
 * logged to GAManager.
 */
using UnityEngine;

public class RateUsMenuManager : IMenuManager
{
    public GameObject step1UI;
    public GameObject step2UI;

    void Start()
    {
        // The panels are toggled only when step1UI is assigned, and step2UI must then be assigned
        // as well.
        if (step1UI)
        {
            step1UI.SetActive(true);
            step2UI.SetActive(false);
        }

        sendReferenceToMenuManager();
    }

    void Update()
    {
    }

    private void sendReferenceToMenuManager()
    {
        SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.RateUsMenuManager, gameObject);
    }

    public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        switch (btnName)
        {
            case ButtonNames.ButtonName.RATEUS:
                RateUs();
                SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUs:RateNow");
                break;

            case ButtonNames.ButtonName.CANCEL:
                Application.LoadLevelAsync("MenusScene");
                Time.timeScale = 1;
                break;

            case ButtonNames.ButtonName.OK:
                if(step1UI)
                {
                    step1UI.SetActive(false);
                    step2UI.SetActive(true);
                }
                SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUs:Yes");
                break;
        }
    }

    /// <summary>
    /// Picks the store link by build type, marks the game as rated, then tears down this dialog and
    /// reloads the menus scene with the clock running, as CANCEL does (after a win the clock stops
    /// under this dialog).
    /// </summary>
    private void RateUs()
    {
        if(UserPrefs.isAmazonBuild)
        {
            Application.OpenURL("amzn://apps/android?p=com.brilaro.jungle.dino.hunting3d");
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.brilaro.jungle.dino.hunting3d");
        }
        UserPrefs.isRatesUS = true;
        SingeltonBase<GameManager>.Instance.SubmitAchievement();
        // The dialog object is destroyed and unused assets are released before the scene load
        // starts.
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        Application.LoadLevelAsync("MenusScene");
        Time.timeScale = 1;
    }

    private void sendRateUsCall()
    {
        Debug.Log("sendRateUsCall");
    }

}
