using UnityEngine;

public class disableTouch : MonoBehaviour {

	private TouchController touchController;
	// Use this for initialization
	void Start () {
		touchController = GameObject.Find("3rdPerson").GetComponent<DemoFppGameCS>().getTouchController();
		//if this game object is a label clear its text
		if(gameObject.GetComponent<UILabel>())
			gameObject.GetComponent<UILabel>().text = string.Empty ;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// This runs on both press and release and disables the controller either way. Nothing here
	/// enables it again.
	/// </summary>
	void OnPress(bool isPressed)
	{
		touchController.DisableController ();
	}

}
