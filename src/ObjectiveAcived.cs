/*
 * Drives one objective trigger: TriggerStart shows the start instruction and loops the attached
 * audio, Failure stops that audio, and Success completes the objective at most once. Success can
 * be refused until the mission's kill count is met; it then writes a reminder to the instruction
 * label and leaves the latch open. Once accepted, it hides the indicator, schedules mission
 * completion calls with Invoke, frees the civilian, clears hurdles, advances the tutorial and
 * deploys an object. After timeToActivate seconds, displayNextObjective shows the next objective
 * and deactivates this GameObject.
 */
using System;
using System.Linq;
using UnityEngine;

public class ObjectiveAcived : TriggerSuccessFailureController
{
    public bool isFinalObjective;
    public bool isLevelEndObjective;
    public string textToDisplay;
    public string nextObjectiveTextToDisplay;
    public string textToDisplayOnStart;
    public GameObject nextObjective;
    TypeWriterScript labelWriter;
	/// <summary>
	/// Latch set by Success once the objective is accepted; while it stays false, every Success
	/// call repeats the enemy check.
	/// </summary>
	private bool isObjectiveAcived=false;
    public bool isZeroEnemyCheckPoint = false;
    public GameObject objectiveIndicator;
    public GameObject civlian;
    public GameObject hurdle;
    public GameObject[] hurdles;
    public int NoOfHurdles;
    /// <summary>
    /// Seconds before displayNextObjective runs; with the default 4 it fires after the 1.0 and 1.5
    /// second completion calls.
    /// </summary>
    public float timeToActivate = 4;

    public NextObjective nextObjec;
    public bool civlianActiveState;
    public GameObject objectToDeploay;
    public bool isToSetPositionOfDeploy = true;
    public bool isTutorialPoint;
    public enum NextObjective
    {
        NONE,
        LOOK_DOWNSTAIRS,
        MOVE_TOWARDS_TRAIN,
        MOVE_DOWNSTAIRS,
        LOOK_ENEMY
    }
    void Start()
    {
        // Success, TriggerStart and displayNextObjective all write through this typewriter, so a
        // label tagged InstructionLabel must exist when Start runs.
        labelWriter = GameObject.FindGameObjectWithTag("InstructionLabel").GetComponent<TypeWriterScript>();
    }

    public override void Failure()
    {
        if (UserPrefs.isSoundEnabled && GetComponent<AudioSource>() && GetComponent<AudioSource>().isPlaying)
            GetComponent<AudioSource>().Stop();
    }

    public override void Success()
    {
        if (!isObjectiveAcived)
        {
            //don't start objective untill all the enemies are Cleard from scene
            if (isZeroEnemyCheckPoint && !isEnemiesCleard())
            {
                //On Failure
                labelWriter.enabled = true;
                labelWriter.displayInstruction("Finish your job to complete this mission");
                // Returning before the latch is set lets a later Success retry once enough enemies
                // are down.
                return;
            }

            isObjectiveAcived = true;

            labelWriter.enabled = true;
            if (UserPrefs.currentMissionNo > 3)
            {
                // From mission 4 on, the label is hidden with no delay and the completion banner
                // is shown; earlier missions skip both.
                labelWriter.HideText(0f);
                MenuManager.Instance.showObjectiveComplete(textToDisplay, true);
            }
            if (isFinalObjective)
            {
                // Invoke calls methods by name after a delay in seconds, so these strings must
                // match the private methods below.
                this.Invoke("checkForLevelCompleteion", 1.0f);
            }
            if (isLevelEndObjective)
            {
                this.Invoke("LevelEndDialog", 1.5f);
            }

            // Dereferenced without a check, so every instance needs an indicator assigned.
            objectiveIndicator.SetActive(false);
            // if it is not object successAction wait for 4 sec to display next intstruction
            this.Invoke("displayNextObjective", timeToActivate);

            //civlian should walk and interact with player
            if (civlian)
            {
                civlian.SetActive(civlianActiveState);
                //updating civilian position to center of the screen pos
                Vector3 camViewCenter = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 5f));
                civlian.transform.position = new Vector3(camViewCenter.x, civlian.transform.position.y, camViewCenter.z);

                ModeController mode = (ModeController)FindObjectOfType(typeof(ModeController));
                // Turns the civilian toward the player that ModeController reports as active, then
                // releases the player's touch input.
                civlian.transform.LookAt(mode.getActivePlayer().transform);
                MenuManager.Instance.releasePlayerTouches();
            }
            if (hurdle)
                hurdle.SetActive(false);

