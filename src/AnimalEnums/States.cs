namespace AnimalEnums
{
	// IDLE is first so that a freshly added Idle component (state left at the default) idles.
	public enum States
	{
		IDLE,
		WALK,
		RUN,
		ATTACK,
		BULLETHIT,
		DEAD,
		WANDER,
		ESCAPE
	}
}
