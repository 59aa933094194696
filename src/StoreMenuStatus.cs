using UnityEngine;

/// <summary>
/// Paints the store's weapon and shield buttons (EQUIPPED, EQUIP, price or BUY) and the kit count;
/// the static checks tell whether an item id is owned or equipped.
/// </summary>
public class StoreMenuStatus : MonoBehaviour
{
	public GameObject[] weaponButtons;
	public GameObject[] shieldButtons;
	public UILabel healthKitLabel;

	void Start()
	{
		SetStatusOfWeapons();
	}

	public static bool IsWeaponUnlocked(int weaponId)
	{
		return WeaponController.IsWeaponUnlocked(weaponId);
	}

	public static bool IsWeaponSelected(int weaponId)
	{
		return UserPrefs.selectedWeapons.Length > 0 && UserPrefs.selectedWeapons[0] == weaponId;
	}

	public static bool IsShieldSelected(int shieldNo)
	{
		return shieldNo > 0 && UserPrefs.currentShieldType == shieldNo;
	}

	public void SetStatusOfWeapons()
	{
		for (int i = 0; weaponButtons != null && i < weaponButtons.Length; i++)
		{
			setLabel(weaponButtons[i], IsWeaponSelected(i + 1) ? "EQUIPPED" : IsWeaponUnlocked(i + 1) ? "EQUIP" : WeaponController.weaponsList[i].Price.ToString());
		}
		for (int i = 0; shieldButtons != null && i < shieldButtons.Length; i++)
		{
			setLabel(shieldButtons[i], IsShieldSelected(i + 1) ? "EQUIPPED" : "BUY");
		}
		if (healthKitLabel) healthKitLabel.text = UserPrefs.totalHealthKits.ToString();
	}

	static void setLabel(GameObject button, string text)
	{
		UILabel label = button ? button.GetComponentInChildren<UILabel>() : null;
		if (label) label.text = text;
	}

	/// <summary>
	/// A buy dialog opened from the store moves the store tutorial on from its buy-button step.
	/// </summary>
	public void switchOffTutorialState()
	{
		if (UserPrefs.TutorialFlowState == TutorialFlowController.FLOW_STATE.STORE_BUY_BUTTON.GetHashCode())
		{
			UserPrefs.TutorialFlowState = TutorialFlowController.FLOW_STATE.STORE_BUY_DIALOG.GetHashCode();
		}
	}
}
