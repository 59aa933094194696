/*
 * Callbacks a trigger zone calls when an attempt starts, succeeds or fails.
 */
using UnityEngine;

public abstract class TriggerSuccessFailureController : MonoBehaviour {

	public abstract void Success ();
	public abstract void Failure ();
	public abstract void TriggerStart ();
	
	
}
