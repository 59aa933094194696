using UnityEngine;

public class AnimEnums : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Kinds of effect animation.
	/// </summary>
	public enum AnimationType {BLOOD,HEALTHKIT};
	public enum BloodSprites {TOP,BOTTOM,LEFT,RIGHT};
}
