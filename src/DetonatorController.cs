/*
 * Models a bomb that is either defused through the trigger callbacks it overrides or explodes,
 * whether on a timer, through WaitBeforExplode, or when another bomb's blast reaches it. Start or
 * InitMissionTimedBomb schedule initExplosion with Invoke. For a mission bomb that is still live,
 * initExplosion shows the explosion camera, calls DisablePlayerControls, then runs Explode and
 * LevelFail; any other bomb explodes at once. Success sets isBombDisposed, which makes Explode
 * return early. Explode throws nearby rigidbodies, ignites CarToFire objects, sets off other
 * DetonatorControllers and animates soldiers hit on a "Body" collider.
 */
using UnityEngine;
using AnimationController;

public class DetonatorController : TriggerSuccessFailureController
{
    public GameObject detonator;

    public GameObject exlosiveBarrel;
    public bool isTimedBomb;

    public bool isMissionTimedBomb;

    /// <summary>
    /// Seconds until initExplosion runs. For a mission bomb, InitMissionTimedBomb replaces it with
    /// the mission's totalTime.
    /// </summary>
    public float timeToExploade = 5;

    private bool isBombDisposed;

    public string ObjectiveCompeletionText = string.Empty;
    public bool isCheckForLevelCompletion;
    public GameObject cameraToShowExplosion;
    public GameObject fire;
    /// <summary>
    /// Radius used both for the OverlapSphere query and for the force falloff in Explode.
    /// </summary>
    public int range = 8;
    /// <summary>
    /// Set when a live mission bomb's countdown ends. After that, Success no longer counts as
    /// defusing.
    /// </summary>
    private bool isExplosionStartrd;
    private bool isExploded;
    public StoryTellingCameraController storyTellingCameraController;

    void Start()
    {
        if (isMissionTimedBomb == true)
        {
            MissionManager.currentMission.missionInfo.isBombDiffusionMission = true;
        }


        // Only a plain timed bomb starts its countdown here. A mission bomb waits for
        // InitMissionTimedBomb so it can use the mission's time.
        if (isTimedBomb == true && isMissionTimedBomb == false)
        {
            Debug.Log(" storyTellingCameraController Active Story Camera .........");

            if (isTimedBomb == true && storyTellingCameraController != null)
            {
                Debug.Log(" storyTellingCameraController Active Story Camera .........");
                // The flashback is scheduled six seconds before the blast, for example at 4 s when
                // timeToExploade is 10.
                this.Invoke("activestoryCamera", timeToExploade - 6f);
            }

            this.Invoke("initExplosion", timeToExploade);
        }
        if (cameraToShowExplosion != null)
        {
            cameraToShowExplosion.SetActive(false);
        }

    }

    void activestoryCamera()
    {
        Debug.Log("Active Story Camera .........");
        storyTellingCameraController.ShowFlashBack();

    }

    public void InitMissionTimedBomb()
    {
        if (isMissionTimedBomb == true)
        {
            MissionManager.currentMission.missionInfo.isBombDiffusionMission = true;




            // The mission's totalTime overrides the inspector value, so the countdown below uses
            // it.
            timeToExploade = MissionManager.currentMission.missionInfo.totalTime;
        }
        if (isTimedBomb == true)
        {


            this.Invoke("initExplosion", timeToExploade);
            if (storyTellingCameraController != null)
            {
                Debug.Log(" storyTellingCameraController Active Story Camera .........");
                this.Invoke("activestoryCamera", timeToExploade - 6f);
            }
        }

    }

