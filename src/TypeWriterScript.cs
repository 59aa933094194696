using UnityEngine;

// Types a text into the UILabel on the same object, a few characters each frame, replacing any text
// in progress; HideText clears it after a delay. On a tutorial dialog (showTutorialText) it types
// TutorialControl.textToShow when it starts.
public class TypeWriterScript : MonoBehaviour
{
	public float charactersPerSecond = 40f;
	public bool showTutorialText;
	UILabel label;
	string text = string.Empty;
	float typed;
	float hideTime = -1f;

	void Start()
	{
		if (showTutorialText) displayInstruction(TutorialControl.textToShow);
	}

	public void displayInstruction(string newText)
	{
		text = newText ?? string.Empty;
		typed = 0f;
		hideTime = -1f;
		enabled = true;
		show(string.Empty);
	}

	public void HideText(float delay)
	{
		hideTime = Time.time + delay;
		enabled = true;
	}

	void Update()
	{
		if (typed < text.Length)
		{
			typed = Mathf.Min(text.Length, typed + charactersPerSecond * Time.deltaTime);
			show(text.Substring(0, Mathf.Max(1, (int)typed)));
		}
		if (hideTime >= 0f && Time.time >= hideTime)
		{
			hideTime = -1f;
			text = string.Empty;
			show(string.Empty);
		}
	}

	void show(string shown)
	{
		if (!label) label = GetComponent<UILabel>();
		if (label) label.text = shown;
	}
}
