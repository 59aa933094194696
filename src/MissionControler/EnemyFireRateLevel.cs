/*
 * Enemy fire-rate tiers; MissionManager casts mission levels 0 to 2 into it.
 */
namespace MissionControler
{
	public enum EnemyFireRateLevel { LOW, MEDIUM, HIGH }
}
