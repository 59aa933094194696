/*
 * Flashes a wing sprite twenty times. Each cycle shows the normal sprite for 2 seconds, then the
 * slightly larger glow sprite for 0.75 seconds, so the loop ends after about 55 seconds.
 */
using UnityEngine;
using System.Collections;

public class GlowAnimation : MonoBehaviour {

    public bool isLeftWing;
	// Use this for initialization
	void Start () {
	if(isLeftWing){
        StartCoroutine(GlowWings("left-wing","left-wing-glow"));
	}else{

        StartCoroutine(GlowWings("right-wing", "right-wing-glow"));
	}
    }
	
	// Update is called once per frame
	void Update () {
	
	}
	
    IEnumerator GlowWings(string normal,string withGlow){
        UISprite wing = gameObject.GetComponent<UISprite>();
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(2);
            wing.spriteName = withGlow;
            gameObject.transform.localScale = new Vector3(193, 135, 1);
            yield return new WaitForSeconds(0.75f);
            wing.spriteName = normal;
            // Restores the scale used with the normal sprite.
            gameObject.transform.localScale = new Vector3(184, 125, 1);
        }

    }
}
