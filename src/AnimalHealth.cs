using UnityEngine;

// An animal's hit points (AnimalController.health). GunCS.setDistanceBaseDamage sets the damage of
// each hit just before BulletHit subtracts it; a shot from beyond the range where that damage turns
// negative takes nothing rather than healing.
public class AnimalHealth : MonoBehaviour
{
	public float health = 100f;

	public void subtractHealth()
	{
		health -= Mathf.Max(0f, GunCS.DISTANCE_BASE_GUN_DAMAGE);
	}
}
