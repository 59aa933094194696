using UnityEngine;

public class AnimationBottom : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Slides in from y = -5. ignoretimescale keeps it moving even when Time.timeScale is 0.
        iTween.MoveFrom(gameObject, iTween.Hash("y", -5f, "easetype", iTween.EaseType.easeOutCubic, "time", 1.1, "ignoretimescale", true));

      
	}
    void Awake()
    {
   
    }
	// Update is called once per frame
	void Update () {
	
	}
}
