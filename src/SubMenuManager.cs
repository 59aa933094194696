/*
 * Maps game states to menu prefabs loaded from Resources/Menus_. SwitchMenu receives the state
 * being entered and reads the one being left from GameManager. For full-screen states (main menu,
 * missions, environments, weapons, store, bank, loading, gameplay), it first deregisters the old
 * state with MenuManager and destroys its menu through DestoryPreviousMenu, then creates the new
 * prefab or loads an environment scene. Overlay states such as pause, level results and purchase
 * popups are instantiated on top without teardown. Some states also set Time.timeScale to 0 or
 * change GameManager's sound state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
public class SubMenuManager : SingeltonBase<SubMenuManager>
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	private void Update()
	{



	}

	/// <summary>
	/// GameManager's previous state must already name the menu being left. Enum values without a
	/// case here, such as INVENTORYSCREEN, do nothing beyond the two log lines.
	/// </summary>
	public void SwitchMenu(GameManager.GameState currentGameState)
	{
		Debug.Log("previous state " + SingeltonBase<GameManager>.Instance.GetPreviousGameState());
		Debug.Log("current state " + currentGameState);


		switch (currentGameState)
		{

			case GameManager.GameState.MAINMENU:
				// Every full-screen case follows the same order: deregister the previous state,
				// destroy its menu object, then create the new menu.
				SingeltonBase<MenuManager>.Instance.Deregister(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				DestoryPreviousMenu(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				Instantiate(Resources.Load("Menus_/MainMenu"));
				break;

			case GameManager.GameState.MISSIONSSCREEN:
				SingeltonBase<MenuManager>.Instance.Deregister(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				DestoryPreviousMenu(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				Instantiate(Resources.Load("Menus_/MissionsScreen"));
				break;

			case GameManager.GameState.ENVIRONEMNTS:
				SingeltonBase<MenuManager>.Instance.Deregister(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				DestoryPreviousMenu(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				Instantiate(Resources.Load("Menus_/EnvironmentsScreen"));
				break;

			case GameManager.GameState.WEAPONSCREEN:
				SingeltonBase<MenuManager>.Instance.Deregister(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				DestoryPreviousMenu(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				Instantiate(Resources.Load("Menus_/GunShopScreen"));
				break;

			case GameManager.GameState.LOADING:
				SingeltonBase<MenuManager>.Instance.Deregister(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				DestoryPreviousMenu(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				// The scene name is built from a 1-based index with a literal '0'. Index 0 loads
				// Enviornment01 and index 2 loads Enviornment03.
				Application.LoadLevel("Enviornment0" + (UserPrefs.currentEnvironmentNo + 1));
				break;

			case GameManager.GameState.LEVELCOMPLETE:
				// Both result screens pause time after appearing, so whatever closes them must
				// restore Time.timeScale for gameplay to resume.
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND);
				Instantiate(Resources.Load("Menus_/MissionComplete"));
				Time.timeScale = 0;
				break;

			case GameManager.GameState.LEVELFAIL:
				// Any MissionFailed object already present is removed first, so repeated failures
				// do not stack copies of the screen.
				GameObject missionFailed = GameObject.FindGameObjectWithTag("MissionFailed");
				if (missionFailed != null)
				{
					Destroy(missionFailed);
				}
				Instantiate(Resources.Load("Menus_/MissionFailed"));
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND);
				Time.timeScale = 0;
				break;

			// These popups are added over the current menu with no deregistration. For several of
			// them, DestoryPreviousMenu removes the object by tag when a later full-screen switch
			// names them as the previous state.
			case GameManager.GameState.RATEUS:
				Instantiate(Resources.Load("Menus_/RateUsScreen"));
				break;
			case GameManager.GameState.LEVELSETTINGS:
				Instantiate(Resources.Load("Menus_/SettingsScreen"));
				break;

			case GameManager.GameState.LEVELUP:
				Instantiate(Resources.Load("Menus_/LevelUpScreen"));
				break;
			case GameManager.GameState.BUYEQUIPMENT:
				Instantiate(Resources.Load("Menus_/BuyEquipmentScreen"));
				break;

			case GameManager.GameState.UNLOCKMISSION:
				Instantiate(Resources.Load("Menus_/UnlockMissionScreen"));
				break;

			// Nothing is created for LEVELEXIT, but DestoryPreviousMenu still looks for a
			// LevelExit-tagged object when this state is left.
			case GameManager.GameState.LEVELEXIT:
				break;
			case GameManager.GameState.THANKYOU:
				Instantiate(Resources.Load("Menus_/ThankYouScreen"));
				break;
			case GameManager.GameState.QUERY_INVENTRY:
				Instantiate(Resources.Load("Menus_/QueryInventryScreen"));
				break;

			case GameManager.GameState.STORE:
				SingeltonBase<MenuManager>.Instance.Deregister(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				DestoryPreviousMenu(SingeltonBase<GameManager>.Instance.GetPreviousGameState());

				Instantiate(Resources.Load("Menus_/StoreMenu"));
				break;

			case GameManager.GameState.BANKSCREEN:
				SingeltonBase<MenuManager>.Instance.Deregister(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				DestoryPreviousMenu(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				Instantiate(Resources.Load("Menus_/BankScreen"));
				break;

			// Entering gameplay only tears down the previous menu and loads nothing new.
			case GameManager.GameState.GAMEPLAY:

				SingeltonBase<MenuManager>.Instance.Deregister(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				DestoryPreviousMenu(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				break;

			case GameManager.GameState.PAUSED:
				// Time stops before the pause screen is created; the code that closes the pause
				// screen has to restart it.
				Time.timeScale = 0f;
				Instantiate(Resources.Load("Menus_/PauseScreen"));
				break;

			case GameManager.GameState.OUTOFCASH:
				Instantiate(Resources.Load("Menus_/OutOfCashScreen"));
				break;
			case GameManager.GameState.BUYWEAPON:
				Instantiate(Resources.Load("Menus_/BuyWeaponScreen"));
				break;
			case GameManager.GameState.UNLOCK_ALL_EPISODES:
				Instantiate(Resources.Load("Menus_/UnlockAllEpisodesScreen"));
				break;
			case GameManager.GameState.UNLOCK_EPISODE:
				Instantiate(Resources.Load("Menus_/EpisodeUnlockScreen"));
				break;
			case GameManager.GameState.REFILLENERGY:
				Instantiate(Resources.Load("Menus_/RefillEnergyScreen"));
				break;
			case GameManager.GameState.BUYPACKAGE:
				Instantiate(Resources.Load("Menus_/BuyPackageScreen"));
				break;

		}
	}
	/// <summary>
	/// A coroutine that only runs when started with StartCoroutine. It waits 3.5 seconds of scaled
	/// time, so it stalls while Time.timeScale is 0, and then instantiates the named resource.
	/// </summary>
	IEnumerator delayedInstantiate(string resourceToLoad)
	{
		yield return new WaitForSeconds(3.5f);
		Instantiate(Resources.Load(resourceToLoad));
	}

	/// <summary>
	/// Destroys the menu root of the state being left, looked up by tag. A missing object is
	/// skipped. FindGameObjectWithTag returns a single object, and Unity throws if the tag is not
	/// defined in the project. UNLOCKMISSION and states without a case destroy nothing.
	/// </summary>
	public void DestoryPreviousMenu(GameManager.GameState previousGameState)
	{
		Debug.Log("previous state " + previousGameState);
		switch (previousGameState)
		{
			case GameManager.GameState.LEVELCOMPLETE:
				GameObject missionComplete = GameObject.FindGameObjectWithTag("MissionComplete");
				if (missionComplete != null)
				{
					Destroy(missionComplete);
				}
				break;
			case GameManager.GameState.MAINMENU:
				GameObject mainMenuObj = GameObject.FindGameObjectWithTag("MainMenu");
				if (mainMenuObj != null)
				{
					Destroy(mainMenuObj);
				}
				break;
			case GameManager.GameState.MISSIONSSCREEN:
				GameObject missionsScreen = GameObject.FindGameObjectWithTag("MissionsScreen");
				if (missionsScreen != null)
				{
					Destroy(missionsScreen);
				}
				break;
			case GameManager.GameState.RATEUS:
				GameObject rateUsScreen = GameObject.FindGameObjectWithTag("RateUs");
				if (rateUsScreen != null)
				{
					Destroy(rateUsScreen);
				}
				break;
			case GameManager.GameState.LEVELSETTINGS:
				GameObject settingsScreen = GameObject.FindGameObjectWithTag("settings");
				if (settingsScreen != null)
				{
					Destroy(settingsScreen);
				}
				break;
			case GameManager.GameState.REFILLENERGY:
				GameObject refillEnergy = GameObject.FindGameObjectWithTag("RefillEnergy");
				if (refillEnergy != null)
				{
					Destroy(refillEnergy);
				}
				break;
			case GameManager.GameState.LEVELEXIT:
				GameObject levelExit = GameObject.FindGameObjectWithTag("LevelExit");
				if (levelExit != null)
				{
					Destroy(levelExit);
				}
				break;
			case GameManager.GameState.THANKYOU:
				GameObject thankyouScreen = GameObject.FindGameObjectWithTag("ThankyouScreen");
				if (thankyouScreen != null)
				{
					Destroy(thankyouScreen);
				}
				break;
			case GameManager.GameState.STORE:
				GameObject storeScreen = GameObject.FindGameObjectWithTag("Store");
				if (storeScreen != null)
				{
					Destroy(storeScreen);
				}
				break;


			// Leaving BANKSCREEN removes the object tagged StoreMenu, so the bank screen's root
			// must carry that tag to be cleaned up.
			case GameManager.GameState.BANKSCREEN:
				GameObject storeMenu = GameObject.FindGameObjectWithTag("StoreMenu");
				if (storeMenu != null)
				{
					Destroy(storeMenu);
				}
				break;
			case GameManager.GameState.INVENTORYSCREEN:
				GameObject inventoryScreen = GameObject.FindGameObjectWithTag("InventoryScreen");
				if (inventoryScreen != null)
				{
					Destroy(inventoryScreen);
				}
				break;
			case GameManager.GameState.PAUSED:
				GameObject pausedMenu = GameObject.FindGameObjectWithTag("Paused");
				if (pausedMenu != null)
				{
					Destroy(pausedMenu);
				}
				break;
			case GameManager.GameState.UNLOCKMISSION:

				break;
			case GameManager.GameState.ENVIRONEMNTS:
				GameObject environmentsScreen = GameObject.FindGameObjectWithTag("Environments");
				if (environmentsScreen != null)
				{
					Destroy(environmentsScreen);
				}
				break;
			case GameManager.GameState.WEAPONSCREEN:
				GameObject weaponScreen = GameObject.FindGameObjectWithTag("WeaponScreen");
				if (weaponScreen != null)
				{
					Destroy(weaponScreen);
				}
				break;
			case GameManager.GameState.UNLOCK_ALL_EPISODES:
				GameObject unlockAllEpisodes = GameObject.FindGameObjectWithTag("UnlockAllEpisodes");
				if (unlockAllEpisodes != null)
				{
					Destroy(unlockAllEpisodes);
				}
				break;
			case GameManager.GameState.UNLOCK_EPISODE:
				GameObject episodeUnlock = GameObject.FindGameObjectWithTag("EpisodeUnlock");
				if (episodeUnlock != null)
				{
					Destroy(episodeUnlock);
				}
				break;
			case GameManager.GameState.BUYPACKAGE:
				GameObject buyPackage = GameObject.FindGameObjectWithTag("BuyPackage");
				if (buyPackage != null)
				{
					Destroy(buyPackage);
				}
				break;


		}
	}

	/// <summary>
	/// Does nothing if no active object is tagged SubMenuBackground. Otherwise it re-enables the
	/// UITexture and moves the object to z = 0 while keeping its x and y.
	/// </summary>
	public void EnableBackground()
	{
		GameObject _background = GameObject.FindGameObjectWithTag("SubMenuBackground");
		if (_background != null)
		{

			_background.GetComponent<UITexture>().enabled = true;
			_background.transform.position = new Vector3(_background.transform.position.x, _background.transform.position.y, 0);
		}
	}

}
