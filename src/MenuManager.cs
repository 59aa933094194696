using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Key = MenuManagerEnums.MenuManager;
using State = GameManager.GameState;

/// <summary>
/// Keeps the screens that registered themselves, clears them when SubMenuManager replaces the
/// screen, hands a dialog the arguments of the screen that opened it, pays the rewarded-video cash
/// and, in a mission, drives the player's controls and the HUD (through HudControl_ and
/// HudMenuManager).
/// </summary>
public class MenuManager : SingeltonBase<MenuManager>
{
	public enum UnityAdStatus { FINISHED, FAILED }

	public int currentMenu;

	readonly List<Key> keys = new List<Key>();
	readonly List<GameObject> screens = new List<GameObject>();
	bool fireDown;

	static readonly State[] majorScreens = { State.MAINMENU, State.MISSIONSSCREEN, State.ENVIRONEMNTS, State.WEAPONSCREEN, State.STORE, State.BANKSCREEN };
	static readonly State[] screenStates = { State.MAINMENU, State.MISSIONSSCREEN, State.ENVIRONEMNTS, State.WEAPONSCREEN, State.STORE, State.BANKSCREEN,
		State.UNLOCKMISSION, State.BUYWEAPON, State.BUYEQUIPMENT, State.BUYPACKAGE, State.OUTOFCASH, State.QUERY_INVENTRY, State.THANKYOU,
		State.RATEUS, State.SETTINGS, State.LEVELSETTINGS, State.UNLOCK_EPISODE, State.UNLOCK_ALL_EPISODES, State.LOADING, State.PAUSED,
		State.LEVELCOMPLETE, State.LEVELFAIL };
	static readonly Key[] screenKeys = { Key.MainMenuManager, Key.MissionsMenuManager, Key.EnvironmentsMenuManager, Key.GunShopMenuManager, Key.StoreMenuManager, Key.BankMenuManager,
		Key.UnlockMissionMenuManager, Key.BuyWeaponMenuManager, Key.BuyEquipmentMenuManager, Key.BuyPackageMenuManager, Key.OutOfCashMenuManager, Key.QueryInventroyMenuManager, Key.ThankyouMenuManager,
		Key.RateUsMenuManager, Key.SettingsMenuManager, Key.SettingsMenuManager, Key.EpisodeUnlockMenuManager, Key.UnlockAllEpisodesMenuManager, Key.MissionStartMenuManager, Key.PauseMenuManager,
		Key.MissionCompleteMenuManager, Key.MissionFailMenuManager };

	public void register(Key key, GameObject screen)
	{
		remove(key, false);
		keys.Add(key);
		screens.Add(screen);
	}

	/// <summary>
	/// The screen is being replaced: every screen on display (the one of previousState and any
	/// dialog or screen left under it) is dropped and removed; only the HUD stays.
	/// </summary>
	public void Deregister(State previousState)
	{
		foreach (IMenuManager screen in FindObjectsOfType(typeof(IMenuManager)) as IMenuManager[])
		{
			if (!screen.GetComponent<HudMenuManager>()) Destroy(screen.gameObject);
		}
		for (int i = keys.Count - 1; i >= 0; i--)
		{
			if (keys[i] != Key.HudMenuManager) remove(i, true);
		}
	}

	public void destroyScreen(State state)
	{
		int index = System.Array.IndexOf(screenStates, state);
		if (index >= 0) remove(screenKeys[index], true);
		SingeltonBase<SubMenuManager>.Instance.DestoryPreviousMenu(state);
	}

	/// <summary>
	/// The screen of this state is still registered and on display.
	/// </summary>
	public bool isShown(State state)
	{
		int index = System.Array.IndexOf(screenStates, state);
		int screen = index >= 0 ? keys.IndexOf(screenKeys[index]) : -1;
		return screen >= 0 && screens[screen];
	}

	void remove(Key key, bool destroy)
	{
		for (int i = keys.Count - 1; i >= 0; i--)
		{
			if (keys[i] == key) remove(i, destroy);
		}
	}

	void remove(int index, bool destroy)
	{
		if (destroy && screens[index]) Destroy(screens[index]);
		keys.RemoveAt(index);
		screens.RemoveAt(index);
	}

	public bool isMajorScreen(State state)
	{
		return System.Array.IndexOf(majorScreens, state) >= 0;
	}

