/*
 * Pause dialog that shows the current mission's dinosaur names and targets, and lets the player
 * resume or abandon the mission. Start fills the labels from the MissionManager entry for
 * currentMissionNo, registers with MenuManager and disables player controls. Because missions are
 * one-based, the entry index is currentMissionNo - 1. RESUME returns to the previous state and
 * restarts time, while ABORT saves progress and loads the menus scene.
 */
using UnityEngine;

public class PauseMenuManager : IMenuManager
{
    public GameObject target1;
    public GameObject target2;
    public GameObject dino1;
    public GameObject dino2;

    void Start()
    {
        dino1.GetComponent<UILabel>().text = MissionManager.mission[UserPrefs.currentMissionNo - 1].DinoNames[0].ToString();
        target1.GetComponent<UILabel>().text = MissionManager.mission[UserPrefs.currentMissionNo - 1].Targets[0];

        // With exactly two dinosaurs, the first row moves to y = 199.2 and the second row is
        // shown. Any other count hides the second row.
        if (MissionManager.mission[UserPrefs.currentMissionNo - 1].DinoNames.Length == 2)
        {
            dino1.transform.localPosition = new Vector3(dino1.transform.localPosition.x, 199.2f, dino1.transform.localPosition.z);
            target1.transform.localPosition = new Vector3(target1.transform.localPosition.x, 199.2f, target1.transform.localPosition.z);

            dino2.SetActive(true);
            target2.SetActive(true);
            dino2.GetComponent<UILabel>().text = MissionManager.mission[UserPrefs.currentMissionNo - 1].DinoNames[1].ToString();
            target2.GetComponent<UILabel>().text = MissionManager.mission[UserPrefs.currentMissionNo - 1].Targets[1];
        }
        else
        {
            target2.SetActive(false);
            dino2.SetActive(false);
        }




        sendReferenceToMenuManager();
        SingeltonBase<MenuManager>.Instance.DisablePlayerControls(false);
    }

    void Update()
    {

    }

    private void sendReferenceToMenuManager()
    {
        SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.PauseMenuManager, gameObject);
    }

    public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        switch (btnName)
        {
            case ButtonNames.ButtonName.RESUME:
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
                SingeltonBase<MenuManager>.Instance.enablePlayerControles();
                Time.timeScale = 1;
                break;

            case ButtonNames.ButtonName.ABORT:

                // Removes any open tutorial dialog before leaving the mission.
                if (GameObject.FindWithTag("TutorialDialog") != null)
                {
                    Destroy(GameObject.FindWithTag("TutorialDialog"));
                }


                // A player with any shield level other than NONE has the shield reset to 100 on
                // abort.
                if(UserPrefs.currentShieldType != Shield.SHIELD_LEVEL.NONE.GetHashCode())
                {
                    UserPrefs.shield = 100;
                }

                UserPrefs.isMissionCompleted = false;
                // Headshots earned so far are still credited, floored to a whole number. For
                // example, 3.7 adds 3 to totalSkulls.
                UserPrefs.totalSkulls += Mathf.FloorToInt(MissionManager.headShots);
                UserPrefs.Save();
                Application.LoadLevelAsync("MenusScene");

                // Restores normal time together with the scene load.
                Time.timeScale = 1;
                break;
        }
    }

}
