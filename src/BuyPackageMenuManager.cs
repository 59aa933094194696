using UnityEngine;

/// <summary>
/// The package offer (gun, medical kits and shield at a discount, GameManager.currentPackage, shown
/// by PackageController) with the cash pack that covers it (CashBoxController). BUYPACKAGE pays the
/// price in cash; BUYCASH (button named ...1 to ...4) buys that cash pack through the store.
/// </summary>
public class BuyPackageMenuManager : IMenuManager
{
	void Start()
	{
		SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.BuyPackageMenuManager, gameObject);
	}

	public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
	{
		GameManager gameManager = SingeltonBase<GameManager>.Instance;
		Package package = gameManager.currentPackage;
		switch (btnName)
		{
			case ButtonNames.ButtonName.BUYPACKAGE:
				gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				if (package == null || !gameManager.SubtractCash(package.price))
				{
					Debug.Log("Not enough cash for the package; the cash pack shown covers it.");
					break;
				}
				WeaponController.UnlockWeapon(System.Array.IndexOf(WeaponController.weaponsList, package.gun) + 1);
				UserPrefs.totalHealthKits += package.medicalKit.HealthKitCount;
				UserPrefs.currentShieldType = System.Array.IndexOf(WeaponController.itemsList, package.shield) - WeaponController.weaponsCount - WeaponController.healthKitCount + 1;
				UserPrefs.shieldFactor = package.shield.Damage;
				UserPrefs.shield = 100f;
				UserPrefs.Save();
				SingeltonBase<GAManager>.Instance.LogDesignEvent("BuyPackage:" + package.name);
				close();
				break;

			case ButtonNames.ButtonName.BUYCASH:
				gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				gameManager.PurchasePackage(btn.name[btn.name.Length - 1] - '1');
				break;

			case ButtonNames.ButtonName.CANCEL:
				gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				close();
				break;
		}
	}
}
