/// <summary>
/// Fixed prices and rewards.
/// </summary>
public static class Constants
{
	public const int medicalKitSinglePrice = 150;
	public const int rewardedCashAmount = 100;
}
