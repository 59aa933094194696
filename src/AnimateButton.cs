/*
 * Scales the object to 1.1 over one second, looping, and ignores time scale.
 */
using UnityEngine;

public class AnimateButton : MonoBehaviour 
{
	void Start ()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 1, "looptype", iTween.LoopType.loop, "ignoretimescale", true));
	}
}
