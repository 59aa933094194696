using UnityEngine;

/// <summary>
/// Counts this label up from 0 to a value in real time, so it still runs after the clock stops.
/// </summary>
public class CounterAnimation : MonoBehaviour
{
	public float duration = 1f;
	float target;
	float startTime = -1f;

	public void StartCounter(float value)
	{
		target = value;
		startTime = Time.realtimeSinceStartup;
		show(0f);
	}

	void Update()
	{
		if (startTime < 0f) return;
		float part = duration > 0f ? Mathf.Clamp01((Time.realtimeSinceStartup - startTime) / duration) : 1f;
		show(part);
		if (part >= 1f) startTime = -1f;
	}

	void show(float part)
	{
		UILabel label = GetComponent<UILabel>();
		if (label) label.text = Mathf.RoundToInt(target * part).ToString();
	}
}
