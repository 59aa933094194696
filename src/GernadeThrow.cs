/*
 * Spawns a copy of the small grenade prefab at this object's position and pushes it along this
 * object's forward direction when ThrowGernade is called.
 */
using UnityEngine;

public class GernadeThrow : MonoBehaviour {

	public float speed;

    public GameObject smallGernadePrefab;
    public GameObject LargeGernadePrefab;

    // Use this for initialization
    void Start()
    {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {

	}

    public void ThrowGernade()
    {
        Transform gernade = Instantiate(smallGernadePrefab.transform, transform.position, Quaternion.identity);
        
        // The force is forward times speed, so a speed of zero leaves the grenade at rest where it
        // spawned.
        gernade.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * speed);
    }
}
