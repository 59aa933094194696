using UnityEngine;

public class AnimationRight : MonoBehaviour {

    public bool withLeanTween = false;
	// Use this for initialization
	void Start () {
        if(!withLeanTween){
        // Slides in from x = 5 to where it was placed, unaffected by time scale.
        iTween.MoveFrom(gameObject, iTween.Hash("x", 5f, "easetype", iTween.EaseType.easeOutCubic, "time", 1.1, "ignoretimescale", true));
        }else if(withLeanTween)
        {   LeanTween.moveX(gameObject, 0.4f, 1.1f).setUseEstimatedTime(true);
            
        }
      
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
