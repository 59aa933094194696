/// <summary>
/// Hud control.
/// </summary>

using UnityEngine;
using System.Collections;

/// <summary>
/// Scene singleton: Awake stores the last awakened instance in Instance, and the static update
/// methods read it, so one HUD must exist before they are called.
/// </summary>
public class HudControl_ : MonoBehaviour
{
	public UILabel enemiesLabel;
	public UILabel bulletsLabel;

	public static HudControl_ Instance;
	public GameObject triggerStatus;

	public GameObject objectiveComplete;
	public GameObject objectiveTickMark;
	public UILabel objectiveCompleteLabel;
	public UILabel objectiveCompleteLabelNoTick;

	//Blood sprites for screen damage
	public GameObject leftBlood;
	public GameObject rightBlood;
	public GameObject topBlood;
	public GameObject bottomBlood;
	
	public GameObject healthKit;
	public UILabel healthKitConsumptionLabel;

	public GameObject reloadButton; //Activated only for mission 1

	public GameObject timerForFlashBack;
	public UILabel instructionLabel;

	public GameObject headShot;

	public GameObject actionButton;

	public GameObject dotTrans;
	public GameObject dotTransCen;

	public TriggerSuccessFailureController triggerSuccessFailureController;

	public enum BloodSprites {
		TOP = 0, 
		BOTTOM = 1, 
		LEFT = 2, 
		RIGHT=3,
		TOP_LEFT = 4,
		TOP_RIGHT = 5, 
		BOTTOM_LEFT = 6, 
		BOTTOM_RIGHT = 7
	};

	//For enemy indicator of damage
	public GameObject IndicatorLeftBlood;
	public GameObject IndicatorRightBlood;
	public GameObject IndicatorTopBlood;
	public GameObject IndicatorTopLeftBlood;
	public GameObject IndicatorTopRightBlood;
	public GameObject IndicatorBottomBlood;
	public GameObject IndicatorBottomLeftBlood;
	public GameObject IndicatorBottomRightBlood;
	
	float previousHitTime = 0f;		//For avoiding frequent damage indicators

	// Use this for initialization
	void Awake ()
	{
		// Set in Awake rather than Start so other scripts can use Instance from their own Start.
		Instance = this;

		// An object tagged InstructionLabel must exist when this awakes, or this lookup fails.
		instructionLabel = GameObject.FindGameObjectWithTag ("InstructionLabel").GetComponent<UILabel>();

		// Only takes effect in mission 1. In other missions the button keeps its scene state.
		ActivateReloadButton (false);
	}
	

