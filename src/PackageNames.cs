using UnityEngine;


public class PackageNames : MonoBehaviour {
	
	/// <summary>
	/// Names of the mission packages.
	/// </summary>
	public enum package {PACKAGE1,PACKAGE2,PACKAGE3,PACKAGE4}; // Mission package Names
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
