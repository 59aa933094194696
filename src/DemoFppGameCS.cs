using UnityEngine;

// Control Freak's first-person demo game script as this game changed it, on the object "3rdPerson".
// It owns the touch controller that DemoFppCharaCS reads, and plays the footstep or idle sound;
// switching it off freezes the player's look and walk.
[AddComponentMenu("ControlFreak-Demos-CS/DemoFppGameCS")]
public class DemoFppGameCS : MonoBehaviour
{
	public TouchController touchCtrl;
	public DemoFppCharaCS chara;
	public AudioSource stepSource;
	public AudioClip walkSound;
	public AudioClip idleSound;

	void Update()
	{
		if (!chara) chara = FindObjectOfType(typeof(DemoFppCharaCS)) as DemoFppCharaCS;
		setSound(chara && chara.isWalking ? walkSound : idleSound);
	}

	public TouchController getTouchController()
	{
		if (!touchCtrl) touchCtrl = GetComponentInChildren<TouchController>();
		if (!touchCtrl) touchCtrl = FindObjectOfType(typeof(TouchController)) as TouchController;
		if (!touchCtrl) touchCtrl = gameObject.AddComponent<TouchController>();
		return touchCtrl;
	}

	public void setIdleSound()
	{
		if (chara) chara.isWalking = false;
		setSound(idleSound);
	}

	void setSound(AudioClip clip)
	{
		if (!stepSource) stepSource = GetComponent<AudioSource>();
		if (!stepSource || stepSource.clip == clip) return;
		stepSource.clip = clip;
		stepSource.loop = true;
		if (clip && UserPrefs.isSoundEnabled) stepSource.Play();
		else stepSource.Stop();
	}
}
