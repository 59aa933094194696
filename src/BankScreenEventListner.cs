/// <summary>
/// Reward-ad state flag of the bank screen, cleared when the main menu or the missions screen starts.
/// </summary>
public class BankScreenEventListner
{
	public static bool isStateSet;
}
