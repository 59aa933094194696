/*
 * Difficulty grades; MissionManager gives one to each block of five missions.
 */
namespace MissionControler
{
	public enum MISSION_DIFFICULTY { EASY, MEDIUM, HARD, EXPERT }
}
