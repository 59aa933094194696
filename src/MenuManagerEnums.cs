/*
 * Declares the keys under which menu managers register with MenuManager, as MainMManager does with
 * MainMenuManager; Start and Update are empty.
 */
using UnityEngine;

public class MenuManagerEnums : MonoBehaviour {

	/// <summary>
	/// Appending a new value keeps the numbers of the existing ones unchanged.
	/// </summary>
	public enum MenuManager {HudMenuManager,MainMenuManager,StoreMenuManager,BankMenuManager,MissionsMenuManager,UnlockMissionMenuManager,BuyWeaponMenuManager,BuyEquipmentMenuManager,RateUsMenuManager,
		MissionFailMenuManager,MissionCompleteMenuManager,MissionStartMenuManager,OutOfCashMenuManager,SettingsMenuManager,ThankyouMenuManager,PauseMenuManager,
		BuyPackageMenuManager,BuyCashMenuManager,RewardedVideoManager,EnvironmentsMenuManager,ReviveMenuManager,QueryInventroyMenuManager,GameCompleteMenuManager, EpisodeUnlockMenuManager, UnlockAllEpisodesMenuManager, GunShopMenuManager}; // MenuManagers
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
