/*
 * Time of day for a mission; the built mission table uses DAY.
 */
namespace MissionControler
{
	public enum MissionTime { DAY, NIGHT }
}
