/*
 * Drives one tutorial step overlay. Each instance is given a FLOW_STATE in the inspector, and on
 * enable it compares that with the saved UserPrefs.TutorialFlowState (stored as the enum's int
 * through GetHashCode) and the mission number to decide whether to show or deactivate itself. When
 * shown, it moves Panel, and optionally the button, to depth zAxesValue and pulses the button with
 * a looping iTween scale. Steps that match the saved state call changeState after 0.2 s, which
 * moves the saved state one step along the store sequence and logs an analytics design event, so
 * the next overlay finds its own state.
 */
using UnityEngine;

public class TutorialFlowController : MonoBehaviour 
{
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	public enum FLOW_STATE
	{		
		/// <summary>
		/// The trailing numbers are the int values saved in UserPrefs.TutorialFlowState.
		/// </summary>
		MISSION_3_STORE, //0
		STORE_BUY_BUTTON, //1
		STORE_BUY_DIALOG, //2
		STORE_CLOSE, //3
		MISSION_3_STORE_SUCCESS, //4
		MISSION_2_START, //5
		/// <summary>
		/// Written when the tutorial is ended or skipped in the early exit of OnEnable.
		/// </summary>
		NONE,//6
		/// <summary>
		/// A GENERIC overlay is shown without checking the saved state or the mission.
		/// </summary>
		GENERIC,//7
		MISSION_3_START,//8
		MISSION_1_START,//9
		TUTORIAL_FINISH,//10
	}
	
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	public FLOW_STATE state;
	public GameObject Panel;
	public GameObject button;
	
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	public bool isResetButtonPos;
	/// <summary>
	/// Local z given to Panel and, when isResetButtonPos is set, to the button. Their x and y are
	/// kept.
	/// </summary>
	public int  zAxesValue;
	
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	public int LevelNoToActive;
	/// <summary>
	/// Hidden only by the mission 1 branch.
	/// </summary>
	public GameObject mission;
	/// <summary>
	/// Turned on once the early exit is passed, and it is turned on even if a later branch hides
	/// this overlay.
	/// </summary>
	public GameObject bg;
	
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
 	private void OnEnable()
	{
		if((UserPrefs.TutorialFlowState == FLOW_STATE.NONE.GetHashCode()) || UserPrefs.currentMissionNo > 3 || !UserPrefs.isTutorialShow || UserPrefs.isTutorialShow )
		{
			// This exit marks the first tutorial as done, resets the saved state to NONE and hides
			// the overlay before anything else runs.
			UserPrefs.isFirstTutorialCompleted = true;
			UserPrefs.TutorialFlowState = FLOW_STATE.NONE.GetHashCode();
			gameObject.SetActive(false);
			return;
		}
		if(bg)
			bg.SetActive(true);
			
		// The GENERIC pulse goes to 1.05 rather than 1.15, and the saved state is not advanced.
		if(state == FLOW_STATE.GENERIC)
		{
			Panel.transform.localPosition = new Vector3(Panel.transform.localPosition.x,Panel.transform.localPosition.y,zAxesValue);
			if(isResetButtonPos)
			{
				button.transform.localPosition = new Vector3(button.transform.localPosition.x,button.transform.localPosition.y,zAxesValue);
			}//if(isResetButtonPos)
			
			iTween.ScaleTo(button,iTween.Hash("x",1.05f,"y",1.05f,"time",1,"looptype",iTween.LoopType.loop));
		}//if(state == FLOW_STATE.GENERIC)
		else if(((LevelNoToActive == UserPrefs.currentMissionNo) && UserPrefs.currentMissionNo == 1) && (!UserPrefs.isFirstTutorialCompleted))
		{
			// Mission 1 branch: shown only while the first tutorial is not completed. It does not
			// advance the saved state.
			Panel.transform.localPosition = new Vector3(Panel.transform.localPosition.x,Panel.transform.localPosition.y,zAxesValue);
			if(isResetButtonPos)
			{
				button.transform.localPosition = new Vector3(button.transform.localPosition.x,button.transform.localPosition.y,zAxesValue);
			}//if(isResetButtonPos)
			
			iTween.ScaleTo(button,iTween.Hash("x",1.15f,"y",1.15f,"time",1,"looptype",iTween.LoopType.loop));	
			
			if(mission)
				mission.SetActive(false);
		}//else 
		else if(((LevelNoToActive == UserPrefs.currentMissionNo) && UserPrefs.currentMissionNo == 3) && (UserPrefs.TutorialFlowState == state.GetHashCode()))
		{
			// Mission 3 branch: needs the saved state to equal this overlay's state, then advances
			// it like the general branch but without calling disableMissions.
			Panel.transform.localPosition = new Vector3(Panel.transform.localPosition.x,Panel.transform.localPosition.y,zAxesValue);
			if(isResetButtonPos)
			{
				button.transform.localPosition = new Vector3(button.transform.localPosition.x,button.transform.localPosition.y,zAxesValue);
			}//if(isResetButtonPos)
			
			// Invoke finds the method by its name string, so renaming changeState breaks this
			// call.
			Invoke("changeState",0.2f);
			
			iTween.ScaleTo(button,iTween.Hash("x",1.15f,"y",1.15f,"time",1,"looptype",iTween.LoopType.loop));
		}//else if mission 3
		
		else if(UserPrefs.TutorialFlowState == state.GetHashCode())
		{
			// Any other mission reaches this branch when the saved state matches this overlay's
			// state.
			Panel.transform.localPosition = new Vector3(Panel.transform.localPosition.x,Panel.transform.localPosition.y,zAxesValue);
			if(isResetButtonPos)
			{
				button.transform.localPosition = new Vector3(button.transform.localPosition.x,button.transform.localPosition.y,zAxesValue);
			}//if(isResetButtonPos)
			
			Invoke("changeState",0.2f);
			
			iTween.ScaleTo(button,iTween.Hash("x",1.15f,"y",1.15f,"time",1,"looptype",iTween.LoopType.loop));
			
			
			if(state == FLOW_STATE.MISSION_2_START)
			{
				// FindObjectOfType searches the loaded scene and gives null when there is none,
				// hence the check.
				MissionScreenStatus missionStatus = FindObjectOfType(typeof(MissionScreenStatus)) as MissionScreenStatus;
				if(missionStatus)
				{
					missionStatus.disableMissions(0);
				}
			}//if(state == FLOW_STATE.MISSION_2_START
			if(state == FLOW_STATE.MISSION_3_START || state == FLOW_STATE.STORE_CLOSE)
			{
				MissionScreenStatus missionStatus = FindObjectOfType(typeof(MissionScreenStatus)) as MissionScreenStatus;
				if(missionStatus)
				{
					missionStatus.disableMissions(1);//disable mission1 
				}
			}//	
			
		}//else if(UserPrefs.TutorialFlowState == state.GetHashCode())
		else 
		{
			// No branch matched, so this overlay stays hidden.
			gameObject.SetActive(false);
		}//else
	}//private void OnEnable()
	
	
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	private void changeState()
	{
		// The chain runs 0 → 1 → 2 → 3 → 4 through the store steps. MISSION_3_STORE_SUCCESS (4) is
		// not advanced further, and any other state is left unchanged. The first step logs no
		// event.
		if(UserPrefs.TutorialFlowState == FLOW_STATE.MISSION_3_STORE.GetHashCode())
		{
			UserPrefs.TutorialFlowState = FLOW_STATE.STORE_BUY_BUTTON.GetHashCode();
		}//if(UserPrefs.TutorialFlowState == FLOW_STATE.MISSION_3_STORE.GetHashCode())
		else if(UserPrefs.TutorialFlowState == FLOW_STATE.STORE_BUY_BUTTON.GetHashCode())
		{
			UserPrefs.TutorialFlowState = FLOW_STATE.STORE_BUY_DIALOG.GetHashCode();
			// With environment index 0 and mission 3, the event is "Tutorial:Menus:Enviornment01_"
			// plus environments[0] plus ":Mission3:Store".
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Menus:Enviornment0"+(UserPrefs.currentEnvironmentNo + 1)+"_"+UserPrefs.environments[UserPrefs.currentEnvironmentNo]+":Mission"+UserPrefs.currentMissionNo+":Store");
		
		}//if(UserPrefs.TutorialFlowState == FLOW_STATE.STORE_BUY_BUTTON.GetHashCode())
		else if(UserPrefs.TutorialFlowState == FLOW_STATE.STORE_BUY_DIALOG.GetHashCode())
		{
			UserPrefs.TutorialFlowState = FLOW_STATE.STORE_CLOSE.GetHashCode();
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Menus:Enviornment0"+(UserPrefs.currentEnvironmentNo + 1)+"_"+UserPrefs.environments[UserPrefs.currentEnvironmentNo]+":Mission"+UserPrefs.currentMissionNo+":BuyGun");
		
		}//if(UserPrefs.TutorialFlowState == FLOW_STATE.STORE_BUY_DIALOG.GetHashCode())
		else if(UserPrefs.TutorialFlowState == FLOW_STATE.STORE_CLOSE.GetHashCode())
		{
			UserPrefs.TutorialFlowState = FLOW_STATE.MISSION_3_STORE_SUCCESS.GetHashCode();
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Menus:Enviornment0"+(UserPrefs.currentEnvironmentNo + 1)+"_"+UserPrefs.environments[UserPrefs.currentEnvironmentNo]+":Mission"+UserPrefs.currentMissionNo+":ConfirmBuyGun");
		
		
		}//if(UserPrefs.TutorialFlowState == FLOW_STATE.STORE_CLOSE.GetHashCode())
		else if(UserPrefs.TutorialFlowState == FLOW_STATE.MISSION_3_STORE_SUCCESS.GetHashCode())
		{
			// The state stays at MISSION_3_STORE_SUCCESS, so each later call logs this event
			// again.
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Menus:Enviornment0"+(UserPrefs.currentEnvironmentNo + 1)+"_"+UserPrefs.environments[UserPrefs.currentEnvironmentNo]+":Mission"+UserPrefs.currentMissionNo+":Missions");
			
			MissionScreenStatus missionStatus = FindObjectOfType(typeof(MissionScreenStatus)) as MissionScreenStatus;
			if(missionStatus)
			{
				missionStatus.disableMissions(2);//disable mission1 and mission 2;
			}
		}//else if(UserPrefs.TutorialFlowState == FLOW_STATE.MISSION_3_STORE_SUCCESS.GetHashCode())
	}//private void changeState()
		
}//public class TutorialFlowController : MonoBehaviour 
