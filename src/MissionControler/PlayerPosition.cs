/*
 * Where the player stands: on the ground, a roof or a tower.
 */
namespace MissionControler
{
	public enum PlayerPosition { GROUND, ROOF, TOWER }
}