	/// <summary>
	/// The ParameterValues of the latest registered screen that set some (the screen that opened
	/// the dialog asking).
	/// </summary>
	public List<object> getValues()
	{
		for (int i = screens.Count - 1; i >= 0; i--)
		{
			GameObject screen = screens[i];
			if (!screen) continue;
			List<object> values = null;
			if (screen.GetComponent<StoreMenuManager>()) values = screen.GetComponent<StoreMenuManager>().getValues();
			if (values == null && screen.GetComponent<MissionsMenuManager>()) values = screen.GetComponent<MissionsMenuManager>().getValues();
			if (values == null && screen.GetComponent<LevelsMenuManager>()) values = screen.GetComponent<LevelsMenuManager>().getValues();
			if (values == null && screen.GetComponent<GunShopMenuManager>()) values = screen.GetComponent<GunShopMenuManager>().getValues();
			if (values == null && screen.GetComponent<EnvironmentsMenuManager>()) values = screen.GetComponent<EnvironmentsMenuManager>().getValues();
			if (values != null) return values;
		}
		return new List<object>();
	}

	/// <summary>
	/// After a purchase in a dialog, the screen that opened it shows the new status.
	/// </summary>
	internal void refreshScreens()
	{
		foreach (GameObject screen in screens)
		{
			if (!screen) continue;
			if (screen.GetComponent<StoreMenuManager>() && screen.GetComponent<StoreMenuStatus>()) screen.GetComponent<StoreMenuManager>().updateStatus();
			if (screen.GetComponent<MissionScreenStatus>())
			{
				if (screen.GetComponent<MissionsMenuManager>()) screen.GetComponent<MissionsMenuManager>().updateStatus();
				else if (screen.GetComponent<LevelsMenuManager>()) screen.GetComponent<LevelsMenuManager>().updateStatus();
			}
			if (screen.GetComponent<GunShopStatus>()) screen.GetComponent<GunShopStatus>().setBuyBtnStats();
		}
	}

