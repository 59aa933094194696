/*
 * Turns this enemy toward target and fires bullet prefabs from gun at a fixed interval while the
 * target is within attackRange and in line of sight.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour 
{
	public GameObject target;
	private float currentTime;
	public GameObject bullet;
	public Transform gun;
	public float attackRange = 40f;
	public float DelayFirirngRate =  1f;

	void Start () {
	}
	
	void Update () {
		if(target && canAttack()){
            // The timer only advances while attacking is possible, so leaving range pauses it
            // rather than resetting it.
            currentTime += Time.deltaTime;

			Quaternion targetRotation = Quaternion.LookRotation (target.transform.position - transform.position, Vector3.up);
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2.0f);

			if(currentTime >= DelayFirirngRate)
			{
				// Adds up to one degree of yaw either way so shots spread slightly.
				float randomAngle = Random.Range(-1f, 1f);
				Instantiate(bullet, gun.position, Quaternion.Euler(new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + randomAngle, transform.eulerAngles.z)));
				currentTime = 0;
			}

		}
	}
	/// <summary>
	/// Returns false beyond attackRange, or when the first collider on the line to target is not
	/// tagged Player. Returns true when nothing is hit.
	/// </summary>
	private bool canAttack(){
		if(Vector3.Distance(transform.position, target.transform.position) > attackRange){
			return false;
		}
		RaycastHit hit;
		if(Physics.Linecast(transform.position, target.transform.position, out hit))
		{
			if(!hit.collider.gameObject.CompareTag("Player"))
			{
				return false;
			}
			return true;
		}
		return true;
	}
}
