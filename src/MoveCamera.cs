/*
 * Moves the bodyBone's local z between -1.5 and -4.6 at 30 units per second. Touching a "Wall"
 * trigger pulls it toward -1.5, and leaving one pushes it back toward -4.6. The trigger callbacks
 * only set the direction flags and the starting value, and Update does the movement.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour {

	public GameObject bodyBone;
	/// <summary>
	/// The current local z of bodyBone, restarted by the enter and exit callbacks and stepped each
	/// frame by Update.
	/// </summary>
	private float value ;
	private bool lerpCameraToMinimum;
	private bool lerpCameraToMaximum;
	private float minimumDistance = -1.5f;
	private float maxDistance = -4.6f;
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.CompareTag ("Wall") && !lerpCameraToMinimum) {
			Debug.Log("OnTriggerEnter....................."+other.gameObject.tag);	
			// Entering restarts value at -4.6, so the bone begins from the far end and climbs to
			// -1.5 in about 0.1 s (3.1 / 30).
			lerpCameraToMinimum = true;
			lerpCameraToMaximum = false;
			value = maxDistance;
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.CompareTag ("Wall")) {
			// This keeps the approach direction set while any wall still overlaps, even after
			// another wall has fired OnTriggerExit.
			lerpCameraToMinimum = true;
			lerpCameraToMaximum = false;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.CompareTag ("Wall") && !lerpCameraToMaximum) {
			Debug.Log("OnTriggerExit ------------------ "+other.gameObject.tag);
			lerpCameraToMinimum = false;
			lerpCameraToMaximum = true;		
			value = minimumDistance;
		}
	}

	void Update() {
		if (lerpCameraToMinimum) {
			// At 60 fps deltaTime is about 0.0167, so each frame adds about 0.5 until the clamp
			// holds it at -1.5.
			value = value + (30f) * Time.deltaTime;
			if (value > minimumDistance) {
				value = minimumDistance;
			}
			bodyBone.transform.localPosition = new Vector3(bodyBone.transform.localPosition.x,bodyBone.transform.localPosition.y,value);
		}
		else if (lerpCameraToMaximum) {
			value = value - (30f) * Time.deltaTime;
			if (value < maxDistance) {
				value = maxDistance;
			}
			bodyBone.transform.localPosition = new Vector3(bodyBone.transform.localPosition.x,bodyBone.transform.localPosition.y,value);
		}
	}
}
