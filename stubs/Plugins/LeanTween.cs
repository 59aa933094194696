// Stand-in for LeanTween: moveX moves the object's world x to the value over the time on the engine loop
// (run by an iTween component); setUseEstimatedTime(true) makes it ignore Time.timeScale.
using UnityEngine;

public static class LeanTween
{
	public static LTDescr moveX(GameObject gameObject, float to, float time)
	{
		return new LTDescr(iTween.Launch(gameObject, iTween.Hash("x", to, "time", time), iTween.Kind.Move, false));
	}
}

public class LTDescr
{
	readonly iTween tween;

	internal LTDescr(iTween tween) { this.tween = tween; }

	public LTDescr setUseEstimatedTime(bool useEstimatedTime)
	{
		if (tween != null) tween.ignoreTimeScale = useEstimatedTime;
		return this;
	}
}
