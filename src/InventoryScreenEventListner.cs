/// <summary>
/// Reward-ad state flag of the inventory screen, cleared when the main menu or the missions screen
/// starts.
/// </summary>
public class InventoryScreenEventListner
{
	public static bool isStateSet;
}
