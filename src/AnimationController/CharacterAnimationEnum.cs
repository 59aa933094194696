namespace AnimationController
{
	public enum CharacterAnimationEnum
	{
		WALK,
		RUNANDATTACK,
		HIT,
		ENEMYHIT,
		HEADSHOT,
		STARTFIRE,
		PAUSEFIRE,
		DRAG
	}
}
