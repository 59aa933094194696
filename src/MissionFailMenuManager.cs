using UnityEngine;

/// <summary>
/// Loss screen: logs the failure and adds skulls before any button is pressed.
/// </summary>
public class MissionFailMenuManager : IMenuManager {
		
	public GameObject skipLabel;
	public UILabel reasonLabel;

	// Use this for initialization
	void Start ()
	{		
		GameManager.isGameOver = true;
		if (reasonLabel) reasonLabel.text = MissionManager.missionFailedReason;
		
		SingeltonBase<GAManager>.Instance.LogDesignEvent("MissionFail::Enviornment0"+(UserPrefs.currentEnvironmentNo+1).ToString()+"_"+UserPrefs.environments[UserPrefs.currentEnvironmentNo]+":Mission"+UserPrefs.currentMissionNo.ToString());
		// A loss adds one skull per headshot, while a win adds one per two.
		UserPrefs.totalSkulls += Mathf.FloorToInt(MissionManager.headShots);
		
		UserPrefs.Save();
		
		SingeltonBase<MenuManager>.Instance.DisablePlayerControls(false);
		
		//Send reference to the menumanger
		sendReferenceToMenuManager();
	}
	

	// Update is called once per frame
	void Update () {
	
	}
	
	//send reference to the menumanger
	private void sendReferenceToMenuManager()
	{
		SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.MissionFailMenuManager, gameObject);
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
		case ButtonNames.ButtonName.NEXT:
			
			string lableString = skipLabel.GetComponent<UILabel>().text;
			// The label text chooses the action: "NEXT" goes back to the menus, any other text
			// opens mission unlock.
			if(lableString == "NEXT")	// skip
			{
				Application.LoadLevelAsync("MenusScene");
				Time.timeScale = 1f;
				UserPrefs.isMissionCompleted = true;
			}
			else
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.UNLOCKMISSION);
			}
			
			break;
		
		case ButtonNames.ButtonName.OK:
			Application.LoadLevelAsync("MenusScene");
			Time.timeScale = 1f;
			
			break;
		
		case ButtonNames.ButtonName.RETRY:            
			
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			// The scene reloads after the state is set; time starts again for the new run.
			Application.LoadLevel(Application.loadedLevel);
            Time.timeScale = 1f;
			break;
		
		case ButtonNames.ButtonName.BUYPACKAGE:            
			
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYPACKAGE);
			break;
		
		}	
	}	

}
