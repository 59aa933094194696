/*
 * When an object tagged ActivePlayer enters this trigger, shows TextToDisplay on the label tagged
 * InstructionLabel, deactivates this object and starts the arrow's blink if an arrow is assigned.
 */
using UnityEngine;

public class NavigationText_New : MonoBehaviour {

	public string TextToDisplay;
	private UILabel instructionLabel;
	public GameObject arrow;

	private bool shouldDisplay = false;
	
	// Use this for initialization
	void Start () {
		// A label tagged InstructionLabel must exist when Start runs, before any trigger fires.
		instructionLabel = GameObject.FindGameObjectWithTag ("InstructionLabel").GetComponent<UILabel>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (!other.gameObject.CompareTag("ActivePlayer")) return;
		instructionLabel.text = TextToDisplay;
		Invoke ("hideText", 10f);
		Debug.Log ("Text displayed");
		gameObject.SetActive (false);
		if (arrow) {
			arrow.GetComponent<Blink>().startBlink();
			
		}
	}
	
	private void hideText()
	{
		instructionLabel.text = string.Empty;
	}
}
