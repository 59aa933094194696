/*
 * Runs one combat area of a mission. It keeps the list of soldiers and animals still standing,
 * counts how many kills the mission needs, and picks spots for enemies to move to. Enemies and
 * spots are registered through the add methods, so Awake must build the lists before any of those
 * calls arrive; Start then adds the hidden respawns and bosses to the kill total. When a soldier
 * dies, removeEnemy either reuses it at a hidden spawn spot or drops it, and the area counts as
 * cleared once enemyVisibleList is empty. The destination pickers search with physics overlap
 * spheres around the active player or an enemy, share small rings of recent picks to avoid reuse,
 * and fall back to destinationPosList[0].
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AnimationController;
using System;

public class MiniMission : MonoBehaviour
{
    public GameObject invisibleObstacle;
    public GameObject objectiveOnMissionComplete;
    /// <summary>
    /// Spots enemies run to; index 0 is the final fallback of several pickers.
    /// </summary>
    private List<GameObject> destinationPosList = new List<GameObject>();
    /// <summary>
    /// Holds soldiers and animals alike. The area counts as cleared only when it is empty, and
    /// soldiers reused by respawnRemainingEnemies stay in it.
    /// </summary>
    public List<GameObject> enemyVisibleList = new List<GameObject>();
    /// <summary>
    /// Hidden spawn spots that respawnRemainingEnemies moves reused soldiers to.
    /// </summary>
    private List<GameObject> enemyInVisiblePosList = new List<GameObject>();
    private List<AnimalController> objectiveDinoList = null;


    /// <summary>
    /// Number of extra soldier kills the area needs. Each respawn lowers it by one, and once it is
    /// zero, dying soldiers are removed instead of reused.
    /// </summary>
    public int totalInvisibleEnemy;
    /// <summary>
    /// While true, enemies added here are hidden, and OnTriggerStay shows them all once the player
    /// has been inside for timeToEnable seconds. It then clears itself, so the reveal happens only
    /// once.
    /// </summary>
    public bool isToActiveOnTrigger;
    /// <summary>
    /// Index of the last destination SendBackup used, so the next backup prefers a different one;
    /// -1 means none yet.
    /// </summary>
    private int lastDestPosition = -1;
    public float timeToEnable = 0.01f;
    public GameObject nextMissionIndicator;
    public GameObject missionGroupIndicator;
    public GameObject boss;

    private ModeController modeController;
    private NavigationController navigationController;
    /// <summary>
    /// setValue divides this by the mission number, e.g. 80 / 4 = 20 seconds for mission 4.
    /// </summary>
    public static float MAX_TIME_TO_FOLLOW = 80.0f;
    public static float PLAYER_RADIUS = 70.0f;
    /// <summary>
    /// Static and shared by every instance. Pickers search within it and keep spots at least
    /// PlayerRadiusMinDiffirence inside its edge, so with 70 and 30 only spots 40 to 70 units away
    /// qualify.
    /// </summary>
    public static float PlayerRadiusMax = PLAYER_RADIUS;
    public static float PlayerRadiusMinDiffirence = 30.0f;
    /// <summary>
    /// dinosCount keys are this prefix plus the hash of an animal's name, so animals sharing a name
    /// share one count.
    /// </summary>
    string dinoKey ="Dino_Type_Count_";
    private Dictionary<string, int> dinosCount = new Dictionary<string, int>();
    public int bossCount;
    /// <summary>
    /// Time of the player's last entry into or exit from the trigger, used by OnTriggerStay to
    /// delay activation.
    /// </summary>
    private float time;
    /// <summary>
    /// Soldiers flagged as backup in addEnemy; SendBackup sends one at a time and removes it once
    /// sent.
    /// </summary>
    private List<SoldierController> BackupEnemies;
    public StoryTellingCameraController storyTellingCameraController;
    private int lastEnemyDestinationPosition = 0;
    int lastEnemyInvisiblePosition = 0;
    private int lastId = -1;
    /// <summary>
    /// Last spot getNearestDistinectDestination handed out, which its next call skips. Awake sets
    /// it to this transform so nothing is skipped the first time.
    /// </summary>
    private Transform lastEnemyDestination;

    /// <summary>
    /// Ring of the last four picks by getPlayerNearestDestination and getEnemyDestination.
    /// lastEnemyDestinationPosition is the next slot to overwrite and wraps from 3 to 0.
    /// </summary>
    private Transform[] PreviousEnemyDestinations = new Transform[4];
    /// <summary>
    /// Ring of the last two spawn spots used, with lastEnemyInvisiblePosition as the next slot to
    /// overwrite.
    /// </summary>
    private Transform[] PreviousEnemyInvisible = new Transform[2];

    public GameObject[] Levels;

    void Awake()
    {
        destinationPosList = new List<GameObject>();
        enemyVisibleList = new List<GameObject>();
        enemyInVisiblePosList = new List<GameObject>();
       
        BackupEnemies = new List<SoldierController>();
        if (!modeController)
        {
            modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
        }
        lastEnemyDestination = transform;
        if (!navigationController)
        {
            navigationController = FindObjectOfType(typeof(NavigationController)) as NavigationController;
        }

        
        // Mission 2 schedules a backup soldier two seconds in; this check runs before the mission
        // number is clamped below.
        if (UserPrefs.currentMissionNo == 2)
        {
            Invoke("SendBackup", 2f);
        }

        // Caps the stored mission number so the Levels indexing and later mission checks stay
        // within range.
        if (UserPrefs.currentMissionNo > UserPrefs.MAX_MISSIONS)
        {
            UserPrefs.currentMissionNo = UserPrefs.MAX_MISSIONS;
        }

        // Outside mission 1 in the DUST_DAY environment, only Levels[mission - 1] stays active:
        // mission 3 turns on Levels[2] and turns off every other non-null entry. In that one case
        // the Levels objects are left as they are.
        if(UserPrefs.currentMissionNo != 1 || UserPrefs.currentEnvironmentNo != MissionControler.ENVIRONMNET_ID.DUST_DAY.GetHashCode())
        {
            for(int i = 0; i < Levels.Length ; i++)
            {
                if(UserPrefs.currentMissionNo - 1 == i && Levels[i] != null)
                {
                    Levels[i].SetActive(true);
                }
                else if (Levels[i] != null)
                {
                    Levels[i].SetActive(false);
                }

            }
        }

        // Created last in Awake, so addObjectiveDinoTagetPoint depends on Awake having run.
        objectiveDinoList = new List<AnimalController>();
    }

    public void addObjectiveDinoTagetPoint(AnimalController targetPoint)
    {
        objectiveDinoList.Add(targetPoint);
    }

    public List<AnimalController> getObjectiveList() 
    {
        return objectiveDinoList;
    }

    /// <summary>
    /// Soldiers and animals both count toward clearing.
    /// </summary>
    public bool isMissionCleard()
    {
        if (enemyVisibleList.Count > 0)
        {
            return false;
        }
        return true;
    }

    public static void setValue()
    {
        // Float division, so mission 3 gives about 26.7 seconds; the shared search radius is also
        // reset to its default.
        AnimationController.SoldierController.TIME_TO_FOLLOW_PLAYER = MAX_TIME_TO_FOLLOW / UserPrefs.currentMissionNo;
        PlayerRadiusMax = PLAYER_RADIUS;
    }

    /// <summary>
    /// Entry and exit both restart the timer that OnTriggerStay waits on.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("ActivePlayer"))
        {
            time = Time.time;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("ActivePlayer"))
        {
            time = Time.time;
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Acts only after the player has stayed timeToEnable seconds since last entering or
        // leaving.
        if (other.gameObject.CompareTag("ActivePlayer")
            && Time.time >= time + timeToEnable)
        {
            if (isToActiveOnTrigger)
            {
                isToActiveOnTrigger = false;
                for (int i = 0; i < enemyVisibleList.Count; i++)
                {
                    enemyVisibleList[i].SetActive(true);
                }
                if(boss)
                {
                    boss.SetActive(true);
                }
            }
        }
    }

    void Start()
    {
        // The soldiers that come back from hidden spawn spots and the boss count here. Each soldier
        // and each target animal adds its own count when it registers.
		MissionManager.currentMission.TotalEnemiesToKill += totalInvisibleEnemy+bossCount; 

    }

    public void addDestinationPOs(GameObject pos)
    {
        destinationPosList.Add(pos);
    }

    public void addInVisiblePos(GameObject pos)
    {
        enemyInVisiblePosList.Add(pos);
    }

    /// <summary>
    /// Registers a soldier. Each one adds one to the mission's kill total and, when flagged, to the
    /// global high-value count, and it is hidden if the area waits for the player.
    /// </summary>
    public void addEnemy(GameObject goEnemy)
    {
        SoldierController controller = goEnemy.GetComponent<AnimationController.SoldierController>();
        if (controller.isHighValueTarget)
        {
            ModeController.HIGH_VALUE_TARGET_COUNT++;
            Debug.Log("High Value Target ----------" + ModeController.HIGH_VALUE_TARGET_COUNT);
        }
        enemyVisibleList.Add(goEnemy);
		MissionManager.currentMission.TotalEnemiesToKill++; 
        if (isToActiveOnTrigger)
        {
            goEnemy.SetActive(false);
        }
        if (controller.isBackUpEnemy)
        {
            BackupEnemies.Add(controller);
        }
    }

    /// <summary>
    /// Every animal is tracked for clearing, but only a target that is not optional adds to the
    /// kill total and to its name's count in dinosCount.
    /// </summary>
    public void addAnimal(GameObject animal)
    {
        AnimalController controller = animal.GetComponent<AnimalController>();

        enemyVisibleList.Add(animal);
        if(controller.isTargetDino && !controller.isOptionalDino)
        {
            MissionManager.currentMission.TotalEnemiesToKill++;
            int count = 0;

            // TryGetValue leaves count at 0 for a new name, so the first animal stores 1 and a
            // second with the same name stores 2.
            dinosCount.TryGetValue(dinoKey+controller.name.GetHashCode(), out count);

            if (count != 0)
            {
                dinosCount.Remove(dinoKey + controller.name.GetHashCode());
                dinosCount.Add(dinoKey + controller.name.GetHashCode(), count + 1);
            }
            else
            {
                dinosCount.Add(dinoKey + controller.name.GetHashCode(), count + 1);
            }

            Debug.Log("Taget " + dinoKey + controller.name + count);
        }
        
        if (isToActiveOnTrigger)
        {
            animal.SetActive(false);
        }
    }

    /// <summary>
    /// Decrements the name's count when it exists and reports a kill only if the count was not 0
    /// before. With two same-named targets, removals store 1 then 0 and both report; a third
    /// removal stores -1 and reports nothing. Names that were never counted only leave the list.
    /// </summary>
    public void removeAnimal(GameObject animal)
    {
        AnimalController controller = animal.GetComponent<AnimalController>();
        enemyVisibleList.Remove(animal);

        int count = 0;

        if (dinosCount.ContainsKey(dinoKey + controller.name.GetHashCode()))
        {
            dinosCount.TryGetValue(dinoKey + controller.name.GetHashCode(), out count);
            dinosCount.Remove(dinoKey + controller.name.GetHashCode());
            dinosCount.Add(dinoKey + controller.name.GetHashCode(), count - 1);

            if (count != 0)
            {
                MissionManager.currentMission.LevelComplete();
                MissionManager.displayEnemyKill(controller.name);
            }
        }
    }


    /// <summary>
    /// True when the name has no entry or its count has dropped to exactly zero.
    /// </summary>
    public bool isObjectiveClearForSpecificDino(AnimalController animalController)
    {
        int count = 0;
        dinosCount.TryGetValue(dinoKey + animalController.name.GetHashCode(), out count);
        if (count == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Works in order: high-value bookkeeping, then reuse or removal, then the clear checks for the
    /// flashback and tutorial, then navigation and the mission-level respawn call.
    /// </summary>
    public void removeEnemy(GameObject goEnemy)
    {
        SoldierController controller = goEnemy.GetComponent<AnimationController.SoldierController>();
        if (controller.isHighValueTarget)
        {
            ModeController.HIGH_VALUE_TARGET_COUNT--;
            // When the last high-value target dies, the last-bullet animation starts.
            if (ModeController.HIGH_VALUE_TARGET_COUNT <= 0)
            {
                MissionManager.LastBulletAnimation();
            }
        }
        // While hidden spawns remain, an ordinary soldier is moved and reused instead of removed,
        // unless it stands alone. It stays in enemyVisibleList, so the area cannot clear yet.
        if (totalInvisibleEnemy > 0 && !controller.isHighValueTarget)
        {
            respawnRemainingEnemies(goEnemy);
        }
        else
        {
            enemyVisibleList.Remove(goEnemy);
            // Bodies stay in place in mission 1 of DUST_DAY; elsewhere they are destroyed after 3
            // seconds.
            if(UserPrefs.currentMissionNo != 1 || UserPrefs.currentEnvironmentNo != MissionControler.ENVIRONMNET_ID.DUST_DAY.GetHashCode())
            {
                Destroy(goEnemy, 3.0f);
            }
            
        }


        if(isMissionCleard() && storyTellingCameraController)
        {
            storyTellingCameraController.ShowFlashBack();
        }

        // Looked up again here in case none existed when Awake ran.
        if(!navigationController)
        {
            navigationController = (FindObjectOfType(typeof(NavigationController)) as NavigationController );
        }

        if(navigationController)
        {
            navigationController.setNewEnemyCheckPoint();
        }

        // Clearing mission 2 moves the tutorial on and swaps the invisible obstacle for the
        // completion objective.
        if(UserPrefs.currentMissionNo == 2 && isMissionCleard())
        {
            TutorialControl.Instance.SetState(TutorialControl.TutorialState.DISABLE_ENEMY);
            if(invisibleObstacle)
            {
                invisibleObstacle.SetActive(false);
                objectiveOnMissionComplete.SetActive(true);
            }
        }
        MissionManager.currentMission.respawnRemainingEnemies(goEnemy);

        // Logs the analytics event only when the area is cleared during the last-bullet phase in
        // mission 2 of DUST_DAY.
        if (isMissionCleard() && MissionManager.LastBullet && UserPrefs.currentMissionNo == 2 && UserPrefs.currentEnvironmentNo == MissionControler.ENVIRONMNET_ID.DUST_DAY.GetHashCode())
        {
            GAManager.Instance.LogDesignEvent("Tutorial:Mission" + UserPrefs.currentMissionNo + ":Fired2");
        }

       
    }

    public void respawnRemainingEnemies(GameObject diedEnemy)
    {
        try
        {
            SoldierController controller = diedEnemy.GetComponent<AnimationController.SoldierController>();

            // Stand-alone soldiers are never respawned: they leave the area's list, and their bodies
            // are removed after 3 seconds. Any exception in this process is logged and swallowed.
            if (!controller.isStandAlone)
            {
                // Counted before the soldier is moved, so each reuse uses up one of the hidden
                // kills added in Start.
                totalInvisibleEnemy--;

                controller.isRunning = true;
                controller.inRange = false;
                controller.isAttackEnabled = false;

                // The soldier is sent toward a destination near its new spawn spot, then placed at
                // that spot and turned to match it.
                Transform newPos = getFarthestInvisiblePosition();
                controller.setDestination(getEnemyNearestDistinectDestination(newPos));

                controller.reposition(newPos.gameObject);
                controller.rotate(newPos);
                controller.IsVisible = true;
            }
            else
            {
                enemyVisibleList.Remove(diedEnemy);
                Destroy(diedEnemy, 3.0f);
            }
        }
        catch (Exception ex)
        {
            Debug.Log("Exception caught" + ex.ToString());
        }
    }

    /// <summary>
    /// Coroutine form of SendBackup that waits the given number of seconds first.
    /// </summary>
    public IEnumerator SendBackup(float time)
    {
        yield return new WaitForSeconds(time);
        SendBackup();
    }


    public void SendBackup()
    {
        // Does nothing when no backups are left.
        if(BackupEnemies.Count <= 0)
        {
            return;
        }
        try
        {                
            int selectedBackupEnemy = UnityEngine.Random.Range(0, BackupEnemies.Count);
            SoldierController controller = BackupEnemies[selectedBackupEnemy];
            // A stand-alone pick does nothing and stays in BackupEnemies, so a later call may draw
            // it again.
            if (!controller.isStandAlone)
            {
                int destinationPositionID = (int)Mathf.Floor(UnityEngine.Random.Range(0, destinationPosList.Count));
                // Redraws up to twice the list size to avoid repeating lastDestPosition; with 3
                // spots that is at most 6 redraws. With only one spot, the repeat is kept.
                for (int i = 0; destinationPositionID == lastDestPosition && i < (destinationPosList.Count * 2); destinationPositionID = (int)Mathf.Floor(UnityEngine.Random.Range(0, destinationPosList.Count)), i++) ;
                lastDestPosition = destinationPositionID;
                controller.isRunning = true;
                controller.inRange = false;
                controller.isAttackEnabled = false;
                // With destinationPosList empty, this index throws and the catch below only logs
                // it.
                controller.setDestination(destinationPosList[destinationPositionID].transform);
                controller.animate(CharacterAnimationEnum.RUNANDATTACK);
                controller.IsVisible = true;
                BackupEnemies.Remove(controller);
                
            }

        }
        catch (Exception ex)
        {
            Debug.Log("Exception caught" + ex.ToString());
        }
    }

    /// <summary>
    /// Decides whether a soldier moves to a new spot or only pauses firing. A stand-alone soldier
    /// that would move is destroyed after 3 seconds instead.
    /// </summary>
    public void shouldITakeCover(GameObject enemy, Transform destination, bool isForceMovement)
    {

        // Only values 91 to 99 pass the chance > 90 test, so a free, unforced call pauses about 9
        // times in 100.
        int chance = UnityEngine.Random.Range(0, 100);
        SoldierController controller = enemy.GetComponent<AnimationController.SoldierController>();

        // Missions 1 and 2 of DUST_DAY and the last-bullet phase always pause instead of moving.
        if ((chance > 90 && destination == null && isForceMovement == false) ||
            (UserPrefs.currentMissionNo <= 2 && UserPrefs.currentEnvironmentNo == MissionControler.ENVIRONMNET_ID.DUST_DAY.GetHashCode()) ||
            MissionManager.LastBullet )
        {
            controller.PauseFire();
            return;
        }
        Debug.Log("shouldITakeCover Name -----------");
        try
        {
           
            if (!controller.isStandAlone)
            {
                int destinationPositionID = (int)Mathf.Floor(UnityEngine.Random.Range(0, destinationPosList.Count));
                int loop = 0;
				controller.isRunning = true;
				controller.inRange = false;
				controller.isAttackEnabled = false;
                // Both branches pick the same way, so the destination argument matters only for
                // the pause test above.
                if (destination)
                {
                    controller.setDestination(getNearestDistinectDestination(controller));
                }
                else
                {
                    controller.setDestination(getNearestDistinectDestination(controller));
                }

                controller.animate(CharacterAnimationEnum.RUNANDATTACK);
                controller.IsVisible = true;


               
            }
            else
            {
                Destroy(enemy, 3.0f);
            }

        }
        catch (Exception ex)
        {
            Debug.Log("Exception caught" + ex.ToString());
        }
    }


    /// <summary>
    /// Runs the same steps as shouldITakeCover.
    /// </summary>
    public void shouldItTakeCover(GameObject enemy, Transform destination, bool isForceMovement)
    {
        int chance = UnityEngine.Random.Range(0, 100);
        SoldierController controller = enemy.GetComponent<AnimationController.SoldierController>();
        if ((chance > 90 && destination == null && isForceMovement == false) ||
            (UserPrefs.currentMissionNo <= 2 && UserPrefs.currentEnvironmentNo == MissionControler.ENVIRONMNET_ID.DUST_DAY.GetHashCode()) ||
            MissionManager.LastBullet)
        {
            controller.PauseFire();
            return;
        }

        Debug.Log("shouldITakeCover Name -----------");
        try
        {

            if (!controller.isStandAlone)
            {
                int destinationPositionID = (int)Mathf.Floor(UnityEngine.Random.Range(0, destinationPosList.Count));
                int loop = 0;
                controller.isRunning = true;
                controller.inRange = false;
                controller.isAttackEnabled = false;
                if (destination)
                {
                    controller.setDestination(getNearestDistinectDestination(controller));
                }
                else
                {
                    controller.setDestination(getNearestDistinectDestination(controller));
                }

                controller.animate(CharacterAnimationEnum.RUNANDATTACK);
                controller.IsVisible = true;



            }
            else
            {
                Destroy(enemy, 3.0f);
            }

        }
        catch (Exception ex)
        {
            Debug.Log("Exception caught" + ex.ToString());
        }
    }


    int getDestinationId()
    {
        return 0;
    }

    /// <summary>
    /// Prefers spots 40 to 70 units from the player with the default radii. Among those it picks
    /// the one nearest the soldier that is in the player's sight and not among the last four picks,
    /// using the first candidate as the baseline.
    /// </summary>
    public Transform getPlayerNearestDestination(SoldierController soldier)
    {
        
		int selectedDestinationPosition = 0;
		Collider[] cols = Physics.OverlapSphere (modeController.getActivePlayer ().transform.position, PlayerRadiusMax);
        List<GameObject> availableDestinationPos = new List<GameObject>();
        float minRadius = PlayerRadiusMax - PlayerRadiusMinDiffirence;

        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].gameObject.GetComponent<EnemyDestination>())
            {
                float distance = Vector3.Distance(cols[i].gameObject.transform.position ,modeController.getActivePlayer().transform.position);
                if(distance >= minRadius)
                availableDestinationPos.Add(cols[i].gameObject);

            }
        }

        // With no spot in that ring, it widens the search to twice the radius. It returns the
        // first spot that is both far enough and in sight, then any spot at all, then
        // destinationPosList[0]; these early returns do not write to the ring.
        if (availableDestinationPos.Count <= 0)
        {
            //Worst Case: Try To Find In Max Max DIstance From Player
            Collider[] allcols = Physics.OverlapSphere(modeController.getActivePlayer().transform.position, PlayerRadiusMax*2.0f);
            for (int i = 0; i < allcols.Length; i++)
            {
                if (allcols[i].gameObject.GetComponent<EnemyDestination>())
                {
                    //Find Inline OF Sight True
                    float distance = Vector3.Distance(allcols[i].gameObject.transform.position, modeController.getActivePlayer().transform.position);
                    if (distance >= minRadius &&  isInlineofSightofPlayer(allcols[i].gameObject.transform))
                    {
                        return allcols[i].transform;
                    }
                }
            }

            for (int i = 0; i < allcols.Length; i++)
            {
                if (allcols[i].gameObject.GetComponent<EnemyDestination>())
                {
                   //Find Inline OF Sight False.
                    return allcols[i].transform;
                }
            }
            return destinationPosList[0].transform;
        }



        // Index 0 is the default, and its own sight and history are never checked.
        float minDistance = Vector3.Distance(availableDestinationPos[0].transform.position, soldier.gameObject.transform.position);
        bool isOneInLineOfSight = false;
        for (int i = 1; i < availableDestinationPos.Count; i++)
        {
            float distance = Vector3.Distance(availableDestinationPos[i].transform.position, soldier.gameObject.transform.position);
            if (distance < minDistance && !isItPreviousDestination(availableDestinationPos[i].transform) && isInlineofSightofPlayer(availableDestinationPos[i].transform))
            {
                minDistance = distance;
                selectedDestinationPosition = i;
                isOneInLineOfSight = true;
            }
        }

        // If no closer spot qualified, the last candidate in sight, from index 1 on, is taken;
        // otherwise index 0 stays.
        if (!isOneInLineOfSight)
        {
            for (int i = 1; i < availableDestinationPos.Count; i++)
            {
                if (isInlineofSightofPlayer(availableDestinationPos[i].transform))
                {
                    selectedDestinationPosition = i;
                }
            }
        }
        // Recorded so isItPreviousDestination rejects it during the next four picks made by either
        // picker that shares this ring.
        PreviousEnemyDestinations[lastEnemyDestinationPosition] = availableDestinationPos[selectedDestinationPosition].transform;
        lastEnemyDestinationPosition = ++lastEnemyDestinationPosition % PreviousEnemyDestinations.Length;
        return availableDestinationPos[selectedDestinationPosition].transform;
    }

    public bool isItPreviousDestination(Transform destination)
    {
        for (int i = 0; i < PreviousEnemyDestinations.Length; i++)
        {
            if (destination.Equals(PreviousEnemyDestinations[i]))
            {
                return true;
            }
        }
        return false;

    }

    /// <summary>
    /// Turns the destination to face the active player as a side effect, then casts a line to the
    /// player. It returns true only if the first thing hit is tagged "Player", so any collider in
    /// between gives false.
    /// </summary>
    public bool isInlineofSightofPlayer(Transform destination)
    {
        destination.LookAt(modeController.getActivePlayer().transform);
        RaycastHit hit;
        if (Physics.Linecast(destination.position, modeController.getActivePlayer().transform.position, out hit))
        {
            if(hit.collider.gameObject.CompareTag("Player"))
            {
                return true;
            }
            
        }
        return false;
    }
    /// <summary>
    /// Returns the first spawn spot in list order that is between 20 and 40 units from the player
    /// and was not one of the last two used; otherwise it returns spot 0. Either way the result
    /// goes into the two-slot ring. An empty list throws, which respawnRemainingEnemies catches.
    /// </summary>
    public Transform getFarthestInvisiblePosition()
    {
        int selectedDestinationPosition = 0;
        for (int i = 0; i < enemyInVisiblePosList.Count; i++)
        {
            float distance = Vector3.Distance(enemyInVisiblePosList[i].transform.position, modeController.getActivePlayer().transform.position);
            if (distance > 20 && distance < 40 && !isItPreviousInvisiblePosition(enemyInVisiblePosList[i].transform))
            {
                selectedDestinationPosition = i;
                break;
            }
        }


        PreviousEnemyInvisible[lastEnemyInvisiblePosition] = enemyInVisiblePosList[selectedDestinationPosition].transform;
        lastEnemyInvisiblePosition = ++lastEnemyInvisiblePosition % PreviousEnemyInvisible.Length;
        return enemyInVisiblePosList[selectedDestinationPosition].transform;
    }

    public bool isItPreviousInvisiblePosition(Transform destination)
    {
        for (int i = 0; i < PreviousEnemyInvisible.Length; i++)
        {
            if (destination.Equals(PreviousEnemyInvisible[i]))
            {
                Debug.Log("isItPreviousInvisiblePosition True......" );
                return true;
            }
        }
        return false;

    }
   

    /// <summary>
    /// Returns the first spot in overlap order that is more than 40 and at most 70 units out
    /// (default radii), is neither lastEnemyDestination nor the soldier's current destination, and
    /// is in the player's sight. Failing that, it repeats the search out to 140 units, then falls
    /// back to destinationPosList[0]. Each result becomes the new lastEnemyDestination.
    /// </summary>
    public Transform getNearestDistinectDestination(SoldierController soldier)
    {

        int selectedDestinationPosition = 0;
        Collider[] cols = Physics.OverlapSphere(modeController.getActivePlayer().transform.position, PlayerRadiusMax);
        float minRadius = PlayerRadiusMax - PlayerRadiusMinDiffirence;

        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].gameObject.GetComponent<EnemyDestination>())
            {
                float distance = Vector3.Distance(cols[i].gameObject.transform.position, modeController.getActivePlayer().transform.position);
                if (distance > minRadius && !cols[i].gameObject.transform.Equals(lastEnemyDestination) && !cols[i].gameObject.transform.Equals(soldier.getDestination()) && isInlineofSightofPlayer(cols[i].gameObject.transform))
                {
                    lastEnemyDestination = cols[i].gameObject.transform;
                    return cols[i].gameObject.transform;

                }

            }
        }
        //WORST CASE 1
        cols = Physics.OverlapSphere(modeController.getActivePlayer().transform.position, PlayerRadiusMax * 2.0f);

        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].gameObject.GetComponent<EnemyDestination>())
            {
                float distance = Vector3.Distance(cols[i].gameObject.transform.position, modeController.getActivePlayer().transform.position);
                if (distance > minRadius && !cols[i].gameObject.transform.Equals(lastEnemyDestination) && !cols[i].gameObject.transform.Equals(soldier.getDestination()) && isInlineofSightofPlayer(cols[i].gameObject.transform))
                {
                    lastEnemyDestination = cols[i].gameObject.transform;
                    return cols[i].gameObject.transform;

                }

            }
        }
        
            //WORST CASE 2
            lastEnemyDestination = destinationPosList[selectedDestinationPosition].transform;
            return lastEnemyDestination;
    }


    /// <summary>
    /// Picks a random destination within 70 units of the given transform, which in this class is a
    /// spawn spot; with none there, the spawn spot itself.
    /// </summary>
    public Transform getEnemyNearestDistinectDestination(Transform origin)
    {
        int selectedDestinationPosition = 0;
        // Searches around the origin, not the player, but uses the shared player radius.
        Collider[] cols = Physics.OverlapSphere(origin.position, PlayerRadiusMax);

        List<GameObject> availableDestinationPos = new List<GameObject>();
          
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].gameObject.GetComponent<EnemyDestination>())
            {
                availableDestinationPos.Add(cols[i].gameObject);  
            }
        }

        if (availableDestinationPos.Count > 0)
        {

            selectedDestinationPosition = (int)Mathf.Floor(UnityEngine.Random.Range(0, availableDestinationPos.Count));
        }

        return availableDestinationPos.Count > 0 ? availableDestinationPos[selectedDestinationPosition].transform : origin;
    }

    /// <summary>
    /// Draws a random spot within three times the player radius of the animal, 210 units by
    /// default. It redraws up to ten times while the draw is the animal's own transform, and with
    /// no spot in range it returns destinationPosList[0].
    /// </summary>
    public Transform getEnemyNearestDistinctDestination(AnimalController animalController)
    {
        int selectedDestinationPosition = 0;
        Transform animalTransform = animalController.gameObject.transform;
        Collider[] cols = Physics.OverlapSphere(animalTransform.position, PlayerRadiusMax*3);

        List<GameObject> availableDestinationPos = new List<GameObject>();

        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].gameObject.GetComponent<EnemyDestination>())
            {
                availableDestinationPos.Add(cols[i].gameObject);
            }
        }

        if (availableDestinationPos.Count > 0)
        {
            int count = 0;

            do
            {
                count++;
                selectedDestinationPosition = (int)Mathf.Floor(UnityEngine.Random.Range(0, availableDestinationPos.Count));
            } while (availableDestinationPos[selectedDestinationPosition].transform.Equals(animalTransform) && count < 10);

            return availableDestinationPos[selectedDestinationPosition].transform;
        }


        Debug.Log("Worst Case");

        return destinationPosList[0].transform;

    }

    /// <summary>
    /// Uses the same ring search as getPlayerNearestDestination, but centred on the animal and
    /// without sight checks: candidates lie from 40 to 70 units out, with the fallbacks reaching
    /// 140 units and then destinationPosList[0].
    /// </summary>
    public Transform getEnemyDestination(AnimalController animalController)
    {
        int selectedDestinationPosition = 0;
        
        List<GameObject> availableDestinationPos = new List<GameObject>();
        Collider[] cols = Physics.OverlapSphere(animalController.gameObject.transform.position, PlayerRadiusMax);
        float minRadius = PlayerRadiusMax - PlayerRadiusMinDiffirence;

        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].gameObject.GetComponent<EnemyDestination>())
            {
                float distance = Vector3.Distance(cols[i].gameObject.transform.position, animalController.gameObject.transform.position);
                if (distance >= minRadius)
                    availableDestinationPos.Add(cols[i].gameObject);

            }
        }

        if (availableDestinationPos.Count <= 0)
        {
            //Worst Case: Try To Find In Max Max DIstance From Player
            Collider[] allcols = Physics.OverlapSphere(animalController.gameObject.transform.position, PlayerRadiusMax * 2.0f);
            for (int i = 0; i < allcols.Length; i++)
            {
                if (allcols[i].gameObject.GetComponent<EnemyDestination>())
                {
                    float distance = Vector3.Distance(allcols[i].gameObject.transform.position, animalController.gameObject.transform.position);
                    if (distance >= minRadius)
                    {
                        return allcols[i].transform;
                    }
                }
            }

            for (int i = 0; i < allcols.Length; i++)
            {
                if (allcols[i].gameObject.GetComponent<EnemyDestination>())
                {
                    return allcols[i].transform;
                }
            }
            return destinationPosList[0].transform;
        }


        bool isNewDestinationFound = false;
        // Makes up to twice the candidate count minus one random draws for a spot outside the last
        // four picks, e.g. 5 draws for 3 candidates. If every draw repeats, index 0 is used
        // anyway.
        for (int i = 1; i < (availableDestinationPos.Count*2); i++)
        {
            int id = UnityEngine.Random.Range(0, availableDestinationPos.Count);
            if (!isItPreviousDestination(availableDestinationPos[id].transform))
            {
                    selectedDestinationPosition = id;
                    isNewDestinationFound = true;
                    break;
            }
        }

        PreviousEnemyDestinations[lastEnemyDestinationPosition] = availableDestinationPos[selectedDestinationPosition].transform;
        lastEnemyDestinationPosition = ++lastEnemyDestinationPosition % PreviousEnemyDestinations.Length;
        return availableDestinationPos[selectedDestinationPosition].transform;
    }


    /// <summary>
    /// Returns the index in destinationPosList of the first spot that is not the soldier's current
    /// destination, or 0 when every spot matches or the list is empty.
    /// </summary>
    public int getOtherDestination(SoldierController soldier)
    {
        int selectedDestinationPosition = 0;
        for (int i = 0; i < destinationPosList.Count; i++)
        {
            if (!destinationPosList[i].transform.Equals(soldier.getDestination()))
            {
                selectedDestinationPosition = i;
                break;
            }
        }

        return selectedDestinationPosition;
    }

}
