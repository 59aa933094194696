/*
 * Reacts to one objective trigger: TriggerStart loops the attached audio, Failure stops it, and
 * Success completes the objective at most once. Success can be held back until the mission's kill
 * count is met. It then hides the indicator, schedules mission completion calls through Invoke,
 * and branches to a human or an animal shooting path. The human path frees the civilian, clears
 * hurdles, advances the tutorial state and deploys an object. After timeToActivate seconds it
 * shows the next objective and deactivates this GameObject.
 */
using UnityEngine;
public class ObjectiveAchieved : TriggerSuccessFailureController
{
    public enum NextObjective
    {
        NONE,
        LOOK_DOWNSTAIRS,
        MOVE_TOWARDS_TRAIN,
        MOVE_DOWNSTAIRS,
        LOOK_ENEMY
    }

    public bool isFinalObjective;
    public bool isLevelEndObjective;

    TypeWriterScript labelWriter;
    /// <summary>
    /// Latch set by Success once the objective is accepted; while it stays false, a later Success
    /// call runs the whole check again.
    /// </summary>
    bool isObjectiveAcived = false;
    public tutorial.Tuto_State tutorialState;

    public string textToDisplay;
    public string nextObjectiveTextToDisplay;
    public string textToDisplayOnStart;

    public GameObject objectiveIndicator;
    public GameObject nextObjective;//shows next objective
    public bool isZeroEnemyCheckPoint = false;
    public GameObject civlian;
    public GameObject hurdle;
    public GameObject[] hurdles;
    public int NoOfHurdles;
    /// <summary>
    /// Delay in seconds before displayNextObjective runs on the human path; with the default 4 it
    /// fires after the 1.0 and 1.5 second completion calls scheduled in Success.
    /// </summary>
    public float timeToActivate = 4;

    public NextObjective nextObjec;
    public bool civlianActiveState;
    public GameObject objectToDeploay;
    public bool isToSetPositionOfDeploy = true;
    public bool isTutorialPoint;

    public bool animalShooting = false;
    public tutorial.Tuto_State nextObj;

    void Start()
    {
        // Caches the instruction label's typewriter for displayNextObjective, so an object tagged
        // InstructionLabel must exist when Start runs.
        labelWriter = GameObject.FindGameObjectWithTag("InstructionLabel").GetComponent<TypeWriterScript>();
    }

    public override void Failure()
    {
        // Stops the objective's audio only when sound is enabled and a source is playing; the
        // latch is left unchanged.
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
                // Returning before the latch is set lets a later Success retry once enough enemies
                // are down.
                return;
            }

            isObjectiveAcived = true;

            // The completion banner is shown only from mission 4 on; missions 1 to 3 skip it but
            // still run the rest of the sequence.
            if (UserPrefs.currentMissionNo > 3)
            {
                MenuManager.Instance.showObjectiveComplete(textToDisplay, true);
            }
            if (isFinalObjective)
            {
                // Invoke calls a method by name after a delay in seconds, so these strings must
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
            if (!animalShooting)
            {
                // The human path defers the next objective by timeToActivate; the animal path
                // shows it at once and never deactivates this GameObject.
                forHumansShooting();
            }
            else
            {
                forAnimalShooting();
            }

           

            //Stop audio for comple
            if (UserPrefs.isSoundEnabled && GetComponent<AudioSource>() && GetComponent<AudioSource>().isPlaying)
                GetComponent<AudioSource>().Stop();
        }
    }

    public void forAnimalShooting()
    {
        if (nextObjective)
            nextObjective.SetActive(true);

        // Moves the tutorial controller to its swipe step whenever the animal path runs, with no
        // check on tutorial progress.
        tutorial.TutorialController.Instance.SetState(tutorial.Tuto_State.SWIPE_TO_ROTATE);
    }

    public void forHumansShooting()
    {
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

        if (!UserPrefs.isTutorialCompleted && TutorialControl.Instance.currentState == TutorialControl.TutorialState.MOVE_DOWNSTAIRS && isTutorialPoint)
        {
            TutorialControl.Instance.SetState(TutorialControl.TutorialState.MOVE_SUCCESSFUL);
        }



        //Look downstair need to pass value as 'True' to tutorial controller
        //initiating look _attack sequence for Tutorial
        if (nextObjec == NextObjective.LOOK_DOWNSTAIRS)
        {
            // lookAtNo is assigned before SetState, so the value is in place for the state change;
            // REMOVE_WALK_SPRITE is set before CAMERA_THIRD_TUTORIAL.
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
                // The position is set after activation, at the weapon controller's deploy point.
                objectToDeploay.transform.position = WeaponController.Instance.objectDeployPoint.transform.position;
            }
        }
    }

    public override void TriggerStart()
    {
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
        // Remaining is TotalEnemiesToKill minus enemyKilled; with 10 to kill, 9 kills leave 1 and
        // return false, while 10 or 12 kills give 0 or -2 and return true.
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

        // An empty text skips the label entirely; otherwise the text is typed and hidden again
        // after 4 seconds.
        if (!nextObjectiveTextToDisplay.Equals(string.Empty))
        {
            labelWriter.displayInstruction(nextObjectiveTextToDisplay);
            labelWriter.HideText(4f);
            if (labelWriter)
                labelWriter.enabled = true;
        }

        // Announces the next objective text through the same banner used on completion, with the
        // flag false instead of true.
        if (nextObjective)
            MenuManager.Instance.showObjectiveComplete(nextObjectiveTextToDisplay, false);

        // Deactivates this objective's GameObject as the last step of the human path.
        this.gameObject.SetActive(false);



    }
}
