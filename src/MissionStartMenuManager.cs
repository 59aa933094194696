using UnityEngine;

/// <summary>
/// Briefing screen: shows the mission text, pauses DemoFppGameCS, and takes a tap only after a
/// one-second delay.
/// </summary>
public class MissionStartMenuManager : IMenuManager 
{	
	public UILabel label;
	DemoFppGameCS demoFppGameCS;
	
	bool isButtonEnabled;
	public GameObject tapToContnue;
	
	public TypeWriterScript labelWriter;
	
	// Use this for initialization
	void Start () 
	{
		//Sets the info of a mission
		if(label)
		{
			label.text = MissionManager.currentMission.missionInfo.missionDescription;
			labelWriter.enabled = true;
			labelWriter.displayInstruction(MissionManager.currentMission.missionInfo.missionDescription);
		}
		
		demoFppGameCS = FindObjectOfType(typeof(DemoFppGameCS)) as DemoFppGameCS;
		if(demoFppGameCS)
		{
			demoFppGameCS.enabled = false;
		}
		
		//Set the tab button state
		if(tapToContnue)
		{
			tapToContnue.SetActive(false);
			// The tap button stays hidden and ignored for 1 s so a tap carried over cannot skip
			// the briefing.
			Invoke("enableButton", 1);
		}
		
		//Send reference to the menumanger
		sendReferenceToMenuManager();
	}
	
	
	//Send reference to the menumanger
	private void sendReferenceToMenuManager()
	{
		SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.MissionStartMenuManager, gameObject);
	}
	
	//Enable the tab button
	private void enableButton()
	{
		isButtonEnabled = true;
		tapToContnue.SetActive(true);
	}
	
	/// <summary>
	/// This function is the implementaion of abstract function
	/// This function is the callback of particular object
	/// </summary>
	/// <param name="btnName">Button Name.</param>
	/// <param name="btn">Button.</param>
	public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
	{
		switch(btnName)
		{
		//When the user clicks on the screen
		case ButtonNames.ButtonName.TAP:
			
			if(isButtonEnabled)
			{	
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			SingeltonBase<MenuManager>.Instance.enablePlayerControles();
			
			// The first two missions of DUST_DAY open their own tutorial steps.
			if(UserPrefs.currentMissionNo == 1 && UserPrefs.currentEnvironmentNo == MissionControler.ENVIRONMNET_ID.DUST_DAY.GetHashCode())
			{	
				TutorialControl.Instance.SetState(TutorialControl.TutorialState.WELCOME);	//call the function to start tutorial..
			}
			else if(UserPrefs.currentMissionNo == 2 && UserPrefs.currentEnvironmentNo == MissionControler.ENVIRONMNET_ID.DUST_DAY.GetHashCode())
			{
				TutorialControl.Instance.SetState(TutorialControl.TutorialState.TUTORIAL_LEVEL_2_WELCOME);	//call the function to start tutorial..
			}	
			TimerControl.isTimeFroozen = false;
			
			// Radar blinking is started only for missions after 3.
			if(UserPrefs.currentMissionNo > 3)
			{
				NavigationController navigationController = FindObjectOfType(typeof(NavigationController)) as NavigationController;
				if(navigationController)
				{
					//Invoke radar blinking in case of some alerts
					navigationController.WaitForBlinking();
				}
			}
			
			//Activate bombss
			DetonatorController[] bombs = FindObjectsOfType(typeof(DetonatorController)) as DetonatorController[];
			// Only bombs marked as mission-timed start their countdown, and only once play begins.
			for (int i = 0; i < bombs.Length; i++) {
				if(bombs[i].isMissionTimedBomb)
				{
					bombs[i].InitMissionTimedBomb();	
				}
			}
			}
			
			
			
			break;
		}
	}

}
