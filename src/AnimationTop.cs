using UnityEngine;

public class AnimationTop : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
        
       // Slides in from y = 5 to where it was placed, unaffected by time scale.
       iTween.MoveFrom(gameObject, iTween.Hash("y", 5f, "easetype", iTween.EaseType.easeOutCubic, "time", 1.1, "ignoretimescale", true));
       
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