    public void initExplosion()
    {

        // A mission bomb that was not defused shows the blast for two seconds and fails the level
        // three seconds after that.
        if (isMissionTimedBomb == true && isBombDisposed == false)
        {
            isExplosionStartrd = true;
            if (cameraToShowExplosion != null)
            {
                cameraToShowExplosion.SetActive(true);
            }
            MenuManager.Instance.DisablePlayerControls(false);
            this.Invoke("Explode", 2f);
            this.Invoke("LevelFail", 5f);

        }
        else
        {
            Explode();
        }
    }
    void LevelFail()
    {
        MissionManager.missionFailedReason = "Bomb Exploded";
        GameManager.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND, GameManager.GameState.LEVELFAIL);

    }

    public override void Failure()
    {
        MenuManager.Instance.HideInstructionLabelText(0.5f);
        if (UserPrefs.isSoundEnabled == true)
        {
            if (this.GetComponent<AudioSource>() != null && this.GetComponent<AudioSource>().isPlaying == true)
            {
                this.GetComponent<AudioSource>().Stop();
            }
        }
    }



    public override void Success()
    {
        // Defusing only counts before the mission countdown has ended. After that, only the sound
        // is stopped.
        if (isExplosionStartrd == false)
        {
            isBombDisposed = true;
            MenuManager.Instance.HideInstructionLabelText(0f);
            MenuManager.Instance.showObjectiveComplete(ObjectiveCompeletionText, true);


            if (isCheckForLevelCompletion == true)
            {
                GameObject.Find("MissionManager").GetComponent<MissionManager>().ObjectiveAcived();
            }
            this.gameObject.SetActive(false);
            MissionManager.currentMission.missionInfo.isBombDiffusionMission = false;
        }

        if (UserPrefs.isSoundEnabled == true)
        {
            if (this.GetComponent<AudioSource>() != null && this.GetComponent<AudioSource>().isPlaying == true)
            {
                this.GetComponent<AudioSource>().Stop();
            }
        }
    }

    public override void TriggerStart()
    {
        // Plays the defusing sound when sound is enabled. Success and Failure stop it again.
        MenuManager.Instance.showText("Defusing Bomb...");

        if (UserPrefs.isSoundEnabled == true)
        {
            if (this.GetComponent<AudioSource>() != null)
            {
                this.GetComponent<AudioSource>().Play();
            }

        }
    }




    public void WaitBeforExplode()
    {
        // The short delay moves the blast out of the caller's own call.
        this.Invoke("Explode", 0.02f);
    }

    public void Explode()
    {
        // A defused bomb never explodes, even when another bomb's blast reaches it, and a bomb
        // explodes once, so two bombs in each other's range do not set each other off again.
        if (isBombDisposed == true || isExploded == true)
        {
            return;
        }
        isExploded = true;
        if (exlosiveBarrel != null)
        {
            exlosiveBarrel.SetActive(false);
        }
        if (fire != null)
        {
            fire.SetActive(true);
        }
        Vector3 explosionPos = transform.position;

        detonator.SetActive(true);

        GameManager.Instance.ChangeState(GameManager.SoundState.EXPLOSIONSOUND);
        Collider[] colliders = Physics.OverlapSphere(explosionPos, range);
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].gameObject.GetComponent<Rigidbody>())
            {
                colliders[i].gameObject.GetComponent<Rigidbody>().isKinematic = false;

                // Force scales with each body's mass, so a mass of 10 gets 2000. An upward
                // modifier of 3 is applied.
                colliders[i].gameObject.GetComponent<Rigidbody>().AddExplosionForce(colliders[i].gameObject.GetComponent<Rigidbody>().mass * 200, transform.position, range, 3.0f);

                CarToFire carToFireInstance = colliders[i].gameObject.GetComponent<CarToFire>();
                if (carToFireInstance)
                {
                    carToFireInstance.PutCarOnFire();
                }
            }

            // GetComponentInParent also finds this bomb through its own colliders, and the
            // transform check keeps it from calling itself.
            DetonatorController anotherDetonator = colliders[i].gameObject.GetComponentInParent<DetonatorController>();

            if (anotherDetonator != null && anotherDetonator.transform.Equals(transform) == false)
            {
                anotherDetonator.Explode();
            }

            // The soldier is read from the collider's root. If none is found, the resulting
            // exception is caught and logged.
            if (colliders[i].gameObject.tag == "Body")
            {
                AnimationController.SoldierController soldierControllerInstance = colliders[i].gameObject.transform.root.GetComponent<AnimationController.SoldierController>();
                try
                {
                    // isDetonatorDeath is true only for the duration of the animate call.
                    soldierControllerInstance.isDetonatorDeath = true;
                    soldierControllerInstance.animate(CharacterAnimationEnum.HEADSHOT);
                    soldierControllerInstance.isDetonatorDeath = false;
                }
                catch (System.Exception e)
                {
                    Debug.Log("Exception caught" + e.ToString());
                }
            }
        }
        // Only timed bombs stop their audio here.
        if (isTimedBomb == true)
        {
            if (this.GetComponent<AudioSource>() != null)
            {
                if (this.GetComponent<AudioSource>().isPlaying == true)
                {
                    this.GetComponent<AudioSource>().Stop();
                }
            }
        }
    }
}
