/*
 * Body poses a character can take, from standing to lying down.
 */
namespace MissionControler
{
	public enum ActionPose { STAND, CROUCH, SIT, LIE }
}
