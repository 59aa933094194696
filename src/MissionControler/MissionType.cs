/*
 * Mission kinds; every mission in MissionManager's built table is a HUNT.
 */
namespace MissionControler
{
	public enum MissionType { HUNT, TIME_ATTACK, OBJECTIVE, RESCUE, BOMB_DEFUSAL }
}
