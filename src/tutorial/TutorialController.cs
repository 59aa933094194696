/*
 * Drives the in-game tutorial for missions 1 and 2 as a state machine. SetState records the state,
 * and ChangeState applies its prompts, instruction text, analytics events and the public
 * blockRotation and blockMovement flags. Update advances the first steps by timers and input;
 * later steps are set from outside through the static Instance. Start must run findObjects before
 * the first SetState, because the RESET step uses the sprites it finds. Delayed steps use Invoke
 * by method name, and the hand hints are animated by the MoveSwipe coroutine.
 */
using UnityEngine;
using System.Collections;


namespace tutorial{
    public class TutorialController : MonoBehaviour{
        public Camera tutorialCamera;
        /// <summary>
        /// Set in Start, so it is null until this object has started; the last instance to start
        /// wins.
        /// </summary>
        public static TutorialController Instance;
        public Tuto_State currentState;
        Tuto_State previousState;
        /// <summary>
        /// Time.time stamp, reset on entering most states, that Update compares against to time the
        /// early steps.
        /// </summary>
        float time;
        public bool isBinoOpened = false;
        public GameObject binoArrow;     
        private UILabel textLabel;
        private UISprite leftArrow, rightArrow,timerArrow, aimHand, walkHand, tutorialBar, upArrow, rightOverlay, downArrow;
        TypeWriterScript labelWriter;
        private UISprite leftOverLay;
        private GameObject enemyTargetArrow;
        private GameObject walkIndicator,walkIndicator02;
        public GameObject distanceMeterHand;
        public bool isFired = false;
        public GameObject fireAimSprite;
        public GameObject fireAimLabel;

        GunCS playerGun;
        /// <summary>
        /// Public input locks toggled per state: RESET sets both, and each later state sets the
        /// pair it needs.
        /// </summary>
        public bool blockRotation;
        public bool blockMovement;
        public TouchController touchController;
        private DemoFppCharaCS firstPerson;

