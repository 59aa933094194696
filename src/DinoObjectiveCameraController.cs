/*
 * Runs the pre-mission objective preview. When objectives exist, it enables a camera that flies
 * over each one in turn. When gameplay begins, it hides the preview and returns control to the
 * player. showObjectiveScreen advances the shared lastId index and reschedules itself through
 * showNextObjective every nextObjectiveTime seconds until beginGame sets isBeginGame. Each step
 * lifts the previous objective's activator point and schedules deactive two seconds later to hide
 * it, so deactive relies on lastId as it stands after that step's increment.
 */
using UnityEngine;
using tutorial;

public class DinoObjectiveCameraController : MonoBehaviour
{
    /// <summary>
    /// Static flag raised by beginGame and lowered by every deactive call; Start does not reset it.
    /// </summary>
    public static bool IS_CHECK_PLAYER_POSITION = false;

    public MiniMission minimission;
    /// <summary>
    /// Seconds between preview steps. Because this is longer than the two-second deactive delay,
    /// lastId has not moved again by the time deactive runs.
    /// </summary>
    float nextObjectiveTime = 6f;
    public GameObject mCamera;
    public SmoothFollowCSharp smoothFollowCSharp;
    /// <summary>
    /// Index of the next objective to preview; after each preview step it is one past the objective
    /// now on screen.
    /// </summary>
    int lastId = 0;
    /// <summary>
    /// Static values outlive a scene load, so Start clears this one to make a reloaded scene begin
    /// with the preview again.
    /// </summary>
    public static bool isBeginGame;

    void Start()
    {
        isBeginGame = false;
        GameObject objectiveText = GameObject.Find("Objective_label");
        if (objectiveText)
        {
            objectiveText.GetComponent<UILabel>().text = MissionManager.currentMission.missionInfo.missionDescription;
        }
        // With no objectives the preview is skipped at once: the camera is turned off, the
        // objective camera UI is hidden and player input is restored.
        if (minimission.getObjectiveList().Count > 0)
        {
            mCamera.SetActive(true);
            showObjectiveScreen();
        }
        else
        {
            mCamera.SetActive(false);
            SingeltonBase<MenuManager>.Instance.showObjectiveCamera(false, string.Empty);
            UserPrefs.isPlayerMovementDisabled = false;
            SingeltonBase<MenuManager>.Instance.enablePlayerControles();
        }
    }

    /// <summary>
    /// Ends the preview by hiding the preview camera and UI, lifting the last shown activator to y
    /// 50 and re-enabling player movement. With a single objective, lastId is 1 by now, so both
    /// branches act on index 0. Always returns true.
    /// </summary>
    public bool beginGame()
    {
        IS_CHECK_PLAYER_POSITION = true;
        isBeginGame = true;
        SingeltonBase<MenuManager>.Instance.showObjectiveCamera(false, string.Empty);

        mCamera.SetActive(false);
        if (minimission.getObjectiveList().Count == 1)
        {
            iTween.MoveTo(minimission.getObjectiveList()[0].activatorPoint, iTween.Hash("y", 50, "time", 2f));
            Invoke("deactive", 2);
        }

        if (lastId > 0)
        {
            iTween.MoveTo(minimission.getObjectiveList()[lastId - 1].activatorPoint, iTween.Hash("y", 50, "time", 2f));
            Invoke("deactive", 2);
            minimission.getObjectiveList()[lastId - 1].targetPoint.SetActive(false);
        }
        // Mission 2 hands over to the tutorial at its binoculars step.
        if (UserPrefs.currentMissionNo == 2)
        {
            TutorialController.Instance.SetState(Tuto_State.TURN_ON_BINOCULARS);
        }
        UserPrefs.isPlayerMovementDisabled = false;
        SingeltonBase<MenuManager>.Instance.enablePlayerControles();
        return true;
    }

    /// <summary>
    /// Shows objective lastId and schedules the next step, returning false. Once lastId has reached
    /// the end of the list it changes nothing and returns true.
    /// </summary>
    public bool showObjectiveScreen()
    {
        if (lastId < minimission.getObjectiveList().Count)
        {
            UserPrefs.isPlayerMovementDisabled = true;
            minimission.getObjectiveList()[lastId].targetPoint.SetActive(true);
            if (lastId == 0)
            {
                // iTween.MoveFrom animates from y 50 down to the current position, so the first
                // activator drops into place.
                iTween.MoveFrom(minimission.getObjectiveList()[lastId].activatorPoint, iTween.Hash("y", 50, "time", 1));
                minimission.getObjectiveList()[lastId].activatorPoint.SetActive(true);
            }
            // Only the height of the follow rig is forced to 40; x and z are left to the follow
            // script.
            smoothFollowCSharp.gameObject.transform.position = new Vector3(smoothFollowCSharp.gameObject.transform.position.x, 40.0f, smoothFollowCSharp.gameObject.transform.position.z);

            smoothFollowCSharp.target = minimission.getObjectiveList()[lastId].targetPoint.transform;
            smoothFollowCSharp.enabled = true;

            if (lastId > 0)
            {
                iTween.MoveTo(minimission.getObjectiveList()[lastId - 1].activatorPoint, iTween.Hash("y", 50, "time", 2f));
                Invoke("deactive", 2);
                minimission.getObjectiveList()[lastId - 1].targetPoint.SetActive(false);
            }

            // Example with three objectives: entering with lastId 1 shows index 1, lifts index 0
            // and leaves lastId at 2, so the deactive call two seconds later hides index lastId -
            // 2 = 0.
            lastId++;

            string text = "BEGIN";
            if (lastId < minimission.getObjectiveList().Count)
            {
                // The following objective's activator is dropped in ahead of its own preview step.
                iTween.MoveFrom(minimission.getObjectiveList()[lastId].activatorPoint, iTween.Hash("y", 50, "time", 1f));
                minimission.getObjectiveList()[lastId].activatorPoint.SetActive(true);
            }
            // Invoke calls by method name, so renaming showNextObjective or deactive breaks these
            // schedules without a compile error.
            Invoke("showNextObjective", nextObjectiveTime);
            SingeltonBase<MenuManager>.Instance.showObjectiveCamera(true, text);
            return false;
        }
        return true;
    }



    /// <summary>
    /// Stops the self-rescheduling chain once beginGame has run.
    /// </summary>
    void showNextObjective()
    {
        if (!isBeginGame)
            showObjectiveScreen();
    }
    /// <summary>
    /// Hides the activator that was lifted two seconds earlier. After beginGame it also parks every
    /// activator at y 50 and hides them all.
    /// </summary>
    void deactive()
    {

        if (minimission.getObjectiveList().Count == 1)
        {
            minimission.getObjectiveList()[0].activatorPoint.SetActive(false);
        }
        else if (lastId > 1)
            minimission.getObjectiveList()[lastId - 2].activatorPoint.SetActive(false);
        if (isBeginGame)
        {
            for (int i = 0; i < minimission.getObjectiveList().Count; i++)
            {
                minimission.getObjectiveList()[i].activatorPoint.transform.position = new Vector3(minimission.getObjectiveList()[i].activatorPoint.transform.position.x, 50, minimission.getObjectiveList()[i].activatorPoint.transform.position.z);
                minimission.getObjectiveList()[i].activatorPoint.SetActive(false);
            }
        }
        IS_CHECK_PLAYER_POSITION = false;
    }

}
