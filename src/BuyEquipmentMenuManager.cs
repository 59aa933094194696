using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Buy dialog for a medical-kit pack or a shield. The screen that opened it hands over the item's
/// index, its button, its cost sprite and the quantity (kits) or the shield's strength; OK pays in
/// cash and adds the kits or equips the shield.
/// </summary>
public class BuyEquipmentMenuManager : IMenuManager
{
	public UILabel nameLabel;
	public UILabel priceLabel;
	public UISprite itemSprite;

	int itemIndex;
	int amount = 1;

	Item item
	{
		get { return WeaponController.itemsList[itemIndex]; }
	}

	int price
	{
		get { return item is Shield ? item.Price : item.Price * amount; }
	}

	void Start()
	{
		List<object> values = SingeltonBase<MenuManager>.Instance.getValues();
		itemIndex = values.Count > 0 ? Mathf.Clamp((int)values[0], WeaponController.weaponsCount, WeaponController.itemsList.Length - 1) : WeaponController.weaponsCount;
		if (values.Count > 3) amount = (int)values[3];
		if (nameLabel) nameLabel.text = item.Name;
		if (priceLabel) priceLabel.text = price.ToString();
		if (itemSprite) itemSprite.spriteName = item.SpriteName;
		SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.BuyEquipmentMenuManager, gameObject);
	}

	public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
	{
		GameManager gameManager = SingeltonBase<GameManager>.Instance;
		switch (btnName)
		{
			case ButtonNames.ButtonName.OK:
				if (!gameManager.SubtractCash(price))
				{
					close();
					gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.OUTOFCASH);
					break;
				}
				HealthKit kit = item as HealthKit;
				if (kit != null)
				{
					UserPrefs.totalHealthKits += kit.HealthKitCount * amount;
				}
				else
				{
					UserPrefs.currentShieldType = itemIndex - WeaponController.weaponsCount - WeaponController.healthKitCount + 1;
					UserPrefs.shieldFactor = amount;
					UserPrefs.shield = 100f;
				}
				UserPrefs.Save();
				SingeltonBase<GAManager>.Instance.LogDesignEvent("BuyEquipment:" + item.Name);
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
