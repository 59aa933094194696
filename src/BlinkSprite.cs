/*
 * Toggles the UISprite on and off every half second while enabled; disabling stops the toggling in
 * whatever state it is in.
 */
using UnityEngine;

public class BlinkSprite : MonoBehaviour
{
	UISprite sprite;
	private float interval = 0.5f;
	
	void OnEnable()
	{
		sprite = gameObject.GetComponent<UISprite>();
		InvokeRepeating("blink",interval, interval);
	}
	
	void OnDisable()
	{
		CancelInvoke("blink");
	}
	
	void blink()
	{
		sprite.enabled = !sprite.enabled;
	}
}
