using UnityEngine;

public class BlinkSprite : MonoBehaviour
{
	UISprite sprite;
	private float speed = 0.5f;
	
	void OnEnable()
	{
		sprite = gameObject.GetComponent<UISprite>();
		// Visibility toggles every half second, starting half a second after enable.
		InvokeRepeating("blink",speed, speed);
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
