/*
 * Runs a one-shot fade of the attached UISprite's alpha. An Activate overload that takes a maximum
 * sets alpha to 0, Update raises it to that maximum, then lowers it back to 0 and stops. The
 * sprite is only fetched inside the Activate overloads, so Update relies on one of them having run
 * first. While MissionManager.LastBullet is set, the fade is frozen, and the sprite is held fully
 * opaque if isShowAtLevelEnd is set.
 */
using UnityEngine;
using System.Collections;

public class FadeInFadeOut : MonoBehaviour {

	public float speed = 0.4f;
	public bool isContineous;
	public UILabel label;
	private bool isFirstTime = true;
	private float factorValue = 0.05f;
	public bool isShowAtLevelEnd = true;
	
	public bool fadeInout;
		
	public bool fadeIn;
	
	private float factor ;
	
	private UISprite UI_sprite;
	
	private float maxValue;
	private bool waitCheck;
	
	
	void Update () {
		

		if(!MissionManager.LastBullet) {	

			if(fadeInout){
				
				if(fadeIn){
					
				
					// The rate per second is factorValue × 30. With the default 0.05 that is 1.5,
					// so fading in to a maximum of 0.9 takes 0.6 s, and fading out takes the same.
					factor += Time.deltaTime*factorValue*30f ;					
					
					UI_sprite.color = new Color(UI_sprite.color.r, UI_sprite.color.g, UI_sprite.color.b, factor);
					
				// factor can pass maxValue by one frame's step, so alpha is snapped back to
				// maxValue before the fade out starts.
				if(factor >= maxValue){
						
						UI_sprite.color = new Color(UI_sprite.color.r, UI_sprite.color.g, UI_sprite.color.b, maxValue);
						fadeIn = false;

					}
					
				}else{
					
					if(!waitCheck)
						Wait();
					
					factor -= Time.deltaTime*factorValue*30f ;	
					
					UI_sprite.color = new Color(UI_sprite.color.r, UI_sprite.color.g, UI_sprite.color.b, factor);
					
					// Clearing fadeInout ends the cycle, and Update then leaves alpha at 0 until
					// the next Activate.
					if(factor <= 0){
						
						UI_sprite.color = new Color(UI_sprite.color.r, UI_sprite.color.g, UI_sprite.color.b, 0);
	
						fadeInout = false;						

					}					
					
				}
			
		}
	
		}
		else if(isShowAtLevelEnd) {
			
			UI_sprite.color = new Color(UI_sprite.color.r, UI_sprite.color.g, UI_sprite.color.b, 1);
		}
	}
	
	IEnumerator Wait(){
		
		yield return new WaitForSeconds(0.5f);
		
		


	}
	
	public void Activate(float Max)
	{
		UI_sprite = GetComponent<UISprite>();
		maxValue = Max;

		
		fadeInout = true;
		
		factor = 0f;
		
		fadeIn = true;

		gameObject.SetActive(true);
		
		UI_sprite.color = new Color(UI_sprite.color.r, UI_sprite.color.g, UI_sprite.color.b, 0f);

		
		if(isFirstTime){
			isFirstTime = false;
			return;
		}
		
		StopCoroutine(Wait());

	}
	
	/// <summary>
	/// Shows the sprite at full alpha without clearing fadeInout, so a fade already under way
	/// overwrites alpha again on the next frame.
	/// </summary>
	public void Activate()
	{
		gameObject.SetActive(true);
		UI_sprite = GetComponent<UISprite>();

		UI_sprite.color = new Color(UI_sprite.color.r, UI_sprite.color.g, UI_sprite.color.b, 1f);

	}
	
	
	/// <summary>
	/// Works like Activate(Max) but also replaces factorValue, and later activations keep that new
	/// rate.
	/// </summary>
	public void Activate(float Max, float factorParam)
	{
		UI_sprite = GetComponent<UISprite>();
		maxValue = Max;
		factorValue = factorParam;
		
		fadeInout = true;
		
		factor = 0f;
		
		fadeIn = true;

		gameObject.SetActive(true);
		
		UI_sprite.color = new Color(UI_sprite.color.r, UI_sprite.color.g, UI_sprite.color.b, 0f);

		
		if(isFirstTime){
			isFirstTime = false;
			return;
		}

		StopCoroutine(Wait());
		
	}
	
}
