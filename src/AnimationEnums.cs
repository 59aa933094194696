/// <summary>
/// Enemy speed and health levels a mission asks for.
/// </summary>
public class AnimationEnums
{
	public enum EnemySpeed { SLOW, NORMAL, FAST }
	public enum EnemyHealth { LOW, NORMAL, HIGH }
}
