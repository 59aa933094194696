/*
 * Three stances an enemy can start in: idle, patrolling or alert.
 */
namespace MissionControler
{
	public enum EnemyStartingStance { IDLE, PATROL, ALERT }
}
