using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's state machine. ChangeState records the previous and the new state, plays the sound and
/// hands the state to SubMenuManager, which swaps the screens. It also spends energy, cash and
/// skulls, runs the in-app purchases and talks to the sign-in service.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
	public enum GameState
	{
		MAINMENU, MISSIONSSCREEN, ENVIRONEMNTS, LOADING, GAMEPLAY, PAUSED, LASTBULLETANIMATION,
		LEVELCOMPLETE, LEVELFAIL, LEVELUP, LEVELEXIT, LEVELSETTINGS, SETTINGS, RATEUS, THANKYOU,
		STORE, BANKSCREEN, INVENTORYSCREEN, WEAPONSCREEN, BUYWEAPON, BUYEQUIPMENT, BUYPACKAGE,
		OUTOFCASH, QUERY_INVENTRY, REFILLENERGY, UNLOCKMISSION, UNLOCK_ALL_EPISODES, UNLOCK_EPISODE
	}

	public enum SoundState
	{
		BUTTONCLICKSOUND, MAINMENU, LEVELSUCCESSSOUND, LEVELFAILSOUND, TIMEENDING, HEARTBEAT,
		EXPLOSIONSOUND, ENEMYDEATHSOUND, LAST_ENEMY_DEATH_SOUND, OBJECTIVE_COMPLETE, PLAYERDEATHSOUND,
		REFILLENERGY, TYPEWRITERLONG, MUTEMUSIC, UNMUTEMUSIC, MUTESOUND, UNMUTESOUND, ARROW_BLINK,
		ENEMYASSUALTFIRE1, SNIPERFIRESOUND
	}

	public static bool isGameOver;
	// The offer shown until a mission picks its own (PackageController sets it up to mission 10).
	public Package currentPackage;
	public Package[] Packages = { offer(3, 0, 0, 20, PackageNames.package.PACKAGE1), offer(4, 1, 1, 25, PackageNames.package.PACKAGE2),
		offer(5, 2, 2, 30, PackageNames.package.PACKAGE3), offer(6, 2, 3, 35, PackageNames.package.PACKAGE4) };
	public int RateUsCount;
	public AudioClip[] soundClips;

	// Store products by PurchasePackage index: four cash packs, three deals (cash, kits, skulls), all episodes.
	static readonly string[] products = { "cash1", "cash2", "cash3", "cash4", "deal1", "deal2", "deal3", "unlockall" };
	static readonly int[] productCash = { 1000, 3000, 7500, 20000, 2000, 5000, 15000, 0 };
	static readonly int[] productKits = { 0, 0, 0, 0, 3, 5, 10, 0 };
	static readonly int[] productSkulls = { 0, 0, 0, 0, 0, 20, 50, 0 };

	GameState currentState;
	GameState previousState;
	// The states left on the way here, so that returning to the previous state goes back one step.
	readonly List<GameState> history = new List<GameState>();
	bool goingBack;
	AudioSource soundSource;
	AudioSource musicSource;

	static Package offer(int weaponId, int kit, int shield, int percentOff, PackageNames.package name)
	{
		return new Package(WeaponController.weaponsList[weaponId - 1], WeaponController.itemsList[WeaponController.weaponsCount + kit] as HealthKit,
			WeaponController.itemsList[WeaponController.weaponsCount + WeaponController.healthKitCount + shield] as Shield, percentOff, name);
	}

	protected override void Awake()
	{
		base.Awake();
		if (currentPackage == null) currentPackage = Packages[0];
		if (Instance == this && FindObjectOfType(typeof(UnityAdsEventListener)) == null)
		{
			gameObject.AddComponent<UnityAdsEventListener>();
		}
	}

	public void ChangeState(SoundState sound)
	{
		if (soundSource == null)
		{
			soundSource = gameObject.AddComponent<AudioSource>();
			musicSource = gameObject.AddComponent<AudioSource>();
			musicSource.loop = true;
		}
		switch (sound)
		{
			case SoundState.MUTEMUSIC:
			case SoundState.UNMUTEMUSIC:
				musicSource.mute = sound == SoundState.MUTEMUSIC;
				break;
			case SoundState.MUTESOUND:
			case SoundState.UNMUTESOUND:
				soundSource.mute = sound == SoundState.MUTESOUND;
				break;
			case SoundState.MAINMENU:
				musicSource.mute = !UserPrefs.isMusicEnabled;
				if (musicSource.clip != clip(sound) || !musicSource.isPlaying)
				{
					musicSource.clip = clip(sound);
					musicSource.Play();
				}
				break;
			default:
				if (UserPrefs.isSoundEnabled)
				{
					soundSource.PlayOneShot(clip(sound));
				}
				break;
		}
	}

	AudioClip clip(SoundState sound)
	{
		int index = (int)sound;
		if (soundClips == null || soundClips.Length <= index) System.Array.Resize(ref soundClips, SoundState.SNIPERFIRESOUND.GetHashCode() + 1);
		if (soundClips[index] == null) soundClips[index] = new AudioClip { name = sound.ToString() };
		return soundClips[index];
	}

	public void ChangeState(GameState state)
	{
		// A level result is reported once: a late win or loss does not stack a second result screen.
		if (isLevelResult(state) && isLevelResult(currentState)) return;
		MenuManager menus = SingeltonBase<MenuManager>.Instance;
		// Closing a dialog, or a BACK button, steps back; a screen's own button that leads to the
		// previous screen (Store, Missions, Store) is a step forward.
		bool back = history.Count > 0 && state == previousState && (goingBack || !menus.isMajorScreen(currentState));
		if (back && !menus.isMajorScreen(currentState) && currentState != GameState.THANKYOU && menus.isShown(state))
		{
			// Back from a dialog to the screen under it: the dialog closes and that screen stays
			// (after a purchase's thank-you the screen is built again, showing what was bought).
			menus.destroyScreen(currentState);
			SetCurrentGameState(state);
			return;
		}
		previousState = currentState;
		currentState = state;
		if (back)
		{
			history.RemoveAt(history.Count - 1);
		}
		else if (history.Count > 0 && SingeltonBase<MenuManager>.Instance.isMajorScreen(state) && !SingeltonBase<MenuManager>.Instance.isMajorScreen(previousState))
		{
			// A dialog that sends the player on to another screen is closed by it: going back
			// from there returns to the screen under the dialog.
			previousState = history[history.Count - 1];
		}
		else
		{
			history.Add(previousState);
			if (history.Count > 32) history.RemoveAt(0);
		}
		// Back in the menus after a win, the next episode may have been reached.
		if (state == GameState.MAINMENU && !EnvironmentsMenuManager.isAnimate && EnvironmentsMenuManager.unlockEnvironment())
		{
			EnvironmentsMenuManager.isAnimate = !UserPrefs.isUnlockAll;
			UserPrefs.Save();
		}
		SingeltonBase<SubMenuManager>.Instance.SwitchMenu(state);
		if (back)
		{
			previousState = history.Count > 0 ? history[history.Count - 1] : state;
		}
	}

	/// <summary>
	/// A BACK button: returns to the previous screen, stepping the history back.
	/// </summary>
	public void ChangeToPreviousState()
	{
		goingBack = true;
		ChangeState(SoundState.BUTTONCLICKSOUND, previousState);
		goingBack = false;
	}

	public void ChangeState(SoundState sound, GameState state)
	{
		if (isLevelResult(state) && isLevelResult(currentState)) return;
		ChangeState(sound);
		ChangeState(state);
	}

	static bool isLevelResult(GameState state)
	{
		return state == GameState.LEVELCOMPLETE || state == GameState.LEVELFAIL;
	}

	public GameState GetCurrentGameState()
	{
		return currentState;
	}

	public GameState GetPreviousGameState()
	{
		return previousState;
	}

	/// <summary>
	/// Sets the state without touching the screens; going back to the previous state this way (a
	/// dialog closing itself) also steps the history back.
	/// </summary>
	public void SetCurrentGameState(GameState state)
	{
		if (history.Count > 0 && state == previousState)
		{
			history.RemoveAt(history.Count - 1);
			previousState = history.Count > 0 ? history[history.Count - 1] : state;
		}
		currentState = state;
	}

	/// <summary>
	/// A dialog opened without a state of its own (the reward screen) returns to the state under it.
	/// </summary>
	internal void KeepStateUnderDialog()
	{
		history.Add(currentState);
		previousState = currentState;
	}

	/// <summary>
	/// Energy for a mission; when it is short the refill dialog opens instead.
	/// </summary>
	public bool SubtractEnergy(int energy)
	{
		if (UserPrefs.userEnergy < energy)
		{
			ChangeState(GameState.REFILLENERGY);
			return false;
		}
		UserPrefs.userEnergy -= energy;
		UserPrefs.timeToRefill = (100 - UserPrefs.userEnergy) * 120;
		UserPrefs.Save();
		return true;
	}

	public bool SubtractCash(int amount)
	{
		if (UserPrefs.totalCash < amount) return false;
		UserPrefs.totalCash -= amount;
		UserPrefs.Save();
		return true;
	}

	public bool SubtarctSkulls(int skulls)
	{
		if (UserPrefs.totalSkulls < skulls) return false;
		UserPrefs.totalSkulls -= skulls;
		UserPrefs.Save();
		return true;
	}

	/// <summary>
	/// Buys a store product (the all-weapons bundles "...package1" to "...package3").
	/// </summary>
	public void PurchasePackage(string productId)
	{
		InAppBilling.Purchase(productId, purchased);
	}

	/// <summary>
	/// Buys product index: 0-3 cash packs, 4-6 deals, 7 all episodes.
	/// </summary>
	public void PurchasePackage(int packageIndex)
	{
		InAppBilling.Purchase(products[packageIndex], purchased);
	}

	void purchased(string productId, bool paid)
	{
		if (!paid)
		{
			Debug.Log("Purchase of " + productId + " was not completed; nothing changed.");
			return;
		}
		grant(productId);
		UserPrefs.Save();
		if (SingeltonBase<MenuManager>.Instance.isMajorScreen(currentState))
		{
			ChangeState(SoundState.BUTTONCLICKSOUND, GameState.THANKYOU);
		}
	}

	void grant(string productId)
	{
		string product = productId.Substring(productId.LastIndexOf('.') + 1);
		int index = System.Array.IndexOf(products, product);
		if (product.StartsWith("package"))
		{
			for (int i = 1; i <= WeaponController.weaponsCount; i++) WeaponController.UnlockWeapon(i);
		}
		else if (product == "unlockall")
		{
			UserPrefs.isUnlockAll = true;
			for (int i = 0; i < UserPrefs.totalEnvironments; i++) UserPrefs.UnlockEnvLevelsCount[i] = -1;
		}
		else if (index >= 0)
		{
			UserPrefs.totalCash += productCash[index];
			UserPrefs.totalHealthKits += productKits[index];
			UserPrefs.totalSkulls += productSkulls[index];
		}
	}

	/// <summary>
	/// Gives back the lasting purchases (weapon bundles, all episodes) the store says are owned.
	/// </summary>
	public void Restore()
	{
		InAppBilling.RestorePurchases(owned =>
		{
			bool restored = false;
			foreach (string productId in owned)
			{
				if (productId.EndsWith("unlockall") || productId.Contains(".package"))
				{
					grant(productId);
					restored = true;
				}
			}
			if (restored)
			{
				UserPrefs.Save();
				ChangeState(SoundState.BUTTONCLICKSOUND, GameState.THANKYOU);
			}
			else
			{
				// The store's inventory holds nothing to give back: its notice says so.
				ChangeState(SoundState.BUTTONCLICKSOUND, GameState.QUERY_INVENTRY);
			}
		});
	}

	public void SubmitAchievement()
	{
		// The flags that earn achievements are kept, so a report the service cannot take now is
		// made again later.
		UserPrefs.Save();
		reportAchievement("achievement_facebook_fan", UserPrefs.isFbFan);
		reportAchievement("achievement_twitter_announcer", UserPrefs.isTwitterAnnouncer);
		reportAchievement("achievement_rate_us", UserPrefs.isRatesUS);
		Social.ReportScore(UserPrefs.totalXp, "leaderboard_total_xp", ok => Debug.Log("Leaderboard score " + (ok ? "reported" : "not reported")));
	}

	static void reportAchievement(string id, bool earned)
	{
		if (earned) Social.ReportProgress(id, 100.0, ok => Debug.Log("Achievement " + id + (ok ? " reported" : " not reported")));
	}

	public void GoogleSignIn()
	{
		if (!Social.localUser.authenticated)
		{
			Social.localUser.Authenticate(ok => Debug.Log("Google sign-in " + (ok ? "succeeded" : "failed")));
		}
	}

	public void ShowAchievements()
	{
		Social.ShowAchievementsUI();
	}

	public void ShowLeaderBoard()
	{
		Social.ShowLeaderboardUI();
	}
}
