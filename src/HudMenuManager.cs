using UnityEngine;

/// <summary>
/// The mission HUD's buttons (on the HUD root "HudNew") and the HUD parts MenuManager updates:
/// health bar, shield icon, medical-kit count and the objective fly-over's BEGIN button. At the start
/// of a mission it also shows the equipped radar.
/// </summary>
public class HudMenuManager : IMenuManager
{
	public GameObject fireBtn;
	public UISprite healthBar;
	public UISprite shieldSprite;
	public UILabel healthKitLabel;
	public GameObject objectiveCameraBtn;
	public UILabel debugLabel;

	void Start()
	{
		SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.HudMenuManager, gameObject);
		if (healthKitLabel) healthKitLabel.text = UserPrefs.totalHealthKits > 0 ? UserPrefs.totalHealthKits.ToString() : "+";
		SingeltonBase<MenuManager>.Instance.setHealthBar(UserPrefs.MAX_HEALTH_VALUE);
		SingeltonBase<MenuManager>.Instance.setShieldSprite();
		// The equipped radar (distance meter) is on screen from the start of the mission.
		RadarController radar = GetComponent<RadarController>();
		if (radar) radar.ActiveEquipedRadar();
	}

	public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
	{
		GameManager gameManager = SingeltonBase<GameManager>.Instance;
		bool playing = gameManager.GetCurrentGameState() == GameManager.GameState.GAMEPLAY;
		tutorial.TutorialController tutorialController = tutorial.TutorialController.Instance;
		switch (btnName)
		{
			case ButtonNames.ButtonName.PAUSE:
				if (playing) gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSED);
				break;

			// The fire button's press and release both arrive here (BtnPressEventListener).
			case ButtonNames.ButtonName.FIRE:
				bool down = SingeltonBase<MenuManager>.Instance.isFireDown && playing;
				GunCS gun = FindObjectOfType(typeof(GunCS)) as GunCS;
				if (gun) gun.manualFire(down);
				if (down && tutorialController && tutorialController.currentState == tutorial.Tuto_State.TAKE_SHOT)
				{
					tutorialController.SetState(tutorial.Tuto_State.FIRE_BUTTON_PRESSED);
				}
				break;

			case ButtonNames.ButtonName.RELOAD:
				GunCS reloadGun = FindObjectOfType(typeof(GunCS)) as GunCS;
				if (playing && reloadGun) reloadGun.Reload();
				break;

			case ButtonNames.ButtonName.HEALTHKIT:
				Object kitDialog = Resources.Load("Menus_/MedicalKitScreen");
				if (playing && kitDialog && !GameObject.FindGameObjectWithTag("MedicalKitScreen")) Instantiate(kitDialog);
				break;

			case ButtonNames.ButtonName.BINOCOLAR:
				RadarController radar = FindObjectOfType(typeof(RadarController)) as RadarController;
				if (!playing || !radar) break;
				bool shown = radar.toggleBinocolar();
				if (UserPrefs.currentMissionNo == 2 && tutorialController)
				{
					tutorialController.isBinoOpened = shown;
					if (shown && tutorialController.currentState == tutorial.Tuto_State.TURN_ON_BINOCULARS)
					{
						tutorialController.SetState(tutorial.Tuto_State.TURN_USE_BINOCULARS);
					}
				}
				break;

			case ButtonNames.ButtonName.ACTION:
				if (playing && HudControl_.Instance) HudControl_.Instance.performAction();
				break;

			// BEGIN on the objective fly-over.
			case ButtonNames.ButtonName.SKIP:
				DinoObjectiveCameraController objectiveCamera = FindObjectOfType(typeof(DinoObjectiveCameraController)) as DinoObjectiveCameraController;
				if (objectiveCamera) objectiveCamera.beginGame();
				break;

			// Tuning of the soldiers' search radius and follow time.
			case ButtonNames.ButtonName.RADIUS_UP:
			case ButtonNames.ButtonName.RADIUS_DOWN:
				MiniMission.PlayerRadiusMax = Mathf.Max(MiniMission.PlayerRadiusMinDiffirence + 10f, MiniMission.PlayerRadiusMax + (btnName == ButtonNames.ButtonName.RADIUS_UP ? 10f : -10f));
				showTuning();
				break;

			case ButtonNames.ButtonName.E_FOLLOW_UP:
			case ButtonNames.ButtonName.E_FOLLOW_DOWN:
				AnimationController.SoldierController.TIME_TO_FOLLOW_PLAYER = Mathf.Max(0f, AnimationController.SoldierController.TIME_TO_FOLLOW_PLAYER + (btnName == ButtonNames.ButtonName.E_FOLLOW_UP ? 5f : -5f));
				showTuning();
				break;
		}
	}

	void showTuning()
	{
		string text = "Radius " + MiniMission.PlayerRadiusMax + "  Follow " + AnimationController.SoldierController.TIME_TO_FOLLOW_PLAYER + "s";
		Debug.Log(text);
		if (debugLabel) debugLabel.text = text;
	}
}
