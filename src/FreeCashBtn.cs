/*
 * Alternates the button background between a normal and a glow sprite. Each swap sets time two
 * seconds ahead, so the +3 and -1.5 offsets give five seconds normal and half a second glowing.
 */
using UnityEngine;

public class FreeCashBtn : MonoBehaviour {
	public UISprite background;
	private float time;
	private bool isGlowing=false;
	private float glowTime=3;
	private float glowDuration=-1.5f;
	void Start () {
		time=Time.time+2;
	}
	
	void Update () {
		if( Time.time>=time+glowTime &&(!isGlowing)) {
			background.spriteName="freecash-glow";
			background.MakePixelPerfect();
			isGlowing=true;
			time=Time.time+2;
		} else if( Time.time>=time+glowDuration &&(isGlowing)){
			background.spriteName="freecash-up";
			background.MakePixelPerfect();
			isGlowing=false;
			time=Time.time+2;
		}
	}
}
