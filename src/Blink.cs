/*
 * Makes the renderer flash in half-second steps through coroutines that start each other, with
 * shouldDisplay as the shared flag that lets the next step run. stopBlink, or a trigger entry on a
 * non-continuous blinker, clears the flag and hides the renderer. Continuous blinkers start on
 * enable and ignore triggers.
 */
using UnityEngine;
using System.Collections;

public class Blink : MonoBehaviour {

	private bool shouldDisplay;
	public bool isContineousBlink;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
		if(isContineousBlink)
		{
			shouldDisplay = true;
			startBlink();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void startBlink()
	{
		StartCoroutine(blinkArrow());
	}
	
	public void stopBlink()
	{
		shouldDisplay = false;
		GetComponent<Renderer>().enabled = false;
	}
	public IEnumerator blinkArrow()
	{
		// Waiting zero seconds still puts the start on a later frame.
		yield return new WaitForSeconds(0);
		shouldDisplay = true;
		StartCoroutine(displayArrow());
	}
	
	IEnumerator displayArrow()
	{
		yield return new WaitForSeconds(0.5f);
		if(shouldDisplay)
		{
			GetComponent<Renderer>().enabled = true;
			StartCoroutine(hideArrow());
		}
	}
	
	IEnumerator hideArrow()
	{
		yield return new WaitForSeconds(0.5f);
		GetComponent<Renderer>().enabled = false;
		if(shouldDisplay)
		{
			StartCoroutine(displayArrow());
		}
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(isContineousBlink)
		{
			return;
		}
		shouldDisplay = false;
		GetComponent<Renderer>().enabled = false;
	}
	
}
