namespace AnimationController
{
	// HealthManager.subtractHealth maps these to 1, 2 and 3 points.
	public enum EnemyBulletDamage
	{
		LOW,
		MEDIUM,
		HIGH
	}
}
