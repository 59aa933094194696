/*
 * Drives the store, gun shop, bank, purchase dialogs and offers from the main menu. It checks
 * prices and labels, what cash or a paid purchase buys, and which screen each button leads back
 * to. Tests set cash, skulls and unlocks in UserPrefs or WeaponController before tapping, then
 * assert balances and ownership, often again after Restart. Where a test calls
 * InAppBilling.SucceedNextPurchase before a paid tap, the purchase goes through; the unpaid taps
 * tested change nothing. Several asserts rest on a start of 500 cash, 20 skulls and two health
 * kits.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

/// Store, gun shop, bank and purchase dialogs.
public class StoreTests : MenuTest
{
	/// <summary>
	/// Shop ends in a slash so a row number can follow it.
	/// </summary>
	const string Store = "StoreMenu(Clone)";
	const string Shop = "GunShopScreen(Clone)/Panel/Grid/";

	[Fact]
	public void Store_EquipOwned_LockedOpensBuy_KitAndShieldDialogs_Navigation()
	{
		// Weapon 2 is unlocked first, so it reads EQUIP between the equipped weapon 1 and the
		// locked weapon 3, which shows its price.
		WeaponController.UnlockWeapon(2);
		Do("tap StoreBtn");
		Assert.Equal(State.STORE, State);
		Assert.Equal("EQUIPPED", Get<UILabel>(Store + "/weapons/equip1/label").text);
		Assert.Equal("EQUIP", Get<UILabel>(Store + "/weapons/equip2/label").text);
		Assert.Equal("2500", Get<UILabel>(Store + "/weapons/equip3/label").text);

		// Equipping writes selectedWeapons[0] and moves the EQUIPPED label from weapon 1 to weapon
		// 2.
		Do("tap equip2");
		Assert.Equal(2, UserPrefs.selectedWeapons[0]);
		Assert.Equal("EQUIPPED", Get<UILabel>(Store + "/weapons/equip2/label").text);
		Assert.Equal("EQUIP", Get<UILabel>(Store + "/weapons/equip1/label").text);

		// A locked weapon opens the buy dialog instead of equipping it. Kits and shields open the
		// equipment dialog.
		Do("tap equip3");
		Assert.Equal(State.BUYWEAPON, State);
		Assert.Equal("MP5", Label("weaponName"));
		Do("tap buyWeaponCancelBtn", "tap kit1");
		Assert.Equal(State.BUYEQUIPMENT, State);
		Assert.Equal("Med-Kit", Label("itemName"));
		Assert.Equal("150", Label("itemPrice"));
		Do("tap buyItemCancelBtn", "tap buyShield1");
		Assert.Equal("Light Armour", Label("itemName"));
		Assert.Equal("500", Label("itemPrice"));
		Do("tap buyItemCancelBtn");
		Assert.Equal(State.STORE, State);
		Assert.Equal(0, Shown("BuyEquipment") + Shown("BuyWeapon"));
		// Cancelling every dialog spends nothing, so cash stays at the starting 500.
		Assert.Equal(500, UserPrefs.totalCash);

		Do("tap storeBankBtn");
		Assert.Equal(State.BANKSCREEN, State);
		Do("tap bankBackBtn", "tap storeMissionsBtn");
		Assert.Equal(State.MISSIONSSCREEN, State);
		// BACK returns to the screen the player came from, after a loop too.
		Do("tap missionsStoreBtn", "tap storeBackBtn");
		Assert.Equal(State.MISSIONSSCREEN, State);
		OnlyShown("MissionsScreen");
		// Restart shows that the weapon choice was saved.
		Do("tap missionsStoreBtn", "tap storeHomeBtn");
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal(0, Shown("Store"));
		Restart();
		Assert.Equal(2, UserPrefs.selectedWeapons[0]);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void BuyWeapon_PaysCashUnlocksAndEquips_ThankYou_ShortOpensOutOfCash()
	{
		// Worked: 2000 cash less the 1500 price leaves 500, and the weapon is unlocked and
		// equipped at once.
		UserPrefs.totalCash = 2000;
		Do("tap StoreBtn", "tap equip2");
		Assert.Equal("1500", Label("weaponPrice"));
		Do("tap buyWeaponOkBtn");
		Assert.Equal(500, UserPrefs.totalCash);
		Assert.True(WeaponController.IsWeaponUnlocked(2));
		Assert.Equal(2, UserPrefs.selectedWeapons[0]);
		Assert.Equal(State.THANKYOU, State);
		Assert.Equal(0, Shown("BuyWeapon"));
		Assert.Equal("EQUIPPED", Get<UILabel>(Store + "/weapons/equip2/label").text);
		Do("tap thanksOkBtn");
		Assert.Equal(State.STORE, State);
		Assert.Equal(0, Shown("ThankyouScreen"));
		Assert.Equal(1, Shown("Store"));

		// 500 cash cannot pay weapon 3's 2500. The out-of-cash dialog opens with nothing deducted,
		// and its OK leads to the bank.
		Do("tap equip3", "tap buyWeaponOkBtn");
		Assert.Equal(State.OUTOFCASH, State);
		Assert.Equal(500, UserPrefs.totalCash);
		Assert.False(WeaponController.IsWeaponUnlocked(3));
		Do("tap outOfCashOkBtn");
		Assert.Equal(State.BANKSCREEN, State);
		Assert.Equal(0, Shown("OutOfCash") + Shown("Store"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void BuyEquipment_KitsAndShieldForCash()
	{
		UserPrefs.totalCash = 1500;
		// Worked: kit2 takes 400 of 1500, leaving 1100, and brings the health kits to 5.
		Do("tap StoreBtn", "tap kit2", "tap buyItemOkBtn");
		Assert.Equal(1100, UserPrefs.totalCash);
		Assert.Equal(5, UserPrefs.totalHealthKits);
		Do("tap thanksOkBtn");
		Assert.Equal("5", Get<UILabel>(Store + "/healthKitLabel").text);

		// The second shield takes 900 more, leaving 200, and sets shield type 2 with factor 10.
		Do("tap buyShield2", "tap buyItemOkBtn");
		Assert.Equal(200, UserPrefs.totalCash);
		Assert.Equal(2, UserPrefs.currentShieldType);
		Assert.Equal(10, UserPrefs.shieldFactor);
		Do("tap thanksOkBtn");
		Assert.Equal(State.STORE, State);
		Assert.Equal("EQUIPPED", Get<UILabel>(Store + "/shields/shield2/buyShield2/label").text);
		Restart();
		Assert.Equal(5, UserPrefs.totalHealthKits);
		Assert.Equal(2, UserPrefs.currentShieldType);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void GunShopBundle_UnpaidNothing_PaidUnlocksAllWeapons()
	{
		// Mission 1 and PLAY open the gun shop, whose bundle costs $2.99 while only weapon 1 is
		// owned.
		Do("tap 1", "tap playBtn");
		Assert.Equal("$2.99", Label("GunShopScreen(Clone)/inappBtn/cashLabel"));
		Do("tap inappBtn");
		Assert.Equal(1, UserPrefs.unlockedWeaponsCount);
		Assert.Equal(State.WEAPONSCREEN, State);

		// The paid bundle unlocks all 6 weapons. After the thank-you screen every row reads Use
		// and the bundle button is hidden.
		InAppBilling.SucceedNextPurchase();
		Do("tap inappBtn");
		Assert.Equal(6, UserPrefs.unlockedWeaponsCount);
		Assert.True(WeaponController.IsWeaponUnlocked(6));
		Assert.Equal(State.THANKYOU, State);
		Do("tap thanksOkBtn");
		Assert.Equal(State.WEAPONSCREEN, State);
		OnlyShown("WeaponScreen");
		Assert.Equal("Use", Get<UILabel>(Shop + "6/Use/use").text);
		Assert.False(Active("GunShopScreen(Clone)/inappBtn"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Bank_CashPacksAndDeals_UnpaidNothing_PaidAddsCash()
	{
		Do("tap addCashBtn", "tap cashPack1");
		Assert.Equal(500, UserPrefs.totalCash);
		Assert.Equal(State.BANKSCREEN, State);

		InAppBilling.SucceedNextPurchase();
		// Worked: the paid cashPack2 adds 3000, taking 500 to 3500.
		Do("tap cashPack2");
		Assert.Equal(3500, UserPrefs.totalCash);
		Assert.Equal(State.THANKYOU, State);
		Do("tap thanksOkBtn");
		Assert.Equal(State.BANKSCREEN, State);
		Assert.Equal("3500", Label("BankScreen(Clone)/bankCash/cashLabel"));

		InAppBilling.SucceedNextPurchase();
		// deal2 adds 5000, taking 3500 to 8500, and brings the kits to 7 and the skulls to 40.
		Do("tap deal2", "tap thanksOkBtn");
		Assert.Equal(8500, UserPrefs.totalCash);
		Assert.Equal(7, UserPrefs.totalHealthKits);
		Assert.Equal(40, UserPrefs.totalSkulls);
		Do("tap bankBackBtn");
		Assert.Equal(State.MAINMENU, State);
		Assert.Equal("8500", Label("cashLabel"));
		Assert.Equal(0, Shown("StoreMenu"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void PackageOfferAfterFailedMission_WithCashPack()
	{
		Do("tap MissionsBtn", "tap Env1", "tap missionPlayBtn");
		// levelEnd fails the mission as soon as it starts. The 0.2 s run lets the failed screen
		// come up.
		MenuManager.Instance.levelEnd();
		Host.Run(0.2f);
		Assert.Equal(State.LEVELFAIL, State);
		Do("tap packageBtn");
		Assert.Equal(State.BUYPACKAGE, State);
		Assert.Equal(1, Shown("BuyPackage"));
		// The price and gun sprite come from the package GameManager chose. The discount text is
		// fixed at 20% OFF.
		Package package = GameManager.Instance.currentPackage;
		Assert.Equal(package.price.ToString(), Label("BuyPackageScreen(Clone)/price"));
		Assert.Equal("20% OFF", Label("BuyPackageScreen(Clone)/percentOff"));
		Assert.Equal(package.gun.SpriteName, Get<UISprite>("BuyPackageScreen(Clone)/gun").spriteName);
		AssertCashPackCovers(package.price);

		// With cash exactly the price, buying leaves 0, closes the offer and returns to the failed
		// screen.
		UserPrefs.totalCash = package.price;
		Do("tap buyPackageBtn");
		Assert.Equal(0, UserPrefs.totalCash);
		Assert.True(WeaponController.IsWeaponUnlocked(3));
		Assert.Equal(0, Shown("BuyPackage"));
		Assert.Equal(State.LEVELFAIL, State);
	}

	[Fact]
	public void RestoreWithNothingOwned_QueryInventoryDialog_OkReturnsToPreviousScreen()
	{
		Do("tap MissionsBtn", "tap restoreBtn");
		Assert.Equal(State.QUERY_INVENTRY, State);
		Assert.Equal("No purchases to restore.", Label("inventoryLabel"));
		Do("tap inventoryOkBtn");
		Assert.Equal(State.ENVIRONEMNTS, State);
		OnlyShown("Environments");
		Assert.Empty(Exceptions);
	}

	/// One cash pack is offered with the package: the smallest that pays for it.
	static void AssertCashPackCovers(int price)
	{
		// Exactly one pack may be active. It must cover the price, and no other pack may cover it
		// for less Cash.
		PriceController[] packs = Get<CashBoxController>("BuyPackageScreen(Clone)").CashPanels.Select(p => p.GetComponent<PriceController>()).ToArray();
		PriceController shown = Assert.Single(packs, p => p.gameObject.activeInHierarchy);
		Assert.True(shown.Cash >= price, shown.Cash + " cash offered for a package of " + price);
		Assert.DoesNotContain(packs, p => p.Cash >= price && p.Cash < shown.Cash);
	}

	[Fact]
	public void PackageOffer_AfterMission10_KeepsAnOffer()
	{
		// Missions 20 and 12 are written into the first environment's unlock list with a count of
		// 3, so both can be selected without playing.
		UserPrefs.unlockedLevels[0, 1] = 20;
		UserPrefs.unlockedLevels[0, 2] = 12;
		UserPrefs.unlockedLevelsCount[0] = 3;
		// 10 cash cannot buy a package, so the buy tap changes nothing and the dialogs are closed
		// in turn back to the menu.
		UserPrefs.totalCash = 10;
		foreach (int mission in new[] { 12, 20 })
		{
			// lastMissionSelected decides which mission the missions screen's PLAY starts.
			UserPrefs.lastMissionSelected[0] = mission;
			Do("tap MissionsBtn", "tap Env1", "tap missionPlayBtn");
			MenuManager.Instance.levelEnd();
			Do("tap packageBtn");
			Package package = GameManager.Instance.currentPackage;
			Assert.NotNull(package);
			Assert.Equal(package.price.ToString(), Label("BuyPackageScreen(Clone)/price"));
			AssertCashPackCovers(package.price);
			Do("tap buyPackageBtn", "tap packageCancelBtn", "tap failOkBtn", "wait 0.2");
			Assert.Equal(10, UserPrefs.totalCash);
			Assert.Equal(State.MAINMENU, State);
		}
		// Only exceptions from the two offer classes fail this test.
		Assert.DoesNotContain(Exceptions, e => e.Contains("PackageController") || e.Contains("CashBoxController"));
	}

	const string Card = "MissionsScreen(Clone)/Missions/MissionsPanel/MissionsGrid/Mission";

	[Fact]
	public void SpendingWhenShort_ReturnsFalse_DeductsNothing_ShowsTheDialog()
	{
		GameManager game = GameManager.Instance;
		// Each spend returns false and takes nothing when the balance is one short: 501 from 500
		// cash, and 21 from 20 skulls.
		Assert.False(game.SubtractCash(501));
		Assert.False(game.SubtarctSkulls(21));
		Assert.Equal(500, UserPrefs.totalCash);
		Assert.Equal(20, UserPrefs.totalSkulls);

		UserPrefs.totalSkulls = 5;
		UserPrefs.userEnergy = 3;
		// With 5 skulls and 3 energy, PLAY shows a dialog, and its OK returns to the missions
		// screen with nothing taken.
		Do("tap MissionsBtn", "tap Env1", "tap missionPlayBtn", "tap okBtn");
		Assert.Equal(5, UserPrefs.totalSkulls);
		Assert.Equal(3, UserPrefs.userEnergy);
		Assert.Equal(State.MISSIONSSCREEN, State);
		OnlyShown("MissionsScreen");

		UserPrefs.totalCash = 100;
		// 100 cash cannot unlock mission 2 or buy the 150 kit. Cancelling out of cash returns to
		// the store.
		Do("tap homeBtn", "tap 2", "tap unlockOkBtn");
		Assert.Equal(100, UserPrefs.totalCash);
		Assert.False(MissionScreenStatus.LevelIsUnlocked(2, 0));

		Do("tap StoreBtn", "tap kit1", "tap buyItemOkBtn");
		Assert.Equal(State.OUTOFCASH, State);
		Assert.Equal(2, UserPrefs.totalHealthKits);
		Assert.Equal(100, UserPrefs.totalCash);
		Do("tap outOfCashCancelBtn");
		Assert.Equal(State.STORE, State);
		OnlyShown("Store");
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void OutOfCash_ToBank_BackReturnsToTheShopItCameFrom()
	{
		// A bank reached from out of cash leads BACK to the store, and the store's BACK then leads
		// to the main menu.
		Do("tap StoreBtn", "tap equip3", "tap buyWeaponOkBtn", "tap outOfCashOkBtn");
		Assert.Equal(State.BANKSCREEN, State);
		Do("tap bankBackBtn");
		Assert.Equal(State.STORE, State);
		OnlyShown("Store");
		Do("tap storeBackBtn");
		Assert.Equal(State.MAINMENU, State);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void GunShopBundle_PriceTierFollowsLockedWeapons_PaidBuysThatTier()
	{
		// With weapons 6 and 5 owned the bundle drops to $1.99, and with 4 as well to $0.99.
		// Paying that price still brings the count to 6.
		WeaponController.UnlockWeapon(6);
		WeaponController.UnlockWeapon(5);
		Do("tap 1", "tap playBtn");
		Assert.Equal("$1.99", Label("GunShopScreen(Clone)/inappBtn/cashLabel"));
		Do("tap gunShopBackBtn");
		WeaponController.UnlockWeapon(4);
		Do("tap 1", "tap playBtn");
		Assert.Equal("$0.99", Label("GunShopScreen(Clone)/inappBtn/cashLabel"));
		InAppBilling.SucceedNextPurchase();
		Do("tap inappBtn");
		Assert.Contains("InAppBilling purchase com.brilaro.jungle.dino.hunting3d.package3: bought", Log);
		Assert.Equal(6, UserPrefs.unlockedWeaponsCount);
		Do("tap thanksOkBtn", "tap gunShopBackBtn", "tap 1", "tap playBtn");
		Assert.False(Active("GunShopScreen(Clone)/inappBtn"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void BuyWeapon_RefreshesGunShopRowsAndMissionCard()
	{
		UserPrefs.totalCash = 5000;
		// Row 2's Use on a locked weapon opens the buy dialog. Worked: 5000 less 1500 leaves 3500.
		Do("tap 1", "tap playBtn", "tap " + Shop + "2/Use");
		Assert.Equal(State.BUYWEAPON, State);
		Do("tap buyWeaponOkBtn");
		Assert.Equal("Use", Get<UILabel>(Shop + "2/Use/use").text);
		Assert.Equal(3500, UserPrefs.totalCash);
		Do("tap thanksOkBtn");
		Assert.Equal(State.WEAPONSCREEN, State);
		OnlyShown("WeaponScreen");

		// Seven next taps move the missions screen from mission 1 to mission 8.
		Do("tap gunShopBackBtn", "tap MissionsBtn", "tap Env1", "tap nextMissionBtn", "tap nextMissionBtn", "tap nextMissionBtn",
			"tap nextMissionBtn", "tap nextMissionBtn", "tap nextMissionBtn", "tap nextMissionBtn");
		Assert.Equal("BUY", Get<UILabel>(Card + "8/rec/item/buyGun8/buyLabel").text);
		// Worked: the 2500 gun takes 3500 down to 1000 and becomes weapon 3. Card 8 then reads
		// EQUIPPED and card 4 reads EQUIP.
		Do("tap buyGun8", "tap buyWeaponOkBtn");
		Assert.Equal(1000, UserPrefs.totalCash);
		Assert.Equal(3, UserPrefs.selectedWeapons[0]);
		Assert.Equal("EQUIPPED", Get<UILabel>(Card + "8/rec/item/buyGun8/buyLabel").text);
		Assert.Equal("EQUIP", Get<UILabel>(Card + "4/rec/item/buyGun4/buyLabel").text);
		Do("tap thanksOkBtn");
		Assert.Equal(State.MISSIONSSCREEN, State);
		OnlyShown("MissionsScreen");
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void RecommendedKitAndShieldCards_BuyTheRightItem()
	{
		// isUnlockAll opens environments 3 and 4, whose first cards sell a kit and a shield.
		UserPrefs.isUnlockAll = true;
		UserPrefs.totalCash = 2000;
		Do("tap MissionsBtn", "tap Env3", "tap buyGun1");
		Assert.Equal(State.BUYEQUIPMENT, State);
		Assert.Equal("Med-Kit Pack", Label("itemName"));
		// Worked: the Med-Kit Pack takes 400 of 2000, leaving 1600, and the Combat Armour then
		// takes 900 more, leaving 700.
		Do("tap buyItemOkBtn", "tap thanksOkBtn");
		Assert.Equal(5, UserPrefs.totalHealthKits);
		Assert.Equal(1600, UserPrefs.totalCash);

		Do("tap homeBtn", "tap MissionsBtn", "tap Env4", "tap buyGun1");
		Assert.Equal("Combat Armour", Label("itemName"));
		Do("tap buyItemOkBtn");
		Assert.Equal(700, UserPrefs.totalCash);
		Assert.Equal(2, UserPrefs.currentShieldType);
		Assert.Equal(10, UserPrefs.shieldFactor);
		Do("tap thanksOkBtn");
		Assert.Equal(State.MISSIONSSCREEN, State);
		Assert.Equal("EQUIPPED", Get<UILabel>(Card + "1/rec/item/buyGun1/buyLabel").text);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void UnlockAllFromOffer_PaidRefreshesEnvironments_SurvivesRestart()
	{
		Do("tap MissionsBtn", "tap Env3");
		// The paid unlock-all sets isUnlockAll and logs an analytics event.
		InAppBilling.SucceedNextPurchase();
		Do("tap buyAllBtn");
		Assert.True(UserPrefs.isUnlockAll);
		Assert.Contains("EnvironmentMenu:UnlockAll:Buy", GameAnalytics.DesignEvents);
		Do("tap thanksOkBtn");
		Assert.Equal(State.ENVIRONEMNTS, State);
		OnlyShown("Environments");
		// After the thank-you screen, the lock and the offer button are hidden. After Restart the
		// flag remains and Env4 opens straight to its missions.
		Assert.False(Active("EnvironmentsScreen(Clone)/Env3/lock"));
		Assert.False(Active("EnvironmentsScreen(Clone)/unlockAllBtn"));
		Restart();
		Assert.True(UserPrefs.isUnlockAll);
		Do("tap MissionsBtn", "tap Env4");
		Assert.Equal(State.MISSIONSSCREEN, State);
		Assert.Empty(Exceptions);
	}
}