        /// <summary>
        /// Invoked by name half a second after TURN_ON_BINOCULARS; logs both the Start and
        /// Binoculars events for the current mission.
        /// </summary>
        private void setInstructionText(){
            labelWriter.displayInstruction("Use binoculars to locate the dinosaur!");
            GAManager.Instance.LogDesignEvent("Tutorial:Mission" + UserPrefs.currentMissionNo + ":Start");
            GAManager.Instance.LogDesignEvent("Tutorial:Mission" + UserPrefs.currentMissionNo + ":Binoculars");
        }
        /// <summary>
        /// Invoked by name eight seconds into DISTANCE_TUTORIAL; clears the text and logs the End
        /// event.
        /// </summary>
        private void RemoveInstruction()
        {
            labelWriter.displayInstruction(string.Empty);
            GAManager.Instance.LogDesignEvent("Tutorial:Mission" + UserPrefs.currentMissionNo + ":End");
        }
        /// <summary>
        /// For mission 1, RESET chains straight into WELCOME. Mission 2 stays in RESET until
        /// SetState is called from outside, as the objective camera does with TURN_ON_BINOCULARS.
        /// </summary>
        void Start(){
            Instance = this;
            findObjects();

            // Any other mission disables this object and marks the tutorial done, overriding the
            // false that findObjects has just written.
            if (UserPrefs.currentMissionNo != 1 && UserPrefs.currentMissionNo != 2)
            {
                gameObject.SetActive(false);
                
                UserPrefs.isTutorialCompleted = true;
                return;
            }
            // touchController is looked up only after this call. RESET and WELCOME do not use it,
            // and SWIPE_TO_MOVE, which does, is reached only later from Update.
            SetState(Tuto_State.RESET);
            var player = GameObject.FindGameObjectWithTag("ActivePlayer");
            firstPerson = player.GetComponent<DemoFppCharaCS>();
            touchController = GameObject.Find("3rdPerson").GetComponent<DemoFppGameCS>().getTouchController();
            time = Time.time;
        }
        /// <summary>
        /// Repeats the mission check every frame, then advances the tutorial only during the
        /// GAMEPLAY game state.
        /// </summary>
        void Update(){

            if (UserPrefs.currentMissionNo != 1 && UserPrefs.currentMissionNo != 2)
            {
                gameObject.SetActive(false);
                
                UserPrefs.isTutorialCompleted = true;
                return;
            }
            
            if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            {
                return;
            }
            // Example: entering WELCOME at time 10 moves to SWIPE_TO_MOVE on the first gameplay
            // frame after time 13.
            if (currentState == Tuto_State.WELCOME && Time.time > time + 3) {
                SetState(Tuto_State.SWIPE_TO_MOVE);
            }
            // Needs the mouse or a touch held down after at least 2.5 s of the swipe prompt.
            if (currentState == Tuto_State.SWIPE_TO_MOVE && Input.GetMouseButton(0) && Time.time > time + 2.5f) {
                SetState(Tuto_State.MOVE_SUCCESFUL);
            }
        }
        /// <summary>
        /// ChangeState reads currentState, so the assignment must come before it.
        /// </summary>
        public void SetState(Tuto_State state){
            previousState = currentState;
            currentState = state;
            ChangeState();
        }
        /// <summary>
        /// Applies the entry actions of currentState once; STORY and TAKE_SECOND_SHOT do nothing,
        /// and missions above 3 return early.
        /// </summary>
        void ChangeState(){
            if (UserPrefs.currentMissionNo > 3)
            {
                return;
            }
            switch (currentState) {
                case Tuto_State.RESET:
                    walkHand.enabled = false;
                    aimHand.enabled = false;
                    rightOverlay.enabled = false;
                    leftOverLay.enabled = false;
                    upArrow.enabled = false;
                    downArrow.enabled = false;
                    leftArrow.enabled = false;
                    rightArrow.enabled = false;
                    blockRotation = true;
                    blockMovement = true;
                    if(UserPrefs.currentMissionNo == 1)
                    {
                        // This is a recursive SetState call, so previousState becomes RESET and
                        // WELCOME's actions run inside this call.
                        SetState(Tuto_State.WELCOME);
                    }
                    break;
                case Tuto_State.STORY:
                    break;
                case Tuto_State.WELCOME:
                    time = Time.time;
                    blockRotation = true;

                    labelWriter.displayInstruction("Welcome to Jungle");
                     GAManager.Instance.LogDesignEvent("Tutorial:Mission" + UserPrefs.currentMissionNo + ":Start");
                    break;
                case Tuto_State.SWIPE_TO_MOVE:
                    time = Time.time;
                    enableDisableMoveCondrol(true);
                    blockMovement = false;
                    blockRotation = true;

                    labelWriter.displayInstruction("Drag in any direction to walk");
                    // Runs for its full 250 swings, about 175 s, whatever state follows.
                    StartCoroutine(MoveSwipe(walkHand.gameObject, 0.7f, Direction.UP_DOWN));
                    touchController.EnableController();

                    GAManager.Instance.LogDesignEvent("Tutorial:Mission" + UserPrefs.currentMissionNo + ":Move");
                    break;
                case Tuto_State.MOVE_SUCCESFUL:
                    time = Time.time;
                    break;
                case Tuto_State.TURN_USE_BINOCULARS:
                    time = Time.time;
                    binoArrow.SetActive(false);
                    blockMovement = false;
                    blockRotation = false;
                    labelWriter.displayInstruction("");
                    break;
                case Tuto_State.SWIPE_TO_ROTATE_SUCCESS_FULL:
                    time = Time.time;
                    break;
                case Tuto_State.SWIPE_TO_ROTATE:
                    // Hides the walk prompts from SWIPE_TO_MOVE and shows the look prompts,
                    // locking movement while allowing rotation.
                    enableDisableMoveCondrol(false);
                    time = Time.time;

                    leftArrow.enabled = true;
                    rightArrow.enabled = true;
                    aimHand.enabled = true;
                    leftOverLay.enabled = true;
                    blockMovement = true;
                    blockRotation = false;

                    labelWriter.displayInstruction("Swipe to look around to find dino");
                    GAManager.Instance.LogDesignEvent("Tutorial:Mission" + UserPrefs.currentMissionNo + ":Swipe");
                    StartCoroutine(MoveSwipe(aimHand.gameObject, 0.7f, Direction.RIGHT_LEFT));
                    break;
                // Clears the look prompts and re-enables touch input.
                case Tuto_State.LOCATE:
                    time = Time.time;

                    leftArrow.enabled = false;
                    rightArrow.enabled = false;
                    aimHand.enabled = false;
                    leftOverLay.enabled = false;
                    touchController.EnableController();
                    break;
                case Tuto_State.DISTANCE_TUTORIAL:
                    time = Time.time;
                    labelWriter.displayInstruction("Use distance meter to find target dino");
                    // The distance meter animates only if a RadarController exists in the scene;
                    // the hand hint is shown either way.
                    RadarController radarController = FindObjectOfType(typeof(RadarController)) as RadarController;
                    if(radarController){
                        radarController.AnimateDistanceMeter();
                    }
                    distanceMeterHand.SetActive(true);
                    blockMovement = false;
                    blockRotation = false;
                    GAManager.Instance.LogDesignEvent("Tutorial:Mission" + UserPrefs.currentMissionNo + ":Distance");
                    Invoke("RemoveInstruction",8f);
                    break;
                case Tuto_State.TURN_ON_BINOCULARS:
                    time = Time.time;

                    blockRotation = false;
                    blockMovement = true;

                    Invoke("setInstructionText",0.5f);

                    binoArrow.SetActive(true);
                    break;
                case Tuto_State.LOOK_DINOSAUR:
                    time = Time.time;

                    binoArrow.SetActive(false);
                    break;
                case Tuto_State.TAKE_SHOT:
                    time = Time.time;

                    // Touches are released now and again when enableRotation runs 0.5 s later,
                    // which also unlocks rotation.
                    touchController.ReleaseTouches();
                    Invoke("enableRotation", 0.5f);
                    GameObject hud = GameObject.Find("HudNew");
                    hud.GetComponent<HudMenuManager>().fireBtn.SetActive(true);
                    fireAimSprite.SetActive(true);
                    labelWriter.displayInstruction("Press the fire button to take the shot");
                    
                    GAManager.Instance.LogDesignEvent("Tutorial:Mission" + UserPrefs.currentMissionNo + ":Fire");
                    leftArrow.enabled = false;
                    rightArrow.enabled = false;
                    aimHand.enabled = false;
                    leftOverLay.enabled = false;
                    break;
                case Tuto_State.FIRE_BUTTON_PRESSED:
                    fireAimSprite.SetActive(false);
                    break;
                case Tuto_State.TAKE_SECOND_SHOT:
                    break;
                case Tuto_State.DEATH:
                    time = Time.time;

                    // Entering DEATH restores normal time scale and marks the tutorial completed.
                    Time.timeScale = 1.0f;
                    UserPrefs.isTutorialCompleted = true;
                    labelWriter.displayInstruction("Let's kill all the dinosaurs!");
                    GAManager.Instance.LogDesignEvent("Tutorial:Mission" + UserPrefs.currentMissionNo + ":End");
                    break;
                // Completes the current mission's level.
                case Tuto_State.SHOW_DINOSAUR:
                	MissionManager.currentMission.LevelComplete();
                    break;
            }
        }
        private void enableRotation()
        {
            touchController.ReleaseTouches();
            blockRotation = false;
        }
        /// <summary>
        /// Shows or hides the walk hint, up and down arrows and right overlay together.
        /// </summary>
        private void enableDisableMoveCondrol(bool state)
        {
            walkHand.enabled = state;
            upArrow.enabled = state;
            rightOverlay.enabled = state;
            downArrow.enabled = state;
        }
        /// <summary>
        /// Clears the completion flag, enables the tutorial camera if one is assigned, and looks up
        /// UI objects by scene name. Each field is filled only while still null, so later calls
        /// keep earlier references and missing objects leave their fields null.
        /// </summary>
        void findObjects()
        {
            UserPrefs.isTutorialCompleted = false;
            if(tutorialCamera){
                tutorialCamera.enabled = true;
            }
            if((GameObject.Find("InstructionLabel")!= null) && textLabel == null ){
                textLabel = GameObject.Find("InstructionLabel").GetComponent<UILabel>();
            }
            if(textLabel != null && labelWriter == null){
                labelWriter = textLabel.GetComponent<TypeWriterScript>();
            }
            if(GameObject.Find("AngryMachineGun-CS-Prefab")!= null && playerGun == null){
                playerGun = GameObject.Find("AngryMachineGun-CS-Prefab").GetComponent<GunCS>();
            }
            if((GameObject.Find("leftArrow")!= null) && leftArrow == null){
                leftArrow = GameObject.Find("leftArrow").GetComponent<UISprite>();
            }
            if((GameObject.Find("Left_overlay")!= null) && leftOverLay == null){
                leftOverLay = GameObject.Find("Left_overlay").GetComponent<UISprite>();
            }
            if((GameObject.Find("rightArrow")!= null) && rightArrow == null){
                rightArrow = GameObject.Find("rightArrow").GetComponent<UISprite>();
            }
            if((GameObject.Find("Right_overlay")!= null) && rightOverlay == null){
                rightOverlay = GameObject.Find("Right_overlay").GetComponent<UISprite>();
            }
            if((GameObject.Find("handIcon")!= null) && aimHand == null){
                aimHand = GameObject.Find("handIcon").GetComponent<UISprite>();
                // The aim hand is hidden as soon as it is found.
                aimHand.enabled = false;
            }
            if((GameObject.Find("walkHandIcon")!= null) && walkHand == null){
                walkHand = GameObject.Find("walkHandIcon").GetComponent<UISprite>();
            }
            if((GameObject.Find("upArrow")!= null) && upArrow == null){
                upArrow = GameObject.Find("upArrow").GetComponent<UISprite>();
            }
            if((GameObject.Find("downArrow")!= null) && downArrow == null){
                downArrow = GameObject.Find("downArrow").GetComponent<UISprite>();
            }
            if((GameObject.Find("enemyTargetArrow")!= null) && enemyTargetArrow == null){
                enemyTargetArrow = GameObject.Find("enemyTargetArrow");
            }
            if(!(GameObject.Find("walkIndicator")== null) && walkIndicator == null){
                walkIndicator = GameObject.Find("walkIndicator");
            }
            if(!(GameObject.Find("walkIndicator02")== null) && walkIndicator02 == null){
                walkIndicator02 = GameObject.Find("walkIndicator02");
            }
        }