	public void SwitchNextMenu()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, State.LOADING);
	}

	public void SwitchPreviousMenu()
	{
		State previous = SingeltonBase<GameManager>.Instance.GetPreviousGameState();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, isMajorScreen(previous) && previous != State.MISSIONSSCREEN ? previous : State.ENVIRONEMNTS);
	}

	/// <summary>
	/// The episode dialog returns to a new environments screen, so the lock blinks there next frame.
	/// </summary>
	public void ShowEpisodeUnlockAnim()
	{
		EnvironmentsMenuManager.isAnimate = false;
		StartCoroutine(animateUnlock());
	}

	IEnumerator animateUnlock()
	{
		yield return null;
		// The new screen, as registered; the old one may still be waiting for its destruction.
		int index = keys.IndexOf(Key.EnvironmentsMenuManager);
		EnvironmentsMenuManager environments = index >= 0 && screens[index] ? screens[index].GetComponent<EnvironmentsMenuManager>() : null;
		if (environments) environments.animateUnlockEnvironment();
	}

	/// <summary>
	/// A free-cash video: a finished one pays Constants.rewardedCashAmount and shows the reward
	/// screen, whose CANCEL returns to the screen under it.
	/// </summary>
	public void UpdateUnityAdStatus(UnityAdStatus status)
	{
		if (status == UnityAdStatus.FAILED)
		{
			Debug.Log("The video did not play to the end, so there is no reward.");
			return;
		}
		UserPrefs.totalCash += Constants.rewardedCashAmount;
		UserPrefs.Save();
		SingeltonBase<GameManager>.Instance.KeepStateUnderDialog();
		Instantiate(Resources.Load("Menus_/RewardedVideoScreen"));
	}

	public void DisablePlayerControls(bool value)
	{
		hud(h => h.DisablePlayerControls());
	}

	public void enablePlayerControles()
	{
		DemoFppGameCS game = FindObjectOfType(typeof(DemoFppGameCS)) as DemoFppGameCS;
		if (game) game.enabled = true;
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		if (mainCamera && mainCamera.GetComponent<Camera>()) mainCamera.GetComponent<Camera>().enabled = true;
	}

	public void disableControlsOnLevelEnd()
	{
		hud(h => h.DisableControlsOnLevelEnd());
	}

	public void releasePlayerTouches()
	{
		hud(h => h.ReleasePlayerTouches());
	}

	/// <summary>
	/// The player died with no revive: the mission fails.
	/// </summary>
	public void levelEnd()
	{
		disableControlsOnLevelEnd();
		if (string.IsNullOrEmpty(MissionManager.missionFailedReason)) MissionManager.missionFailedReason = "You were killed";
		SingeltonBase<GameManager>.Instance.ChangeState(State.LEVELFAIL);
	}

	public void setAutoManualFire(bool isDown)
	{
		fireDown = isDown;
	}

	internal bool isFireDown
	{
		get { return fireDown; }
	}

	public void updateBulletCountText(int totalBullets, int remainingBullets)
	{
		if (HudControl_.Instance && HudControl_.Instance.bulletsLabel) HudControl_.UpdateBulletCountText(totalBullets, remainingBullets);
	}

	/// <summary>
	/// Health back to full after a medical kit or a revive; healthKitCount is the kit count before
	/// the kit was used (0 when it was bought), which the HUD notice shows.
	/// </summary>
	public void RefelHealth(int healthKitCount)
	{
		UserPrefs.health = UserPrefs.MAX_HEALTH_VALUE;
		UserPrefs.Save();
		HealthManager healthManager = FindObjectOfType(typeof(HealthManager)) as HealthManager;
		if (healthManager) healthManager.health = UserPrefs.health;
		ModeController.isStoryModeActive = false;
		setHealthBar(UserPrefs.health);
		hud(h => h.deactivateBloodSprites());
		hud(h => h.displayHealthKitConsumption(healthKitCount));
	}

	public void setHealthBar(float health)
	{
		HudMenuManager menu = hudMenu();
		if (menu && menu.healthBar) menu.healthBar.fillAmount = Mathf.Clamp01(health / UserPrefs.MAX_HEALTH_VALUE);
	}

	public void setShieldSprite()
	{
		HudMenuManager menu = hudMenu();
		if (menu && menu.shieldSprite)
		{
			menu.shieldSprite.enabled = UserPrefs.currentShieldType != 0 && UserPrefs.shieldFactor > 0;
			menu.shieldSprite.spriteName = "armor" + UserPrefs.currentShieldType;
		}
	}

	/// <summary>
	/// Low-health warning: blood on all four edges.
	/// </summary>
	public void bloodAnimation()
	{
		for (int side = 0; side < 4; side++)
		{
			hud(h => h.displayDamageSprite((HudControl_.BloodSprites)side, 1f));
		}
	}

	public void BloodAnimation(BloodSpritesEnum.BloodSprites side, float value)
	{
		hud(h => h.displayDamageIndicatorSprite((HudControl_.BloodSprites)side, value));
	}

	public void displayDeathSprite()
	{
		hud(h => h.displayDeathSprite());
	}

	public void hideDeathSprite()
	{
		hud(h => h.deactivateBloodSprites());
	}

	public void deactivateBloodSprites()
	{
		hud(h => h.deactivateBloodSprites());
	}

	public void showText(string text)
	{
		hud(h => h.showText(text));
	}

	public void HideInstructionLabelText(float delay)
	{
		hud(h => h.HideInstructionLabelText(delay));
	}

	public void showObjectiveComplete(string text, bool showTickMark)
	{
		hud(h => h.ShowObjectiveComplete(text, showTickMark));
	}

	/// <summary>
	/// The objective fly-over: its button (BEGIN) shows while it runs and the crosshair hides.
	/// </summary>
	public void showObjectiveCamera(bool show, string buttonText)
	{
		HudMenuManager menu = hudMenu();
		if (menu && menu.objectiveCameraBtn)
		{
			menu.objectiveCameraBtn.SetActive(show);
			UILabel label = menu.objectiveCameraBtn.GetComponentInChildren<UILabel>();
			if (label) label.text = buttonText;
		}
		if (GameObject.FindGameObjectWithTag("Target")) hud(h => h.ShowHideAimTarget(!show));
	}

	public void showHideFlashBackTimer(bool show)
	{
		hud(h => h.ShowHideFlashBackTimer(show));
	}

	public void showTriggerStatusDialog()
	{
		hud(h => h.showTriggerStatusDialog());
	}

	public void hideTriggerStatusDialog()
	{
		hud(h => h.HideTriggerStatusDialog());
	}

	public void activeActionButton(TriggerSuccessFailureController controller)
	{
		hud(h => h.ActiveActionButton(controller));
	}

	static void hud(System.Action<HudControl_> call)
	{
		if (HudControl_.Instance) call(HudControl_.Instance);
	}

	HudMenuManager hudMenu()
	{
		int index = keys.IndexOf(Key.HudMenuManager);
		if (index >= 0 && screens[index]) return screens[index].GetComponent<HudMenuManager>();
		return FindObjectOfType(typeof(HudMenuManager)) as HudMenuManager;
	}
}
