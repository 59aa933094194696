using UnityEngine;

// On the kill-cam bullet (Resources/BulletWithCamera) that GunCS fires during LASTBULLETANIMATION.
// It measures the flight from the muzzle to the last hit point, which scales TransportGameObject's
// tweens, and when the bullet reaches the target it lets GunCS finish the kill.
public class LastBulletAnimation : MonoBehaviour
{
	public static float journeyLength = 1f;
	public static float speed = 1f;
	public float bulletSpeed = 1f;

	void Awake()
	{
		speed = bulletSpeed;
		journeyLength = Vector3.Distance(transform.position, UserPrefs.hitRaycastPoint);
	}

	void Start()
	{
		// The same time as TransportGameObject's first move, to the target.
		Invoke("reachTarget", 0.02f * journeyLength * speed);
	}

	void reachTarget()
	{
		// GunCS finishes only an animal's kill, which keeps its BulletHit for this.
		GunCS gun = FindObjectOfType(typeof(GunCS)) as GunCS;
		if (gun && FindObjectOfType(typeof(BulletHit))) gun.LastAnimationHit();
	}
}
