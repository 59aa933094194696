using UnityEngine;

/*
*** Script which displays text to the active player which engages this trigger field***
* */
public class NavigationText : MonoBehaviour {

	public string TextToDisplay;
	private UILabel instructionLabel;
	public GameObject arrow;

	private bool shouldDisplay = false;

	// Use this for initialization
	void Start () {
		instructionLabel = GameObject.FindGameObjectWithTag ("InstructionLabel").GetComponent<UILabel>();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (!other.gameObject.CompareTag("ActivePlayer")) return;
		instructionLabel.text = TextToDisplay;
		// Each entry queues its own hide after 10 seconds, and that hide clears whatever text the
		// label holds then.
		Invoke ("hideText", 10f);
		Debug.Log ("Text displayed");

		// The arrow is optional, but when set it must carry a Blink component.
		if (arrow) {
			arrow.GetComponent<Blink>().startBlink();

		}
    }

	private void hideText()
	{
		instructionLabel.text = string.Empty;
	}
}
