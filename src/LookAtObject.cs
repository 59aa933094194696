/*
 * On each physics step, turns this object fully toward target, using world up.
 */
using UnityEngine;

public class LookAtObject : MonoBehaviour {

	public GameObject target;
	
	void FixedUpdate () {

		Quaternion targetedLook = Quaternion.LookRotation(target.transform.position - this.transform.position , Vector3.up);
		this.transform.rotation = targetedLook;
	}
	

}
