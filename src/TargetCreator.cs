using UnityEngine;

public class TargetCreator : MonoBehaviour {

	public GameObject target;
	// Use this for initialization
	void Start () {
		// Spawns a copy every 2 s, first at 2 s, at a fixed position. The copy is activated, so
		// the template can stay inactive.
		InvokeRepeating("createTarget",2f,2f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void createTarget()
	{
		GameObject g = Instantiate (target, new Vector3 (-5f, 0.7f, -2.5f), transform.rotation);
		g.SetActive (true);
	}
}