            //disable hurdles
            for (int i = 0; i < NoOfHurdles; i++)
            {
                if (hurdles[i])
                    hurdles[i].SetActive(false);
            }



            /**********************  Tutorial level implementation ***********************************/

            if (!UserPrefs.isTutorialCompleted&&TutorialControl.Instance.currentState ==TutorialControl.TutorialState.MOVE_DOWNSTAIRS&& isTutorialPoint)
            {
                TutorialControl.Instance.SetState(TutorialControl.TutorialState.MOVE_SUCCESSFUL);
            }
            
            

            //Look downstair need to pass value as 'True' to tutorial controller
            //initiating look _attack sequence for Tutorial
            if (nextObjec == NextObjective.LOOK_DOWNSTAIRS)
            {
                // lookAtNo is assigned before SetState, so the value is in place for the state
                // change; REMOVE_WALK_SPRITE comes before CAMERA_THIRD_TUTORIAL.
                TutorialControl.lookAtNo = 1;
                TutorialControl.Instance.SetState(TutorialControl.TutorialState.REMOVE_WALK_SPRITE);
                TutorialControl.Instance.SetState(TutorialControl.TutorialState.CAMERA_THIRD_TUTORIAL);
            }
            else if (nextObjec == NextObjective.LOOK_ENEMY)
            {
                TutorialControl.lookAtNo = 2;
                TutorialControl.Instance.SetState(TutorialControl.TutorialState.CAMERA_THIRD_TUTORIAL);
            }


            //This should be the last thing as other object componets will be initialized when active is true
            if (objectToDeploay)
            {
                objectToDeploay.SetActive(true);
                //make the object in such a position as in level 1 (up the WEAPON_MARKER)
                if (isToSetPositionOfDeploy)
                {
                    // The position is set after activation, at the weapon controller's deploy
                    // point.
                    objectToDeploay.transform.position = WeaponController.Instance.objectDeployPoint.transform.position;
                }
            }



            //Stop audio for comple
            if (UserPrefs.isSoundEnabled && GetComponent<AudioSource>() && GetComponent<AudioSource>().isPlaying)
                GetComponent<AudioSource>().Stop();
        }
    }
    public override void TriggerStart()
    {
        // The start text is written on every TriggerStart, even when the audio is already playing.
        labelWriter.displayInstruction(textToDisplayOnStart);
        
        // The audio is started only if it is not already playing, so repeated TriggerStart calls
        // do not restart it.
        if (UserPrefs.isSoundEnabled && GetComponent<AudioSource>() && !GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Play();
            GetComponent<AudioSource>().loop = true;
        }
    }

    private void checkForLevelCompleteion()
    {
        GameObject.Find("MissionManager").GetComponent<MissionManager>().ObjectiveAcived();
    }
    
    private void LevelEndDialog()
    {
        if (isLevelEndObjective)
        {
            GameObject.Find("MissionManager").GetComponent<MissionManager>().waitBeforeCompleteMission();
        }
    }
    /// <summary>
    /// check for is enemies if the scene are cleard
    /// </summary>
    private bool isEnemiesCleard()
    {
        // Remaining is TotalEnemiesToKill minus enemyKilled; with 5 to kill, 4 kills leave 1 and
        // return false, while 5 kills give 0 and return true.
        if (MissionManager.currentMission.TotalEnemiesToKill - MissionManager.currentMission.enemyKilled <= 0)
        {
            return true;
        }
        else
            return false;
    }

    private void displayNextObjective()
    {
        if (nextObjective)
            nextObjective.SetActive(true);
        
        // An empty text skips the label; otherwise the text is typed and hidden again after 4
        // seconds.
        if (!nextObjectiveTextToDisplay.Equals(string.Empty))
        {
            labelWriter.displayInstruction(nextObjectiveTextToDisplay);
            labelWriter.HideText(4f);
            if (labelWriter)
                labelWriter.enabled = true;
        }

        // Announces the next objective text through the completion banner, with the flag false
        // instead of true.
        if (nextObjective)
            MenuManager.Instance.showObjectiveComplete(nextObjectiveTextToDisplay, false);

        // Deactivates this objective's GameObject as the final step once the next objective is
        // shown.
        this.gameObject.SetActive(false);



    }
}
