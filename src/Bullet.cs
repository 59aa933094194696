using UnityEngine;
using AnimationController;

// The pooled projectile ModeController.getEnemyBullet hands out. It flies along its forward axis and
// goes back to the pool when it hits something or after maxLifetime. Only an armed bullet (an enemy's
// shot) hurts the player, when it meets one of the player's colliders: a soldier or the kidnapper arms
// the pooled one by setDamage; a turret's own bullet prefab (EnemyController instantiates it) is
// armed by its isEnemyShot and damage fields. The player's own tracer from GunCS is never armed.
public class Bullet : MonoBehaviour
{
	public float speed = 150f;
	public float maxLifetime = 2f;
	public bool isEnemyShot;
	public EnemyBulletDamage damage = EnemyBulletDamage.MEDIUM;
	bool armed;
	float endTime;
	static readonly string[] playerTags = { "Player", "FrontLeftCollider", "FrontRightCollider", "BackCollider", "BackLeftCollider", "BackRightCollider", "LeftCollider", "RightCollider" };

	void OnEnable()
	{
		armed = isEnemyShot;
		endTime = Time.time + maxLifetime;
	}

	public void setDamage(EnemyBulletDamage d)
	{
		damage = d;
		armed = true;
	}

	void Update()
	{
		float step = speed * Time.deltaTime;
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit, step))
		{
			if (armed && System.Array.IndexOf(playerTags, hit.collider.tag) >= 0) hurtPlayer();
			recycle();
			return;
		}
		transform.position += transform.forward * step;
		if (Time.time >= endTime) recycle();
	}

	void hurtPlayer()
	{
		HealthManager health = FindObjectOfType(typeof(HealthManager)) as HealthManager;
		if (!health) return;
		if (UserPrefs.currentShieldType != 0) health.SubtractShield();
		else health.subtractHealth(damage);
	}

	void recycle()
	{
		armed = isEnemyShot;
		if (ObjectPoolNew.instance) ObjectPoolNew.instance.PoolObject(gameObject);
		if (gameObject.activeSelf) Destroy(gameObject);
	}
}
