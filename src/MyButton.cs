using UnityEngine;

public class MyButton : MonoBehaviour {

	
	/// <summary>
	/// Level this button opens.
	/// </summary>
	public int levelNo;
	public int positionOnScreen;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
