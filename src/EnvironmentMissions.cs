using UnityEngine;

/// <summary>
/// Data holder for a level's name and mission objects.
/// </summary>
public class EnvironmentMissions : MonoBehaviour {
	
	public string Name;
	public GameObject[] missions;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
