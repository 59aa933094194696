/*
 * Keeps the assigned object's BoxCollider disabled for delayDuration seconds after Start, then a
 * coroutine re-enables it.
 */
using UnityEngine;
using System.Collections;

public class DelayGameObject : MonoBehaviour {
    public GameObject gameObjectToDelay;
    public float delayDuration = 2;
	// Use this for initialization
	void Start () {
        StartCoroutine(EnableGameObject());
        this.gameObjectToDelay.GetComponent<BoxCollider>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator EnableGameObject()
    {
        // With the default of 2, the collider turns back on two seconds after Start.
        yield return new WaitForSeconds(delayDuration);
        this.gameObjectToDelay.GetComponent<BoxCollider>().enabled = true;
    }
}
