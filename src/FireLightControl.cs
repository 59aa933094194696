using UnityEngine;

public class FireLightControl : MonoBehaviour {

	private Light myLight;

	public FireLightControl(){
	}

	// Use this for initialization
	void Start () {
		myLight = GetComponent<Light> ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	//method to switch light off
	void switchLightOff(){
		myLight.GetComponent<Light> ().enabled = false;
	}

	//method to switch light on
	public void switchLightOn(){
		myLight.GetComponent<Light> ().enabled = true;
		// The light stays on for 0.05 seconds, and each call schedules its own switch-off.
		Invoke("switchLightOff", 0.05f);
	}
}