        private enum Direction{
            UP_DOWN, RIGHT_LEFT
        }

        /// <summary>
        /// Swings a hint sprite back and forth with iTween in local space, one 0.7 s move per step.
        /// Example for RIGHT_LEFT starting at x 0: difference flips to -100 then +100, so x goes
        /// -100, 0, -100 … for 40 steps, about 28 s. UP_DOWN uses 45 and 250 steps, about 175 s.
        /// </summary>
        IEnumerator MoveSwipe(GameObject swipe, float time, Direction dir)
        {
            if(dir == Direction.RIGHT_LEFT)
            {
                float x = swipe.transform.localPosition.x;
                float difference = 100;
                for(int i=0; i<40; i++)
                {
                    difference *= -1;
                    x += difference;
                    iTween.MoveTo(swipe, iTween.Hash("x", x , "time", 0.7f, "islocal", true));
                    yield return new WaitForSeconds(0.7f);
                }
            }
            else if(dir == Direction.UP_DOWN)
            {
                float difference = 45;
                float y = swipe.transform.localPosition.y;
                for(int i=0; i<250; i++)
                {
                    difference *= -1;
                    y += difference;
                    iTween.MoveTo(swipe, iTween.Hash("y", y , "time", 0.7f, "islocal", true));
                    yield return new WaitForSeconds(0.7f);
                }
            }
        }
    }
}
