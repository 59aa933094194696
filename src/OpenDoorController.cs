/*
 * When its trigger succeeds, this rotates up to two door objects to set local angles over
 * timeToOpen seconds. If sound is enabled and an AudioSource is present, it plays the sound for
 * the same length of time. Failure and TriggerStart do nothing.
 */
using UnityEngine;

public class OpenDoorController : TriggerSuccessFailureController {
	public GameObject door1;
	public GameObject door2;
	public bool isRotatingDoor = false;
	public Vector3 door1Angle;
	public Vector3 door2Angle;
	public float timeToOpen = 2f;
	// Use this for initialization
	void Start () {
	
	}
	
	public override void Failure ()
	{
	}
	
	public override void Success ()
	{
		// Only rotating doors react; if isRotatingDoor is false, Success does nothing.
		if (isRotatingDoor) {
			if (door1)
				iTween.RotateTo(door1,iTween.Hash("x",door1Angle.x,"y",door1Angle.y,"z",door1Angle.z,"time",timeToOpen,"islocal",true));
			if (door2)
				iTween.RotateTo(door2,iTween.Hash("x",door2Angle.x,"y",door2Angle.y,"z",door2Angle.z,"time",timeToOpen,"islocal",true));
			// The sound is stopped after timeToOpen, so it lasts exactly as long as the rotation.
			if (UserPrefs.isSoundEnabled && GetComponent<AudioSource>()) {
				GetComponent<AudioSource>().Play();
				Invoke("stopSound",timeToOpen);
			}
			
		}
	}
	
	void stopSound() {
		// Sound is checked again, in case it was turned off while the door was opening.
		if (UserPrefs.isSoundEnabled && GetComponent<AudioSource>() && GetComponent<AudioSource>().isPlaying) {
			GetComponent<AudioSource>().Stop();
		}
	}
	
	public override void TriggerStart ()
	{
	}
}
