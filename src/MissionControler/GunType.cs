/*
 * Gun categories as named values, from pistol up to sniper rifle.
 */
namespace MissionControler
{
	public enum GunType { PISTOL, SHOTGUN, ASSAULT, SNIPER }
}
