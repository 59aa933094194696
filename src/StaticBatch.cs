using UnityEngine;

public class StaticBatch : MonoBehaviour {
	private void OnEnable () {
		Debug.Log("Static ............................." + gameObject.name);

		// Delay 1s, likely so children finish spawning before being combined; reruns on every
		// enable.
		Invoke("batch", 1);
	}

	private void batch() {
		StaticBatchingUtility.Combine(gameObject);
	}

	// Update is called once per frame
	private void Update () {
	
	}
}
