/*
 * Pulses the attached UILabel's alpha between a floor of 0.2 and maxValue while fadeInout is set.
 * It holds the label fully opaque when fadeInout is cleared or MissionManager.LastBullet is set.
 * Start fetches the label through Activate(). Because fadeIn starts false, the loop begins in the
 * fade-out branch and bounces off the floor on the first frame.
 */
using UnityEngine;
using System.Collections;

public class FadeInFadeOutLabel : MonoBehaviour {

	private float speed = 1;
	public bool isContineous;
	public bool fadeInout = true;

	public bool fadeIn;

	private float factor ;

	private UILabel UI_label;

	private float maxValue = 0.9f;
	private bool waitCheck;
	
	private bool isFirstTime = true;
	
	// Use this for initialization
	void Start () {
		
		Activate();
	}
	
	// Update is called once per frame
	void Update () {
		if(!MissionManager.LastBullet) {	

			if(fadeInout){

				if(fadeIn){


					// speed is 1, so with the default maxValue of 0.9, each rise from 0.2 takes
					// about 0.7 s and a full pulse takes about 1.4 s.
					factor += Time.deltaTime * speed;

					UI_label.color = new Color(UI_label.color.r, UI_label.color.g, UI_label.color.b, factor);

					if(factor >= maxValue){

						UI_label.color = new Color(UI_label.color.r, UI_label.color.g, UI_label.color.b, maxValue);
						fadeIn = false;
					}

				}else{

					factor -= Time.deltaTime * speed;

					UI_label.color = new Color(UI_label.color.r, UI_label.color.g, UI_label.color.b, factor);

					// Only alpha is clamped at the floor. factor keeps its slightly lower value,
					// so the next rise starts from there.
					if(factor <= 0.2f){

						UI_label.color = new Color(UI_label.color.r, UI_label.color.g, UI_label.color.b, 0.2f);
						fadeIn = true;
					}					

				}

			}else{

				UI_label.color = new Color(UI_label.color.r, UI_label.color.g, UI_label.color.b, 1);
			}

		}else{

			UI_label.color = new Color(UI_label.color.r, UI_label.color.g, UI_label.color.b, 1);
		}
	}
	
	IEnumerator Wait(){
		
		yield return new WaitForSeconds(0.5f);
			
		
		
		
	}
	
	/// <summary>
	/// Restarts the pulse from alpha 0 with a new ceiling. The 0.2 floor only applies from the
	/// first fade out onward.
	/// </summary>
	public void Activate(float Max)
	{
		UI_label = GetComponent<UILabel>();
		maxValue = Max;
		
		
		fadeInout = true;
		
		factor = 0f;
		
		fadeIn = true;
		
		gameObject.SetActive(true);
		
		UI_label.color = new Color(UI_label.color.r, UI_label.color.g, UI_label.color.b, 0f);
		
		
		if(isFirstTime){
			isFirstTime = false;
			return;
		}
		
		StopCoroutine(Wait());
		
	}
	
	public void Activate()
	{
		gameObject.SetActive(true);
		UI_label = GetComponent<UILabel>();
		
		UI_label.color = new Color(UI_label.color.r, UI_label.color.g, UI_label.color.b, 1f);
		
	}

}
