/*
 * Drives the med-kit prompt. An object tagged MedicalKitScreen pauses the game in Start and words
 * the prompt as a use offer or a buy offer, depending on the stored kit count. Buttons named
 * cancelBtn, okBtn or okRetry set time back to 1, restore player controls, destroy the prompt and
 * log an analytics design event. The two confirm buttons call useOrBuyKit, which spends a stored
 * kit if there is one, otherwise spends cash if there is enough, and then saves.
 */
using UnityEngine;

public class MedicalKitListener : MonoBehaviour
{
    /// <summary>
    /// Start fills these only when label is assigned, but lablePrice and cash are then used without
    /// a check, so all three must be assigned together.
    /// </summary>
    public UILabel label;
    public UILabel lablePrice;
    public GameObject cash;
    // Use this for initialization
    void Start()
    {
        // Only the screen object sets up the prompt; the buttons that carry the same script skip
        // this and are told apart by name in OnClick.
        if (this.gameObject.tag == "MedicalKitScreen")
        {
            SingeltonBase<MenuManager>.Instance.DisablePlayerControls(false);
            // Freezes time-scaled updates while the prompt is open; each handled button in OnClick
            // sets the scale back to 1.
            Time.timeScale = 0;
            // With at least one kit the text offers to use one and hides the price; with zero kits
            // it offers to buy one and shows Constants.medicalKitSinglePrice followed by '?'.
            if (UserPrefs.totalHealthKits > 0 && label)
            {

                label.text = "Do you want to use a Med-Kit?";
                cash.gameObject.SetActive(false);
                lablePrice.text = string.Empty;
            }
            else if (label)
            {
                label.text = "Do you want to buy a Medi-Kit for ";
                cash.gameObject.SetActive(true);
                lablePrice.text = Constants.medicalKitSinglePrice + "?";
                Debug.Log("Med Price " + Constants.medicalKitSinglePrice);
            }
        }
    }

    /// <summary>
    /// Dispatches on the GameObject's name; any name other than the three handled here does
    /// nothing, not even unpausing.
    /// </summary>
    void OnClick()
    {
        if (this.gameObject.name == "cancelBtn")
        {
            Time.timeScale = 1;
            SingeltonBase<MenuManager>.Instance.enablePlayerControles();
            // Cancel also removes any TutorialDialog and spends nothing.
            Destroy(GameObject.FindGameObjectWithTag("MedicalKitScreen"));
            Destroy(GameObject.FindGameObjectWithTag("TutorialDialog"));
            ModeController.isStoryModeActive = false;


            // Mission 6 logs under a Tutorial:Menus prefix and other missions under HUD. For
            // example, environment index 1 and mission 3 give "HUD:Enviornment02_" +
            // environments[1] + ":Mission3:CancelMedKit". The '0' is literal, so index 9 would
            // give Enviornment010.
            if (UserPrefs.currentMissionNo == 6)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Menus:Enviornment0" + (UserPrefs.currentEnvironmentNo + 1) + "_" + UserPrefs.environments[UserPrefs.currentEnvironmentNo] + ":Mission" + UserPrefs.currentMissionNo + ":CancelMedKit");
            }
            else
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("HUD:Enviornment0" + (UserPrefs.currentEnvironmentNo + 1) + "_" + UserPrefs.environments[UserPrefs.currentEnvironmentNo] + ":Mission" + UserPrefs.currentMissionNo + ":CancelMedKit");
            }
        }
        else if (this.gameObject.name == "okBtn")
        {
            Time.timeScale = 1;
            SingeltonBase<MenuManager>.Instance.enablePlayerControles();
            // The kit is used or bought before the prompt is destroyed.
            useOrBuyKit();
            Destroy(GameObject.FindGameObjectWithTag("MedicalKitScreen"));



            if (UserPrefs.currentMissionNo == 6)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Menus:Enviornment0" + (UserPrefs.currentEnvironmentNo + 1) + "_" + UserPrefs.environments[UserPrefs.currentEnvironmentNo] + ":Mission" + UserPrefs.currentMissionNo + ":ConfirmMedKit");
            }
            else
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("HUD:Enviornment0" + (UserPrefs.currentEnvironmentNo + 1) + "_" + UserPrefs.environments[UserPrefs.currentEnvironmentNo] + ":Mission" + UserPrefs.currentMissionNo + ":ConfirmMedKit");
            }
        }
        else if (this.gameObject.name == "okRetry")
        {
            Time.timeScale = 1;
            SingeltonBase<MenuManager>.Instance.enablePlayerControles();
            // okRetry differs from okBtn only in clearing the blood sprites first.
            SingeltonBase<MenuManager>.Instance.deactivateBloodSprites();
            useOrBuyKit();
            Destroy(GameObject.FindGameObjectWithTag("MedicalKitScreen"));



            if (UserPrefs.currentMissionNo == 6)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Menus:Enviornment0" + (UserPrefs.currentEnvironmentNo + 1) + "_" + UserPrefs.environments[UserPrefs.currentEnvironmentNo] + ":Mission" + UserPrefs.currentMissionNo + ":ConfirmMedKit");
            }
            else
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("HUD:Enviornment0" + (UserPrefs.currentEnvironmentNo + 1) + "_" + UserPrefs.environments[UserPrefs.currentEnvironmentNo] + ":Mission" + UserPrefs.currentMissionNo + ":ConfirmMedKit");
            }
        }
    }

    /// <summary>
    /// A stored kit takes precedence over cash. If there is no kit and not enough cash, only story
    /// mode is cleared, yet the calling button still closes the prompt.
    /// </summary>
    public void useOrBuyKit()
    {
        ModeController.isStoryModeActive = false;
        if (UserPrefs.totalHealthKits > 0)
        {
            SingeltonBase<MenuManager>.Instance.RefelHealth(UserPrefs.totalHealthKits);
            UserPrefs.totalHealthKits--;

            UserPrefs.Save();

            // Shows the remaining count, or '+' once it reaches 0. For example, 1 kit before use
            // displays '+'. This needs an active object named healthKitLabel with a UILabel.
            GameObject.Find("healthKitLabel").GetComponent<UILabel>().text = (UserPrefs.totalHealthKits > 0 ? UserPrefs.totalHealthKits.ToString() : "+");
        }
        else if (UserPrefs.totalCash >= Constants.medicalKitSinglePrice)
        {
            SingeltonBase<MenuManager>.Instance.RefelHealth(UserPrefs.totalHealthKits);
            // Cash is only taken when it covers the full price, so this path never drives
            // totalCash below zero.
            UserPrefs.totalCash -= Constants.medicalKitSinglePrice;
            UserPrefs.Save();
        }
    }
}