	// Use this for initialization
	void Start () 
	{
		// Mission 1 shows the fixed "0/0" from the start. Later missions rely on callers to fill
		// in the count.
		if(UserPrefs.currentMissionNo == 1)
		{
			UpdateEnemyCountText ();
		}
	}	
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
	}
	
	/// <summary>
	/// updates the enemy count on Hud
	/// </summary>
	public static void UpdateEnemyCountText()
	{
		// Shows killed over total, so 3 kills of 10 reads "3 / 10".
		if(UserPrefs.currentMissionNo > 1)
		{
			//Remaining enemies + Total enemies
			Instance.enemiesLabel.text = (MissionManager.currentMission.enemyKilled) + " / " + MissionManager.currentMission.TotalEnemiesToKill;
		}
		else
		{
			//It is decided that till the control screen is reached, the enemy label text will remain "0/0"
			Instance.enemiesLabel.text = " 0/0";
		}
	}
	
	/// <summary>
	/// updates the bullent count on the hud.
	/// </summary>
	public static void UpdateBulletCountText(int totalBullets,int remainingBullets)
	{
		//Current remaining bullets /
		Instance.bulletsLabel.text = remainingBullets+" / "+totalBullets ;
	}
	
	/// <summary>
	/// displays the sprite when the player reaches 10% of its health.
	/// that is player is half dead
	/// </summary>
	public void displayDeathSprite()
	{
		// Uses the default Activate on all four edges at once, unlike the single-side damage
		// display.
		topBlood.GetComponent<FadeInFadeOut>().Activate();
		bottomBlood.GetComponent<FadeInFadeOut>().Activate();
		leftBlood.GetComponent<FadeInFadeOut>().Activate();
		rightBlood.GetComponent<FadeInFadeOut>().Activate();
	}
	
	/// <summary>
	/// Deactivates all blood sprites
	/// </summary>
	public void deactivateBloodSprites()
	{
		// Only the four edge sprites are turned off. The directional indicators are left alone.
		topBlood.SetActive(false);
		leftBlood.SetActive(false);
		rightBlood.SetActive(false);
		bottomBlood.SetActive(false);
	}
	
	/// <summary>
	/// Only TOP, BOTTOM, LEFT and RIGHT are handled. The diagonal values do nothing here.
	/// </summary>
	public void displayDamageSprite(BloodSprites side, float value)
	{
		if(side == BloodSprites.TOP)
		{
			topBlood.GetComponent<FadeInFadeOut>().Activate(value);
		}
		else if(side == BloodSprites.BOTTOM)
		{
			bottomBlood.GetComponent<FadeInFadeOut>().Activate(value);
		}
		else if(side == BloodSprites.RIGHT)
		{
			rightBlood.GetComponent<FadeInFadeOut>().Activate(value);
		}
		else if(side == BloodSprites.LEFT)
		{
			leftBlood.GetComponent<FadeInFadeOut>().Activate(value);
		}
	
	}
	
	/// <summary>
	/// Hits that arrive during the cooldown are dropped, not queued, and they do not restart it.
	/// Hits at 2.0 and 2.5 show once, and a hit at 3.0 shows again. Because previousHitTime starts
	/// at 0, any hit before Time.time reaches 1 is dropped.
	/// </summary>
	public void displayDamageIndicatorSprite(BloodSprites side, float value)
	{
		//Set certain amount of time between consecutive damage indicators
		if(Time.time < previousHitTime+1f)
			return;
		
		//Remember last hit time
		previousHitTime = Time.time;
		
		if(side == BloodSprites.TOP)
		{
			IndicatorTopBlood.GetComponent<FadeInFadeOut>().Activate(value);
		}
		else if(side == BloodSprites.TOP_LEFT)
		{
			IndicatorTopLeftBlood.GetComponent<FadeInFadeOut>().Activate(value);
		}
		else if(side == BloodSprites.TOP_RIGHT)
		{
			IndicatorTopRightBlood.GetComponent<FadeInFadeOut>().Activate(value);
		}
		else if(side == BloodSprites.BOTTOM)
		{
			IndicatorBottomBlood.GetComponent<FadeInFadeOut>().Activate(value);
		}
		else if(side == BloodSprites.BOTTOM_LEFT)
		{
			IndicatorBottomLeftBlood.GetComponent<FadeInFadeOut>().Activate(value);
		}
		else if(side == BloodSprites.BOTTOM_RIGHT)
		{
			IndicatorBottomRightBlood.GetComponent<FadeInFadeOut>().Activate(value);
		}
		else if(side == BloodSprites.RIGHT)
		{
			IndicatorRightBlood.GetComponent<FadeInFadeOut>().Activate(value);
		}
		else if(side == BloodSprites.LEFT)
		{
			IndicatorLeftBlood.GetComponent<FadeInFadeOut>().Activate(value);
		}
		
	}
	
	
	/// <summary>
	/// Shows the trigger status dialog.
	/// </summary>
	public void showTriggerStatusDialog()
	{
		triggerStatus.SetActive(true);
	}
	
	/// <summary>
	/// Hides the trigger status dialog.
	/// </summary>
	public void HideTriggerStatusDialog()
	{
		triggerStatus.SetActive(false);
	}
	
	/// <summary>
	/// Displays the health kit consumption hud
	/// </summary>
	public void displayHealthKitConsumption(int healthKitNo)
	{
		healthKit.GetComponent<FadeOut>().Activate();
		// The kit icon fades on every call, but the price label appears only when healthKitNo is
		// 0.
		if(healthKitNo == 0)
		{
			healthKitConsumptionLabel.text = "- $ "+ Constants.medicalKitSinglePrice;
			healthKitConsumptionLabel.GetComponent<FadeOut>().Activate();
		}
	}
	
	public void ActivateReloadButton(bool value)
	{
		if (UserPrefs.currentMissionNo == 1) {
			reloadButton.SetActive (value);
		}
	}
	
	/// <summary>
	/// Shows the hides the flash back timer.
	/// </summary>
	/// <param name="value">If set to <c>true</c> value.</param>
	public void ShowHideFlashBackTimer(bool value)
	{
		timerForFlashBack.SetActive (value);
	}
	
	public void showText(string text)
	{
		if(instructionLabel) {
			instructionLabel.text = text;
		}	
	}
	
	public void HideInstructionLabelText(float time)
	{										
		// The clear is invoked by name, so renaming hideText breaks it. Earlier pending clears are
		// not cancelled and can wipe text shown later.
		Invoke ("hideText", time);
	}
	
	void hideText()
	{
		instructionLabel.text = string.Empty;
	}	
	
	/// <summary>
	/// Disables all player related controls when mission is complete
	/// </summary>
	public void DisablePlayerControls()
	{
		Camera m_camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		DemoFppGameCS m_demoFppGame = FindObjectOfType(typeof(DemoFppGameCS)) as DemoFppGameCS;
		
		//Stop and disable demo fpp game control
		if(m_demoFppGame)
		{
			// Touches are released and the sound set to idle before the controller is disabled, so
			// no held input stays active.
			m_demoFppGame.getTouchController().ReleaseTouches();
			m_demoFppGame.setIdleSound();
			m_demoFppGame.enabled = false;
		}
		
		//Stop and disable camera
		if(m_camera)
		{
			// Disabling the main camera component stops it rendering, not just its input.
			m_camera.enabled = false;
		}		
	}
	
	public void PrintAngle()
	{
		
	}
	
	/// <summary>
	/// For a = right, b = forward and n = up, the cross product points down, so the result is -90.
	/// Mathf.Sign(0) is 1, so parallel or opposite vectors give 0 or 180.
	/// </summary>
	float SignedAngleBetween(Vector3 a, Vector3 b, Vector3 n) {
    // angle in [0,180]
    float angle = Vector3.Angle(a, b);
   
    // sign = -1 or 1
    	float sign = Mathf.Sign(Vector3.Dot(n, Vector3.Cross(a, b)));
   
    	// angle in [-179,180]
    	float signed_angle = angle * sign;
   
    return signed_angle;
}
	
	/// <summary>
	/// Disables the controls on level completion.
	/// </summary>
	public void DisableControlsOnLevelEnd()
	{
		DemoFppGameCS m_demoFppGame = FindObjectOfType(typeof(DemoFppGameCS)) as DemoFppGameCS;
		
		//Stop and disable demo fpp game control
		if(m_demoFppGame)
		{
			m_demoFppGame.getTouchController().ReleaseTouches();
			m_demoFppGame.setIdleSound();
			m_demoFppGame.enabled = false;
		}
		
	}
	
	public void ReleasePlayerTouches()
	{
		// Unlike the methods above, this leaves the controller enabled.
		DemoFppGameCS m_demoFppGame = FindObjectOfType(typeof(DemoFppGameCS)) as DemoFppGameCS;
		
		//Stop demo fpp game control
		if(m_demoFppGame)
		{
			m_demoFppGame.getTouchController().ReleaseTouches();
			m_demoFppGame.setIdleSound();
		}
	}
	
	//Displays ObjectiveComplete indicator text
	public void ShowObjectiveComplete(string textToShow, bool isShowTickmark)
	{
		// An empty text shows nothing and schedules no hide.
		if(!textToShow.Equals(string.Empty))
		{
			objectiveTickMark.SetActive(isShowTickmark);
			
			objectiveComplete.SetActive(true);
			objectiveCompleteLabelNoTick.enabled = !isShowTickmark;	 				//Show or hide as per true or false
			objectiveCompleteLabel.enabled = isShowTickmark;
			
			//Change text as per tickmark
			if(isShowTickmark)
				objectiveCompleteLabel.text = textToShow;
			else
				objectiveCompleteLabelNoTick.text = textToShow;
			
			// Every call queues its own hide. An earlier call's hide can close a newer notice
			// before its 4 seconds are up.
			Invoke ("HideObjectiveComplete", 4.0f);
		}
	}
	
	public void HideObjectiveComplete()
	{
		objectiveComplete.SetActive(false);
		// Only the tick label is cleared. The no-tick label keeps its text until it is
		// overwritten.
		objectiveCompleteLabel.text = string.Empty;
	}
	
	public void ShowHideAimTarget(bool state)
	{
		GUITexture m_guiTextureTarget = GameObject.FindGameObjectWithTag("Target").GetComponent<GUITexture>();
		
		if(m_guiTextureTarget)
		{
			m_guiTextureTarget.enabled = state;
		}		
	}
	
	void updatePanelAlpha(float alpha) {
		headShot.GetComponent<UIPanel>().alpha = alpha;
	}
	
	public void ShowHeadShot()
	{
		
		headShot.SetActive(true);
		// The notice rises from y -0.2 to its placed position over 1.5 s.
		iTween.MoveFrom(headShot, iTween.Hash("y", -0.2f, "time", 1.5));
		// Alpha is driven through updatePanelAlpha by name. With easeOutCubic, alpha is about 0.22
		// at the 2 s point.
		iTween.ValueTo(headShot, iTween.Hash(
			"from", 1,
			"to", 0,
			"time", 5,
			"onupdate", "updatePanelAlpha",
			"easeType", "easeOutCubic",
			"onupdatetarget", this.gameObject
		));
		
		// This hides the notice after 2 s, well before the 5 s fade completes.
		StartCoroutine (DestroyHeadText ());
		
	}
	
	public void ActiveActionButton(TriggerSuccessFailureController triggerSuccessFailureController)
	{
		// The latest caller replaces any earlier controller, and only that one gets Success.
		this.triggerSuccessFailureController = triggerSuccessFailureController;
		if(actionButton)
		{
			actionButton.SetActive(true);
		}
	}
	
	public void performAction()
	{
		if(triggerSuccessFailureController)
		{
			triggerSuccessFailureController.Success();
		}
		
		if(actionButton)
		{
			actionButton.SetActive(false);
		}
	}
	
	IEnumerator DestroyHeadText() 
	{
		yield return new WaitForSeconds(2.0f);
		headShot.SetActive(false);
	}
	
}
