/*
 * Shows the current mission's description through a typewriter label. It then reveals the
 * tap-to-continue prompt one second later. A click on cancelBtn closes the mission-start panel,
 * restores player controls and unfreezes the timer. It also arms timed bombs and triggers
 * mission-specific tutorial or navigation cues.
 */
using UnityEngine;

public class MissionStartListener : MonoBehaviour {

	public UILabel label;
	private bool isButtonEnabled=false;
	public GameObject tapToContnue;
	public TypeWriterScript labelWriter;
	void Start () {
		if(label){
			label.text=MissionManager.currentMission.missionInfo.missionDescription;
			labelWriter.enabled=true;
			labelWriter.displayInstruction(MissionManager.currentMission.missionInfo.missionDescription);
		}
		if(tapToContnue){
			tapToContnue.SetActive(false);
			// Invoke calls enableButton by its string name, so renaming that method silently
			// breaks the delay.
			Invoke("enableButton",1);
		}
	}
	void  enableButton (){
		isButtonEnabled=true;
		tapToContnue.SetActive(true);
	}
	void OnClick () {
		// isButtonEnabled is set only in an instance with tapToContnue assigned. The cancel button
		// needs that reference to respond.
		if ( gameObject.name == "cancelBtn" && isButtonEnabled) {
			Destroy(GameObject.FindGameObjectWithTag("MissionStart"));
			SingeltonBase<MenuManager>.Instance.enablePlayerControles();
			if(UserPrefs.currentMissionNo==2){
				TutorialControl.Instance.SetState(TutorialControl.TutorialState.TUTORIAL_LEVEL_2_WELCOME);
			}
			if(UserPrefs.currentMissionNo>3){
				NavigationController navigationController=FindObjectOfType(typeof(NavigationController)) as NavigationController;
				if(navigationController){
					navigationController.WaitForBlinking();
				}
			}
			TimerControl.isTimeFroozen=false;
			DetonatorController[] controllers=(FindObjectsOfType(typeof(DetonatorController)) as DetonatorController[]);
			// Only detonators flagged as mission-timed bombs start counting here.
			for(int i = 0; i < controllers.Length; i++){
				if(controllers[i].isMissionTimedBomb){
					controllers[i].InitMissionTimedBomb();
				}
			}
			
		}
	}
}
