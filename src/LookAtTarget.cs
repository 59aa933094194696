/*
 * After other updates each frame, points this object at target, then adds anglesAdjustment to its
 * local angles. With no target assigned, it uses the object tagged MainCamera.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour {

 	public Transform target;
	public Vector3 anglesAdjustment;
	
	private void Start () {

		if(target == null)
			SetTarget(GameObject.FindGameObjectWithTag("MainCamera").transform);
	}
	private void LateUpdate () {
		if(target == null)
			return;
		
		transform.LookAt(target);
		transform.localEulerAngles += anglesAdjustment;
	}
	public void SetTarget(Transform target){

		this.target = target;
	}
}
