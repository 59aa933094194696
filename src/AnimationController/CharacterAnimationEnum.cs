namespace AnimationController
{
	// A body shot: GunCS sends HIT to soldiers and the kidnapper, and KidnaperController takes its
	// damage on ENEMYHIT, so the two names are one value.
	public enum CharacterAnimationEnum
	{
		WALK,
		RUNANDATTACK,
		HIT,
		ENEMYHIT = HIT,
		HEADSHOT,
		STARTFIRE,
		PAUSEFIRE,
		DRAG
	}
}
