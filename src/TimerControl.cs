using UnityEngine;
using System.Collections;

public class TimerControl : MonoBehaviour {

	/// define minutes
	public float minutes;
	
	/// define seconds
	public float seconds;
	
	/// current timer
	float timer;
	
	/// total time of time
	float totalTime;
	
	/// check freeze state
	public static bool isTimeFroozen = true;
	
	public static bool isTutorialFinished = true;
	
	/// the label change according to frame rate
	UILabel timerLabel;
	
	/// the label change according to frame rate
	public UILabel timerForFlashBack;
	
	/// boolean for know if the time ending alert was already triggered
	bool timeAlertActivate;
	
	/// define the freeze time limit
	float timeFreezerLimit = 7f;
	
	
	// Use this for initialization
	void Start () {
		
		//find out the component by tag
		timerLabel = GameObject.FindGameObjectWithTag("timerLabel").GetComponent<UILabel>();
		
		if(UserPrefs.currentMissionNo >1)
		{
			//checks if the timer is avalible
			if(MissionManager.currentMission.TotalTime != -1)
			{
				//get the timer set by the level designer
				minutes = MissionManager.currentMission.TotalTime / 60;
				// With TotalTime 125, minutes is 2 when the division is integer or about 2.08 when
				// it is float, and seconds is 5; either way timer comes back to 125.
				seconds = MissionManager.currentMission.TotalTime % 60;
				timer = (minutes * 60) + seconds;
				totalTime = timer;
			} 
			else 
			{
				//-1 means no time bomb
				minutes = 0;
				seconds = 0;
				// -1 marks a mission without a time limit, and FixedUpdate skips all counting for
				// it.
				timer = -1;
			}
			
			//convert from seconds to minutes
			int minutesToggle = Mathf.FloorToInt(timer / 60F);
			int secondsToggle = Mathf.FloorToInt(timer % 60F);
			
			//freeze the time
			isTimeFroozen = true;
			
			//set the label to the time set & converted; a timer of -1 leaves the clock blank
			timerLabel.text = timer == -1 ? string.Empty : string.Format("{0:00}:{1:00}", minutesToggle , secondsToggle);
		} 
		else 
		{
			//set to the tutorial the timer and time freeze off
			isTimeFroozen = false;
			// The tutorial is fixed at 5 minutes, which is 300 seconds, and starts unfrozen.
			minutes = 5;
			seconds = 0;
			timer = (minutes * 60) + seconds;
			totalTime = timer;
		}

	}
	
	/// run on fixed frame rate
	void FixedUpdate () {
		
		//if timer is set, the game is in gameplay, the tutorial is finished and time is not frozen
		if (timer!=-1 && GameManager.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY
			&& isTutorialFinished && !isTimeFroozen)
			{
			
			//if timer above 0
			if (timer > 0) 
			{
			
				//convert from seconds to minutes
				int minutesToggle = Mathf.FloorToInt(timer / 60F);
				int secondsToggle = Mathf.FloorToInt(timer % 60F);
				
				//set the text to the timer
				timerLabel.text = string.Format("{0:00}:{1:00}", minutesToggle , secondsToggle);
				// The display is written before the decrement, so the label runs one step behind
				// the timer.
				timerForFlashBack.text = string.Format("{0:00}:{1:00}", minutesToggle , secondsToggle);
			
				//decrease the timer
				timer -= Time.deltaTime;
	
				//when 10 seconds trigger timeAlert called bool + on timeEnding sound gameManager
				if (timer <= 10 && !timeAlertActivate) {
					// The alert flag keeps the time-ending sound from being started again on every
					// step under 10 seconds.
					timeAlertActivate = true;
					GameManager.Instance.ChangeState(GameManager.SoundState.TIMEENDING);
				}
			} 
			else 
			{
				// Mission 1 and below is the tutorial, which shows no time-up result when the
				// clock reaches zero.
				if (UserPrefs.currentMissionNo > 1) 
				{
					timerLabel.text = "00:00";
					timerForFlashBack.text = "00:00";
					
					// Once zero is reached this branch runs every fixed step; the game-over flag
					// makes the end-of-level result fire only once.
					if (GameManager.isGameOver) {
						return;
					} else {
						GameManager.isGameOver = true;
					}
					
					if (MissionManager.currentMission.IsSuccessUponTimeEnd &&
						MissionManager.currentMission.IsObjectiveAciveDone) 
					{	
						Debug.Log("Level successful under the time limit");
						GameManager.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND,
							GameManager.GameState.LEVELCOMPLETE);
						
						// Clearing the flag means a later pass through this check cannot report
						// success a second time.
						MissionManager.currentMission.IsObjectiveAciveDone = false;
					} 
					else if(!MissionManager.currentMission.missionInfo.isBombDiffusionMission && 
						!MissionManager.currentMission.missionInfo.isCivilianRescueLevel)
					{	

						Debug.Log("Level failed under the time limit");
						MissionManager.missionFailedReason = "Time's up";
						GameManager.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND, GameManager.GameState.LEVELFAIL);
						MenuManager.Instance.disableControlsOnLevelEnd();
					}
					
					// Civilian rescue levels neither fail nor succeed here; when time runs out
					// they hand over to the civilian-death sequence.
					if(MissionManager.currentMission.missionInfo.isCivilianRescueLevel)
					{	
						MenuManager.Instance.disableControlsOnLevelEnd();
						CivilianHandler handler = FindObjectOfType(typeof(CivilianHandler)) as CivilianHandler;
						if(handler)
						{
							handler.activeCivilianDeadProcess();
						}
					}	
				}

			}

		}
	}
	
	/// set the time to be froozen and call the coroutine to activate
	public void FreezeTime()
	{
		//time is forozen
		isTimeFroozen = true;
		
		//set the slow down
		Time.timeScale = 0.5f;
		
		// This assumes the main camera carries both fisheye components.
		GameObject mainCamera = GameObject.FindWithTag("MainCamera");
		mainCamera.GetComponent<Fisheye>().enabled = true;
		mainCamera.GetComponent<FishEyeEffect>().enabled = true;
		GameManager.Instance.ChangeState(GameManager.SoundState.HEARTBEAT);
		
		//call CourutineTime
		StartCoroutine(WaitForTimeFreezeDuration());
	}
	
	/// defrezze the time for 7 seconds
	IEnumerator WaitForTimeFreezeDuration() {
	
		// WaitForSeconds runs on scaled time, so at timeScale 0.5 the 7-second limit lasts about
		// 14 real seconds.
		yield return new WaitForSeconds(timeFreezerLimit);
	
		isTimeFroozen = false;
		Time.timeScale = 1f;
		
		//remove all the effect
		GameObject mainCamera = GameObject.FindWithTag("MainCamera");
		mainCamera.GetComponent<Fisheye>().enabled = false;
		mainCamera.GetComponent<FishEyeEffect>().enabled = false;
	}
}
