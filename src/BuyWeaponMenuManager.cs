using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Buy-weapon dialog. The screen that opened it hands over the weapon id (and, from the gun shop,
/// the row button and the bundle button); OK pays the price in cash, unlocks and equips the weapon
/// and thanks the player, or sends a player short of cash to the out-of-cash prompt.
/// </summary>
public class BuyWeaponMenuManager : IMenuManager
{
	public UILabel nameLabel;
	public UILabel priceLabel;
	public UISprite weaponSprite;

	int weaponId = 1;
	GameObject inappBtn;

	void Start()
	{
		List<object> values = SingeltonBase<MenuManager>.Instance.getValues();
		if (values.Count > 0) weaponId = Mathf.Clamp((int)values[0], 1, WeaponController.weaponsCount);
		if (values.Count > 2) inappBtn = values[2] as GameObject;
		Weapon weapon = WeaponController.weaponsList[weaponId - 1];
		if (nameLabel) nameLabel.text = weapon.WeaponDescription;
		if (priceLabel) priceLabel.text = weapon.Price.ToString();
		if (weaponSprite) weaponSprite.spriteName = weapon.SpriteName;
		SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.BuyWeaponMenuManager, gameObject);
	}

	public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
	{
		GameManager gameManager = SingeltonBase<GameManager>.Instance;
		switch (btnName)
		{
			case ButtonNames.ButtonName.OK:
				Weapon weapon = WeaponController.weaponsList[weaponId - 1];
				if (!WeaponController.IsWeaponUnlocked(weaponId) && !gameManager.SubtractCash(weapon.Price))
				{
					close();
					gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.OUTOFCASH);
					break;
				}
				WeaponController.UnlockWeapon(weaponId);
				UserPrefs.selectedWeapons[0] = weaponId;
				UserPrefs.Save();
				SingeltonBase<GAManager>.Instance.LogDesignEvent("BuyWeapon:" + weapon.Name);
				if (inappBtn && UserPrefs.unlockedWeaponsCount == WeaponController.weaponsCount) inappBtn.SetActive(false);
				close();
				gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.THANKYOU);
				SingeltonBase<MenuManager>.Instance.refreshScreens();
				break;

			case ButtonNames.ButtonName.CANCEL:
				gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				close();
				break;
		}
	}
}
