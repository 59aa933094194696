using UnityEngine;

public class BU_Script : MonoBehaviour {
	/// <summary>
	/// Set in the inspector.
	/// </summary>
	public Transform script;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void moveRight() {
	}
}
