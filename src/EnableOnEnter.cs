/*
 * Turns on every child of this trigger object when the player or objective camera enters,
 * combining them for static batching, and turns the children off on exit. isPlayer records whether
 * the player has ever entered.
 */
using UnityEngine;

public class EnableOnEnter : MonoBehaviour {
	public GameObject parentGameObject;
	private bool isPlayer =false;
	void OnTriggerEnter (Collider other) {
		if(other.CompareTag ("ActivePlayer") || other.CompareTag("ObjectiveCamera")){
			if(other.CompareTag ("ActivePlayer")){
				isPlayer = true;
			}
			foreach(Transform child in transform){
				child.gameObject.SetActive(true);
			}
			StaticBatchingUtility.Combine(transform.gameObject);
		}
	}
	void OnTriggerExit (Collider other) {
		if(other.CompareTag ("ActivePlayer") || other.CompareTag("ObjectiveCamera")&& !isPlayer){
			foreach(Transform child in transform){
				child.gameObject.SetActive(false);
			}
		}
	}
}
