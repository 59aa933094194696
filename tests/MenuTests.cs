/*
 * Drives the menus of a freshly booted game through scripted taps and waits, then checks the game
 * state, which screens are on display, labels, sprites and saved player values. Each test starts
 * from the seeded state of a new player with 500 cash, so its numbers trace from that seed. The
 * inherited Restart and NewDevice calls boot the game again, on the same save folder or on a new
 * one, which separates what is saved from what only lives in memory. Most tests end by checking
 * that the game logged no exceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

/// Menus run by taps from the booted main menu.
public class MenuTests : MenuTest
{
	/// <summary>
	/// Scene paths of the spawned menu screens; Card takes a mission number appended to it, so Card
	/// + "4" reaches the fourth mission's card.
	/// </summary>
	const string Main = "MainMenu(Clone)";
	const string Envs = "EnvironmentsScreen(Clone)";
	const string Missions = "MissionsScreen(Clone)";
	const string Card = Missions + "/Missions/MissionsPanel/MissionsGrid/Mission";

	/// <summary>
	/// Opens the first environment's mission list from the main menu. The first tap opens the
	/// environments screen and the second picks its first entry.
	/// </summary>
	static void ToMissions() { Do("tap MissionsBtn", "tap Env1"); }

	[Fact]
	public void Boot_ShowsMainMenuWithSeededProgressAndCash()
	{
		// A new player has 500 cash, the first level of environment 0 unlocked, and weapon 1
		// unlocked and in the first slot, so level 1 shows no lock and level 2 shows one.
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(1, Shown("MainMenu"));
		Assert.Equal("500", Label("cashLabel"));
		Assert.Equal(1, UserPrefs.unlockedLevels[0, 0]);
		Assert.True(WeaponController.IsWeaponUnlocked(1));
		Assert.Equal(1, UserPrefs.selectedWeapons[0]);
		Assert.False(Get<UISprite>(Main + "/levelPanel/1/lock").enabled);
		Assert.True(Get<UISprite>(Main + "/levelPanel/2/lock").enabled);
		Assert.Equal("01", Get<UILabel>(Main + "/levelPanel/1/levelNo").text);
		Assert.True(Active(Main + "/androidPanel"));

		// Back from a won mission: the next mission is selected.
		UserPrefs.isMissionCompleted = true;
		Application.LoadLevel("MenusScene");
		Host.Run(0.5f);
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(1, Shown("MainMenu"));
		Assert.Equal(2, UserPrefs.currentMissionNo);
		Assert.Equal(2, UserPrefs.lastMissionSelected[0]);
		Assert.True(Get<UISprite>(Main + "/levelPanel/2/select").enabled);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void IntroBriefing_ForANewPlayer_NextNextDone_ThenSkip_BackToPreviousState()
	{
		// A new player sees the briefing before the main menu, and its first text appears only
		// after the wait.
		Assert.Equal(1, Shown("IntroScreen"));
		Do("wait 4");
		string first = Label("introTextLabel");
		Assert.Contains("Welcome", first);
		Do("tap nextBtn", "wait 3");
		Assert.NotEqual(first, Label("introTextLabel"));
		Do("tap nextBtn");
		// The third page is the last one, because its button reads DONE.
		Assert.Equal("DONE", Label("nextLabel"));
		Do("tap nextBtn");
		Assert.Equal(0, Shown("IntroScreen"));
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(1, Shown("MainMenu"));
		// Once the briefing is finished it stays hidden after a restart, so its completion is
		// saved to the save folder.
		Restart();
		Assert.Equal(0, Shown("IntroScreen"));

		// A new save folder counts as a new player, so the briefing comes back; skipping it after
		// 1.2 seconds leads to the same main menu as finishing it.
		NewDevice();
		Do("wait 1.2", "tap skipBtn");
		Assert.Equal(0, Shown("IntroScreen"));
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(1, Shown("MainMenu"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void MainMenuButtons_OpenEnvironmentsStoreSettingsBankAndFreeCash()
	{
		Do("tap MissionsBtn");
		Assert.Equal(State.ENVIRONEMNTS, State);
		Assert.Equal(1, Shown("Environments"));
		Assert.Equal(0, Shown("MainMenu"));

		Do("tap envHomeBtn", "tap StoreBtn");
		Assert.Equal(State.STORE, State);
		Assert.Equal(1, Shown("Store"));

		Do("tap storeHomeBtn", "tap settingsBtn");
		Assert.Equal(State.SETTINGS, State);
		Assert.Equal(1, Shown("settings"));

		Do("tap settingsOkBtn", "tap addCashBtn");
		Assert.Equal(State.BANKSCREEN, State);
		Assert.Equal(1, Shown("StoreMenu"));

		// Free cash opens its video prompt over the main menu rather than in its place, which is
		// why MainMenu still counts 1 while every other screen counts 0.
		Do("tap bankHomeBtn", "tap freeCashBtn");
		Assert.Equal(1, Shown("RewardedVideo"));
		Assert.Equal(1, Shown("MainMenu"));
		Assert.Equal(0, Shown("StoreMenu") + Shown("Store") + Shown("settings") + Shown("Environments"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void LevelGrid_PicksMission_OpensUnlockForLocked_PagesAndSkips()
	{
		Do("tap 1");
		Assert.True(Active(Main + "/beginScreen"));
		Assert.Equal(1, UserPrefs.lastMissionSelected[0]);
		// The begin panel of mission 1 names its target and its cash reward.
		Assert.Contains("Velociraptor", Label("target1"));
		Assert.Equal("EARN 150 CASH", Label("cashToEarn"));

		Do("tap 2");
		Assert.Equal(State.UNLOCKMISSION, State);
		Assert.Equal(1, Shown("UnlockMission"));
		// Picking a locked level still records it as the last selection before the unlock prompt
		// opens.
		Assert.Equal(2, UserPrefs.lastMissionSelected[0]);
		// An unlocked mission picked under the prompt closes it and fills the panel of the same menu.
		Do("tap skipBtn", "wait 1", "tap 1", "wait 1");
		Assert.Equal(State.MAINMENU, State);
		OnlyShown("MainMenu");
		Assert.Equal(0f, GameObject.Find(Main + "/beginScreen").transform.localPosition.x, 2);

		// Cancelling the prompt closes it without any unlock and stays in the main menu.
		Do("tap 2", "tap unlockCancelBtn", "wait 0.3");
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(0, Shown("UnlockMission"));
		// Level 11's panel is used as a marker of the page offset: one page step moves it by 900
		// units, and stepping back restores the same x.
		Transform panel = GameObject.Find(Main + "/levelPanel/11").transform;
		float x = panel.localPosition.x;
		Do("tap nextPageBtn");
		Assert.Equal(x - 900, panel.localPosition.x, 1);
		Do("tap prevPageBtn");
		Assert.Equal(x, panel.localPosition.x, 1);

		Do("tap 1", "tap skipBtn", "wait 1");
		Assert.Equal(4f, GameObject.Find(Main + "/beginScreen").transform.localPosition.x, 2);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void LevelGridPlay_GunShopUse_LoadsMission_BuyGunReturnsToMenu()
	{
		// The begin panel's gun button opens the gun shop with six rows. Using the pistol from
		// there returns to the main menu and does not start the mission.
		Do("tap 1", "tap buyGunBtn");
		Assert.Equal(State.WEAPONSCREEN, State);
		Assert.Equal(1, Shown("WeaponScreen"));
		Assert.Equal(6, GameObject.Find("GunShopScreen(Clone)/Panel/Grid").transform.childCount);
		// The rows' buttons are all named Use, so show names them by path; the second row, the pistol's, is tapped by it.
		Assert.Contains("buttons: GunShopScreen(Clone)/Panel/Grid/2/Use, GunShopScreen(Clone)/Panel/Grid/1/Use, ", Program.Show());
		Do("tap GunShopScreen(Clone)/Panel/Grid/1/Use");
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(0, Shown("WeaponScreen"));

		// Reached through Play, the same Use button loads the first environment's level instead of
		// returning to the menu.
		Do("tap 1", "tap playBtn");
		Assert.Equal("Use", Get<UILabel>("GunShopScreen(Clone)/Panel/Grid/1/Use/use").text);
		Do("tap GunShopScreen(Clone)/Panel/Grid/1/Use");
		Assert.Equal("Enviornment01", Application.loadedLevelName);
		// The state is LOADING or GAMEPLAY depending on how far the level load has run by the time
		// of the check.
		Assert.Contains(State, new[] { State.LOADING, State.GAMEPLAY });
		Assert.Equal(1, UserPrefs.lastPlayedLevel);
	}

	[Fact]
	public void Environments_ListLocks_SelectUnlocked_LockedOffersUnlockAll_Cancel_Home()
	{
		Do("tap MissionsBtn");
		Assert.Equal("Dust Day", Get<UILabel>(Envs + "/Env1/envName").text);
		// Environment 2 shows how many more levels must be played before it opens; a new player
		// sees 10.
		Assert.Equal("10", Get<UILabel>(Envs + "/Env2/levelsCount").text);
		Assert.Equal("levels to go", Get<UILabel>(Envs + "/Env2/levelsToGo").text);
		Assert.True(Active(Envs + "/Env2/lock"));
		Assert.True(Active(Envs + "/unlockAllBtn"));

		// A locked environment offers the unlock-all purchase, and cancelling it returns to the
		// environment list.
		Do("tap Env2");
		Assert.Equal(State.UNLOCK_ALL_EPISODES, State);
		Assert.Equal(1, Shown("UnlockAllEpisodes"));
		Do("tap unlockAllCancelBtn");
		Assert.Equal(State.ENVIRONEMNTS, State);
		Assert.Equal(0, Shown("UnlockAllEpisodes"));
		Assert.Equal(1, Shown("Environments"));

		Do("tap Env1");
		Assert.Equal(State.MISSIONSSCREEN, State);
		// Picking environment 1 stores index 0, so indices start at zero.
		Assert.Equal(0, UserPrefs.currentEnvironmentNo);
		Assert.Equal(1, Shown("MissionsScreen"));

		Do("tap levelsBackBtn", "tap envStoreBtn");
		Assert.Equal(State.STORE, State);
		Do("tap storeBackBtn", "tap envCashBtn");
		Assert.Equal(State.BANKSCREEN, State);
		Do("tap bankBackBtn", "tap envHomeBtn");
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(0, Shown("Environments"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void BuyAllEpisodes_UnpaidUnlocksNothing_PaidUnlocksAll_RestoreOnNewDevice()
	{
		Do("tap MissionsBtn", "tap unlockAllBtn");
		Assert.False(UserPrefs.isUnlockAll);
		Assert.True(Active(Envs + "/Env2/lock"));
		// Without a successful purchase, neither the button nor the dialog unlocks anything, and
		// environment 2 still needs 10 levels.
		Do("tap Env2", "tap buyAllBtn");
		Assert.False(UserPrefs.isUnlockAll);
		Assert.Equal(State.ENVIRONEMNTS, State);
		Assert.Equal(10, UserPrefs.UnlockEnvLevelsCount[1]);

		// The next store purchase succeeds, so the same button now unlocks every environment;
		// every remaining-levels counter becomes -1, and a thank-you screen opens.
		InAppBilling.SucceedNextPurchase();
		Do("tap unlockAllBtn");
		Assert.True(UserPrefs.isUnlockAll);
		Assert.All(UserPrefs.UnlockEnvLevelsCount, c => Assert.Equal(-1, c));
		Assert.Equal(State.THANKYOU, State);
		Do("tap thanksOkBtn");
		Assert.Equal(State.ENVIRONEMNTS, State);
		Assert.False(Active(Envs + "/unlockAllBtn"));
		Assert.False(Active(Envs + "/Env4/lock"));
		Do("tap Env4");
		Assert.Equal(State.MISSIONSSCREEN, State);
		Assert.Equal(3, UserPrefs.currentEnvironmentNo);

		// On a new device the flag is gone, because it lives in the save folder. Restore brings it
		// back from the store account, which still owns the purchase.
		NewDevice();
		Do("tap MissionsBtn");
		Assert.False(UserPrefs.isUnlockAll);
		Do("tap restoreBtn");
		Assert.True(UserPrefs.isUnlockAll);
		Do("tap thanksOkBtn");
		Assert.False(Active(Envs + "/Env3/lock"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void EpisodeUnlockedByProgress_AnnouncesThenBlinksLock()
	{
		// Ten levels played meets environment 2's count of 10. The value is saved before the
		// restart because the boot reads progress back from the save folder.
		UserPrefs.totalLevelsPlayed = 10;
		UserPrefs.Save();
		Restart();
		Do("tap MissionsBtn", "wait 0.5");
		Assert.Equal(State.UNLOCK_EPISODE, State);
		Assert.Equal(1, Shown("EpisodeUnlock"));
		Do("tap episodeOkBtn");
		Assert.Equal(State.ENVIRONEMNTS, State);
		Assert.Equal(0, Shown("EpisodeUnlock"));
		Assert.Equal(1, Shown("Environments"));
		// After the announcement, the lock of the newly opened environment is still on screen and
		// then blinks away within half a second; it is still gone four seconds later.
		Assert.True(Active(Envs + "/Env2/lock"));
		Do("wait 0.5");
		Assert.False(Active(Envs + "/Env2/lock"));
		Do("wait 4");
		Assert.False(Active(Envs + "/Env2/lock"));
		Do("tap Env2");
		Assert.Equal(State.MISSIONSSCREEN, State);
		Assert.Equal(1, UserPrefs.currentEnvironmentNo);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void MissionsList_LocksStarsGear_Browse_Select_Leave()
	{
		// Three stars on mission 1 show as gold sprite "3", while mission 2, which has no stars,
		// hides its sprite.
		UserPrefs.starsOnMissions[0] = 3;
		ToMissions();
		Assert.False(Get<UISprite>("lock1").enabled);
		Assert.True(Get<UISprite>("lock2").enabled);
		Assert.Equal("3", Get<UISprite>("gold1").spriteName);
		Assert.False(Get<UISprite>("gold2").enabled);
		// The recommended gun on mission 1's card is the equipped pistol. The one on mission 4 is
		// not owned, so it is offered for purchase at 1500.
		Assert.Equal("EQUIPPED", Get<UILabel>(Card + "1/rec/item/buyGun1/buyLabel").text);
		Assert.Equal("BUY", Get<UILabel>(Card + "4/rec/item/buyGun4/buyLabel").text);
		Assert.Equal("1500", Label("gunPrice4"));
		Assert.Equal("2", Label("healthKitCount"));
		Assert.Equal("Pistol", Label("gunName"));
		Assert.Equal("30", Label("gunDamage"));
		// There is no previous-mission button on the first mission; it appears once the list has
		// moved to mission 2.
		Assert.False(Active(Missions + "/Missions/prevMissionBtn"));

		Do("tap nextMissionBtn");
		Assert.Equal(2, UserPrefs.currentMissionNo);
		Assert.True(Active(Missions + "/Missions/prevMissionBtn"));
		Do("tap prevMissionBtn");
		Assert.Equal(1, UserPrefs.currentMissionNo);

		Transform page = GameObject.Find(Missions + "/Missions/MissionsPanel/MissionsGrid").transform;
		float x = page.localPosition.x;
		// Picking mission 5 turns the list by four card widths of 1260 units, so the grid ends at
		// x - 5040, and the fifth page dot is lit.
		Do("tap " + Missions + "/LevelsGrid/5");
		Assert.Equal(5, UserPrefs.lastMissionSelected[0]);
		// The list turns to the picked mission, so PLAY starts the mission on show.
		Assert.Equal(x - 4 * 1260, page.localPosition.x, 1);
		Assert.Equal("scroll-point-press", Get<UISprite>("dot5").spriteName);
		Assert.Equal("scroll-point-up", Get<UISprite>("dot1").spriteName);

		Do("tap homeBtn");
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(0, Shown("MissionsScreen"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void PlayMission_SpendsEnergy_ResetsStats_LoadsLevel()
	{
		ToMissions();
		// Head shots are set before Play to check that starting a mission resets the mission stats
		// to zero.
		MissionManager.headShots = 4;
		Do("tap missionPlayBtn");
		// Starting the mission takes energy, leaving 95.
		Assert.Equal(95, UserPrefs.userEnergy);
		Assert.Equal(0, MissionManager.headShots);
		Assert.Equal("Enviornment01", Application.loadedLevelName);
		Assert.Contains(State, new[] { State.LOADING, State.GAMEPLAY });
		Assert.Equal(1, UserPrefs.lastPlayedLevel);
		Assert.Equal(0, Shown("MissionsScreen"));
	}

	[Fact]
	public void RefillEnergyWithSkulls_CancelThenPayAndPlay()
	{
		ToMissions();
		// With only 3 energy, Play opens the refill prompt instead of loading the level, and
		// cancelling it leaves energy untouched.
		UserPrefs.userEnergy = 3;
		Do("tap missionPlayBtn");
		Assert.Equal(State.REFILLENERGY, State);
		Assert.Equal("20", Label("skullsLabel"));
		Assert.Equal("74", Label("minsLabel"));
		Do("tap cancelBtn");
		Assert.Equal(State.MISSIONSSCREEN, State);
		Assert.Equal(0, Shown("RefillEnergy"));
		Assert.Equal(3, UserPrefs.userEnergy);

		// Paying the 20 skulls uses up the whole skull balance, counts one refill, and loads the
		// level. Energy ends at the same 95 as in a plain Play.
		Do("tap missionPlayBtn", "tap okBtn");
		Assert.Equal(0, UserPrefs.totalSkulls);
		Assert.Equal(1, UserPrefs.energyRefillCount);
		Assert.Equal(95, UserPrefs.userEnergy);
		Assert.Equal("Enviornment01", Application.loadedLevelName);
		Assert.Equal(0, Shown("RefillEnergy"));
	}

	[Fact]
	public void UnlockLockedMissionWithCash()
	{
		// Unlocking level 2 takes 400 cash: the seeded 500 falls to 100. The main menu shows it
		// and removes the lock at once, and both the unlock and the cash survive a restart.
		Do("tap 2", "tap unlockOkBtn");
		Assert.Equal(100, UserPrefs.totalCash);
		Assert.True(MissionScreenStatus.LevelIsUnlocked(2, 0));
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(0, Shown("UnlockMission"));
		Assert.Equal(1, Shown("MainMenu"));
		Assert.False(Get<UISprite>(Main + "/levelPanel/2/lock").enabled);
		Assert.Equal("100", Label("cashLabel"));
		Restart();
		Assert.True(MissionScreenStatus.LevelIsUnlocked(2, 0));
		Assert.Equal(100, UserPrefs.totalCash);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void RecommendedItem_LockedOpensBuyDialog_OwnedIsEquipped()
	{
		ToMissions();
		// Tapping the recommended gun of mission 4 while it is locked opens the buy dialog for the
		// Defender.
		Do("tap buyGun4");
		Assert.Equal(State.BUYWEAPON, State);
		Assert.Equal("Defender", Label("weaponName"));
		Do("tap buyWeaponCancelBtn");
		Assert.Equal(State.MISSIONSSCREEN, State);
		Assert.Equal(0, Shown("BuyWeapon"));

		// The weapon is unlocked outside the menus, so the list only shows it after it is rebuilt.
		// Going to the store and back rebuilds the cards, and the button then offers EQUIP.
		WeaponController.UnlockWeapon(2);
		Do("tap missionsStoreBtn", "tap storeMissionsBtn");
		Assert.Equal("EQUIP", Get<UILabel>(Card + "4/rec/item/buyGun4/buyLabel").text);
		// Equipping weapon 2 puts it in the first slot. The EQUIPPED label moves from card 1 to
		// card 4, so one weapon is equipped at a time.
		Do("tap buyGun4");
		Assert.Equal(2, UserPrefs.selectedWeapons[0]);
		Assert.Equal("EQUIPPED", Get<UILabel>(Card + "4/rec/item/buyGun4/buyLabel").text);
		Assert.Equal("EQUIP", Get<UILabel>(Card + "1/rec/item/buyGun1/buyLabel").text);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Settings_TogglesSaved_AimSensitivity_Close()
	{
		Do("tap settingsBtn");
		// Opening settings records the Sound design event.
		Assert.Contains("Settings:Sound", GameAnalytics.DesignEvents);
		// The toggles are tapped by path because each has on and off children that swap
		// visibility: tapping "on" turns the option off and shows "off", while tapping
		// FireToggle's "off" turns auto fire on.
		Do("tap SettingsScreen(Clone)/SoundsToggle/on");
		Assert.False(UserPrefs.isSoundEnabled);
		Assert.True(Active("SettingsScreen(Clone)/SoundsToggle/off"));
		Assert.False(Active("SettingsScreen(Clone)/SoundsToggle/on"));
		Do("tap SettingsScreen(Clone)/MusicToggle/on", "tap SettingsScreen(Clone)/FireToggle/off");
		Assert.False(UserPrefs.isMusicEnabled);
		Assert.True(UserPrefs.isAutoFire);
		// Add sets sensitivity 8, and the slider shows it divided by 10 as 0.8. Each subtract
		// takes 2, so two taps bring 8 down to 4.
		Do("tap AddSprite");
		Assert.Equal(8, UserPrefs.aimSensitivity);
		Assert.Equal(0.8f, Get<UISlider>("slider").sliderValue, 3);
		Do("tap SubtractSprite", "tap SubtractSprite");
		Assert.Equal(4, UserPrefs.aimSensitivity);

		Do("tap settingsOkBtn");
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(0, Shown("settings"));
		Assert.Equal(1, Shown("MainMenu"));

		// All three toggles are read back from the save folder after the restart, and the settings
		// screen shows them as saved.
		Restart();
		Assert.False(UserPrefs.isSoundEnabled);
		Assert.False(UserPrefs.isMusicEnabled);
		Assert.True(UserPrefs.isAutoFire);
		Do("tap settingsBtn");
		Assert.True(Active("SettingsScreen(Clone)/SoundsToggle/off"));
		Assert.True(Active("SettingsScreen(Clone)/FireToggle/on"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void MenuTutorialFunnel_EveryStepEndsTheFunnel()
	{
		Do("tap MissionsBtn");
		Assert.Contains("Tutorial:Mission1:Play", GameAnalytics.DesignEvents);
		// Opening the environments advances the tutorial funnel to its store step and records the
		// mission 1 play event.
		Assert.Equal((int)TutorialFlowController.FLOW_STATE.MISSION_3_STORE, UserPrefs.TutorialFlowState);

		// A highlighted step of the funnel comes on: it closes the funnel and hides.
		GameObject step = new GameObject("storeStep");
		step.SetActive(false);
		step.AddComponent<TutorialFlowController>().state = TutorialFlowController.FLOW_STATE.MISSION_3_STORE;
		step.SetActive(true);
		Assert.False(step.activeSelf);
		Assert.True(UserPrefs.isFirstTutorialCompleted);
		Assert.Equal((int)TutorialFlowController.FLOW_STATE.NONE, UserPrefs.TutorialFlowState);
	}

	[Fact]
	public void FreeCashVideo_PaysRewardAndShowsIt()
	{
		// The rewarded video pays 100 at once, so 500 becomes 600. The prompt shows the reward,
		// the main menu's cash label updates, and the ad time is stored.
		Do("tap freeCashBtn");
		Assert.Equal(600, UserPrefs.totalCash);
		Assert.Equal(1, Shown("RewardedVideo"));
		Assert.Equal("100", Label("rewardedCashLabel"));
		Assert.Equal("600", Get<UILabel>(Main + "/addCashBtn/cashLabel").text);
		Assert.NotEmpty(UserPrefs.adLastTime);
		Assert.Contains("RewardedVideos:MissionScreens:FreeCash", GameAnalytics.DesignEvents);

		Do("tap rewardCancelBtn");
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(0, Shown("RewardedVideo"));
		Assert.Equal(1, Shown("MainMenu"));
		Restart();
		Assert.Equal(600, UserPrefs.totalCash);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Social_PagesOpenedWithAchievementFlags_SignInServiceUnavailable()
	{
		// Each social button stores its achievement flag and records an opened page in the log;
		// the achievement name is reported too.
		Do("tap facebookBtn");
		Assert.True(UserPrefs.isFbFan);
		Assert.Contains("OpenURL: http://www.facebook.com/examplestudio", Log);
		Assert.Contains(Log, l => l.Contains("achievement_facebook_fan"));
		Do("tap twitterBtn");
		Assert.True(UserPrefs.isTwitterAnnouncer);
		Assert.Contains(Log, l => l.StartsWith("OpenURL: http://www.twitter.com/"));
		Do("tap moreGamesBtn");
		Assert.Contains(Log, l => l.StartsWith("OpenURL: market://search?q="));
		// No social sign-in is available, so the achievement and leaderboard screens are only
		// logged as not signed in, and the menu stays as it was.
		Do("tap AchievementBtn");
		Assert.Contains("Social: sign-in is not available", Log);
		Assert.Contains("Social: achievements UI (not signed in)", Log);
		Do("tap LeaderboardBtn");
		Assert.Contains("Social: leaderboard UI (not signed in)", Log);
		Assert.Equal(State.MAINMENU, State);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void RateUs_YesThenRateNow_OpensStorePage_BackToMenus()
	{
		// No menu tap in these tests opens the rate screen, so the state is changed directly and
		// the run is given time to spawn it.
		GameManager.Instance.ChangeState(State.RATEUS);
		Host.Run(0.2f);
		Assert.Equal(1, Shown("RateUs"));
		Do("tap rateYesBtn");
		Assert.True(Active("RateUsScreen(Clone)/step2"));
		Assert.Contains("RateUs:Yes", GameAnalytics.DesignEvents);
		// Rate now opens the store page, sets the rated flag and, after the wait, closes the
		// screen back to the main menu.
		Do("tap rateNowBtn", "wait 0.5");
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.brilaro.jungle.dino.hunting3d", Log);
		Assert.True(UserPrefs.isRatesUS);
		Assert.Contains("RateUs:RateNow", GameAnalytics.DesignEvents);
		Assert.Equal(0, Shown("RateUs"));
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(1, Shown("MainMenu"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Analytics_DesignEventsOfAMenuRunReachTheService()
	{
		// The list is compared in full and in order, so any tap in this run that records no event
		// must stay without one. Dismissing the video, going home, opening a level and opening the
		// gun shop add nothing.
		Do("tap MissionsBtn", "tap Env1", "tap missionsStoreBtn", "tap storeFreeCashBtn", "tap rewardCancelBtn",
			"tap storeHomeBtn", "tap 1", "tap buyGunBtn", "tap GunShopScreen(Clone)/Panel/Grid/1/Use");
		Assert.Equal(new[] { "MainMenu:Play", "Tutorial:Mission1:Play", "EnvironmentMenu:Enviornment01_Dust Day",
			"RewardedVideos:StoreScreen:FreeCash", "WeaponScreen:Equip:Pistol" }, GameAnalytics.DesignEvents);
	}

	[Fact]
	public void BackAndHome_ReturnToTheOpeningScreen_EachScreenShownOnce()
	{
		// Every back and home button returns to the screen that opened it, and no step leaves a
		// duplicate screen or a stale one behind.
		OnlyShown("MainMenu");
		Do("tap MissionsBtn", "tap Env1", "tap missionsStoreBtn");
		OnlyShown("Store");
		Do("tap storeBackBtn");
		Assert.Equal(State.MISSIONSSCREEN, State);
		OnlyShown("MissionsScreen");
		Do("tap missionsCashBtn", "tap bankBackBtn");
		Assert.Equal(State.MISSIONSSCREEN, State);
		Do("tap levelsBackBtn");
		Assert.Equal(State.ENVIRONEMNTS, State);
		OnlyShown("Environments");
		Do("tap envStoreBtn", "tap storeBankBtn");
		OnlyShown("StoreMenu");
		Do("tap bankBackBtn");
		Assert.Equal(State.STORE, State);
		// In the store, equip3 opens the buy dialog for a weapon that is not owned; cancelling it
		// leaves only the store on display.
		Do("tap equip3", "tap buyWeaponCancelBtn");
		OnlyShown("Store");
		Do("tap storeBackBtn");
		Assert.Equal(State.ENVIRONEMNTS, State);
		OnlyShown("Environments");
		Do("tap Env3", "tap unlockAllCancelBtn", "tap envHomeBtn");
		Assert.Equal(State.MAINMENU, State);
		OnlyShown("MainMenu");
		// Settings, and unlocking level 2 with the 500 cash, both finish on a single main menu.
		Do("tap settingsBtn", "tap settingsOkBtn", "tap 2", "tap unlockOkBtn");
		OnlyShown("MainMenu");
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void EnvironmentLocks_FollowLevelsPlayed_AnnouncedOnce()
	{
		// Nine played levels leave environment 2 one level short (10 - 9 = 1) and environment 3
		// sixteen short (25 - 9 = 16). No announcement appears, and environment 2 still offers
		// unlock-all.
		UserPrefs.totalLevelsPlayed = 9;
		UserPrefs.Save();
		Restart();
		Do("tap MissionsBtn", "wait 0.5");
		Assert.Equal(State.ENVIRONEMNTS, State);
		Assert.Equal("1", Get<UILabel>(Envs + "/Env2/levelsCount").text);
		Assert.Equal("16", Get<UILabel>(Envs + "/Env3/levelsCount").text);
		Do("tap Env2");
		Assert.Equal(State.UNLOCK_ALL_EPISODES, State);
		Assert.Equal(0, UserPrefs.currentEnvironmentNo);

		// At 25 played, environments 2 and 3 open in one announcement. Environment 2's counter
		// label goes away, and environment 4 still needs 20 (45 - 25).
		UserPrefs.totalLevelsPlayed = 25;
		UserPrefs.Save();
		Restart();
		Do("tap MissionsBtn", "wait 0.5", "tap episodeOkBtn");
		Assert.False(Active(Envs + "/Env2/levelsCount"));
		Assert.Equal("20", Get<UILabel>(Envs + "/Env4/levelsCount").text);
		// Opening the environments again in the same run, and again after a restart, shows no
		// second announcement, so the announcement is stored as seen.
		Do("wait 5", "tap envHomeBtn", "tap MissionsBtn", "wait 0.5");
		Assert.Equal(State.ENVIRONEMNTS, State);
		Restart();
		Do("tap MissionsBtn", "wait 0.5");
		Assert.Equal(State.ENVIRONEMNTS, State);
		Assert.False(Active(Envs + "/Env3/lock"));
		Assert.True(Active(Envs + "/Env4/lock"));
		Do("tap Env3");
		Assert.Equal(State.MISSIONSSCREEN, State);
		Assert.Equal(2, UserPrefs.currentEnvironmentNo);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Progress_UnlockedMissionCashAndEnvironment_SurviveRestart()
	{
		// This run unlocks level 2 with cash and then picks mission 2 from the mission list. After
		// the restart, the main menu shows both the unlock and the selection of level 2.
		Do("tap 2", "tap unlockOkBtn", "tap MissionsBtn", "tap Env1", "tap " + Missions + "/LevelsGrid/2");
		Restart();
		Assert.Equal(100, UserPrefs.totalCash);
		Assert.Equal("100", Label("cashLabel"));
		Assert.False(Get<UISprite>(Main + "/levelPanel/2/lock").enabled);
		Assert.True(Get<UISprite>(Main + "/levelPanel/2/select").enabled);
		Do("tap MissionsBtn", "tap Env1");
		Assert.False(Get<UISprite>("lock2").enabled);
		Assert.True(Get<UISprite>("lock3").enabled);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void SoundAndMusicOff_NoEffectsPlayed_MusicMuted_AlsoAfterRestart()
	{
		// The first audio source plays the effects and records each clip it plays; the second
		// plays the music.
		AudioSource[] sources = GameManager.Instance.GetComponents<AudioSource>();
		Assert.True(sources[1].isPlaying);
		Assert.False(sources[1].mute);
		Do("tap StoreBtn", "tap storeHomeBtn");
		Assert.Contains(sources[0].played, c => c.name == "BUTTONCLICKSOUND");

		Do("tap settingsBtn", "tap SettingsScreen(Clone)/SoundsToggle/on", "tap SettingsScreen(Clone)/MusicToggle/on");
		Assert.True(sources[1].mute);
		// Once sound is off, further button taps add nothing to the played list, so the count
		// taken here must stay the same.
		int played = sources[0].played.Count;
		Do("tap settingsOkBtn", "tap StoreBtn", "tap storeHomeBtn");
		Assert.Equal(played, sources[0].played.Count);

		// After a restart the menu builds new sources, so they are fetched again. The saved
		// settings keep the music muted and the click sound silent.
		Restart();
		sources = GameManager.Instance.GetComponents<AudioSource>();
		Assert.True(sources[1].mute);
		Do("tap StoreBtn", "tap storeHomeBtn");
		Assert.DoesNotContain(sources[0].played, c => c.name == "BUTTONCLICKSOUND");
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void AchievementFlags_FacebookTwitterRateUs_SurviveRestart()
	{
		// The rate screen is opened directly, as in the rate test, so that all three achievement
		// flags are set in one run and then read back from the save folder.
		Do("tap facebookBtn", "tap twitterBtn");
		GameManager.Instance.ChangeState(State.RATEUS);
		Do("wait 0.1", "tap rateYesBtn", "tap rateNowBtn", "wait 0.3");
		Restart();
		Assert.True(UserPrefs.isFbFan);
		Assert.True(UserPrefs.isTwitterAnnouncer);
		Assert.True(UserPrefs.isRatesUS);
	}
}
