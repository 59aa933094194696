/*
 * Drives the gun shop screen: on Start it registers itself with MenuManager, hides or prices the
 * in-app offer button, and restores the current mission from the environment's last selection.
 * Clicks arrive through onClickFunction, which changes game state for cash, back and equip or
 * starts a package purchase. For a locked weapon it stores the weapon number, clicked button and
 * offer button in ParameterValues before switching to the buy-weapon state, and getValues hands
 * them on. Weapon numbers come from the name of the button's parent, which GunShopStatus sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class GunShopMenuManager : IMenuManager {
	public GameObject inappBtn;
	/// <summary>
	/// Null until a locked weapon's button is clicked; then holds, in order, the 1-based weapon
	/// number, the clicked button and inappBtn.
	/// </summary>
	public List<object> ParameterValues;
	// Use this for initialization
	void Start () {
		sendReferenceToMenuManager();
		if(UserPrefs.isUnlockAll){
			inappBtn.SetActive(false);
		}
		setInAppValues();
		UserPrefs.currentMissionNo = UserPrefs.lastMissionSelected[UserPrefs.currentEnvironmentNo];
	}
	private void setInAppValues(){
		// Three price tiers on totalPriceOfAllWeapons: above 9000 shows $2.99, 5001 to 9000 shows
		// $1.99, and 5000 or less shows $0.99; INAPP uses the same bounds, so the label matches
		// the package bought.
		if(UserPrefs.totalPriceOfAllWeapons > 9000){
			inappBtn.transform.FindChild("cashLabel").GetComponent<UILabel>().text = "$2.99";
		}else if(UserPrefs.totalPriceOfAllWeapons <= 9000 && UserPrefs.totalPriceOfAllWeapons > 5000){
			inappBtn.transform.FindChild("cashLabel").GetComponent<UILabel>().text = "$1.99";
		}else if (UserPrefs.totalPriceOfAllWeapons <= 5000){
			inappBtn.transform.FindChild("cashLabel").GetComponent<UILabel>().text = "$0.99";
		}
		// The offer is also hidden once every weapon is unlocked.
		if(UserPrefs.unlockedWeaponsCount == WeaponController.weaponsCount){
			inappBtn.SetActive(false);
		}
	}
	private void sendReferenceToMenuManager ()
	{
		SingeltonBase<MenuManager>.Instance.register (MenuManagerEnums.MenuManager.GunShopMenuManager, gameObject);
	}

	public override void onClickFunction (ButtonNames.ButtonName btnName, GameObject btn)
	{
		switch (btnName) {
			case ButtonNames.ButtonName.ADDCASH:
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.BANKSCREEN);
				break;
			case ButtonNames.ButtonName.EQUIP:
				// The last character of the parent's name is the weapon number, so a parent named
				// "4" gives 4; subtracting '0' in the lines below yields the same digit as an int.
				int weaponIndex = int.Parse(btn.gameObject.transform.parent.transform.name[btn.gameObject.transform.parent.transform.gameObject.name.Length-1].ToString());
				if(WeaponController.IsWeaponUnlocked(btn.gameObject.transform.parent.transform.name[btn.gameObject.transform.parent.transform.gameObject.name.Length-1] - '0')){

					UserPrefs.selectedWeapons[0] = btn.gameObject.transform.parent.transform.name[btn.gameObject.transform.parent.transform.gameObject.name.Length-1] - '0';
					UserPrefs.Save();
					if(weaponIndex == 1){
						SingeltonBase<GAManager>.Instance.LogDesignEvent ("WeaponScreen:Equip:Pistol");
					}
					else if (weaponIndex == 2)
					{
						SingeltonBase<GAManager>.Instance.LogDesignEvent ("WeaponScreen:Equip:Defender");
					}
					else if (weaponIndex == 3)
					{
						SingeltonBase<GAManager>.Instance.LogDesignEvent ("WeaponScreen:Equip:MP5");
					}
					else if (weaponIndex == 4)
					{
						SingeltonBase<GAManager>.Instance.LogDesignEvent ("WeaponScreen:Equip:UMP");
					}
					else if (weaponIndex == 5)
					{
						SingeltonBase<GAManager>.Instance.LogDesignEvent ("WeaponScreen:Equip:Ak-74");
					}
					else if (weaponIndex == 6)
					{
						SingeltonBase<GAManager>.Instance.LogDesignEvent ("WeaponScreen:Equip:ACWR");
					}
					// Equipping reached from the buy-gun path returns to the main menu; otherwise
					// it goes straight to loading the mission.
					if(UserPrefs.transitionFromBuyGun){
						SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
					}else{
						SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LOADING);
					}
					UserPrefs.lastPlayedLevel = UserPrefs.currentMissionNo;


				}else if(!WeaponController.IsWeaponUnlocked(btn.gameObject.transform.parent.transform.name[btn.gameObject.transform.parent.transform.gameObject.name.Length-1] - '0')){
					ParameterValues = new List<object>();
					ParameterValues.Add(btn.gameObject.transform.parent.transform.name[btn.gameObject.transform.parent.transform.gameObject.name.Length-1] - '0');
					ParameterValues.Add(btn);
					ParameterValues.Add(inappBtn);
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.BUYWEAPON);
				}
				break;
			case ButtonNames.ButtonName.BACK:
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
				break;
			case ButtonNames.ButtonName.INAPP:
				if(UserPrefs.totalPriceOfAllWeapons >9000){
					SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.jungle.dino.hunting3d.package1");
				}else if(UserPrefs.totalPriceOfAllWeapons <= 9000 && UserPrefs.totalPriceOfAllWeapons >5000){
					SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.jungle.dino.hunting3d.package2");
				}else if(UserPrefs.totalPriceOfAllWeapons <=5000){
					SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.jungle.dino.hunting3d.package3");
				}
				break;
		}
	}
	public List<object> getValues(){
		return ParameterValues;
	}
}
