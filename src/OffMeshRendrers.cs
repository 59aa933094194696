/*
 * Turns off the renderer on this object and every renderer on its children at Start, leaving the
 * objects themselves active.
 */
using UnityEngine;

public class OffMeshRendrers : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (GetComponent<Renderer>()) {
			GetComponent<Renderer>().enabled = false;
		}
		// GetComponentsInChildren also returns renderers on this object itself.
		Renderer[] renderrs = gameObject.GetComponentsInChildren<Renderer>();
		if (renderrs != null) {
			for (int i = 0; i < renderrs.Length; i++) {
				renderrs[i].enabled = false;
			}
		}
	}
}
