/*
 * Runs a timed hold zone. Entry records the start time, resets the shared
 * UserPrefs.TriggerStatusValue and signals the start of the attempt. Each stay frame writes
 * progress as elapsed time over timeToDisposeBomb. Leaving early reports failure.
 */
using UnityEngine;

public class TriggerController : MonoBehaviour {

	public float timeToDisposeBomb = 10;
	private float time;
	public TriggerSuccessFailureController triggerSuccessFailureController;
	public float blackOutStartTime = 5f;
	public bool startBlackOut = false;
	
	private GameObject rotatingCamera;
	private float speed = 0.15f;
	private float alpha = 0f;
	private Camera mainCamera;
	
	private GameObject arrow3d;
	private DemoFppGameCS demoFppGameCS;
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("ActivePlayer")) 
		{
			time = Time.time;
		
			UserPrefs.TriggerStatusValue = 0;
			triggerSuccessFailureController.TriggerStart ();
			MenuManager.Instance.releasePlayerTouches();
		}		
	}	
	
	 void OnTriggerExit (Collider other) {
		if (other.gameObject.CompareTag("ActivePlayer")) 
		{
			time = Time.time;
			MenuManager.Instance.hideTriggerStatusDialog();
			 triggerSuccessFailureController.Failure ();	
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.CompareTag("ActivePlayer")) 
		{
			// With the default 10 s, standing inside for 4 s gives 0.4. The value is not clamped.
			UserPrefs.TriggerStatusValue = (Time.time - time) / timeToDisposeBomb;
			MenuManager.Instance.showTriggerStatusDialog();
		}
		// On completion the dialog is hidden, success and the objective sound state are signalled,
		// and the zone deactivates its own GameObject.
		if(other.gameObject.CompareTag("ActivePlayer") && Time.time >= time + timeToDisposeBomb)
		{
			MenuManager.Instance.hideTriggerStatusDialog();
			triggerSuccessFailureController.Success ();	
			
			
			
				GameManager.Instance.ChangeState(GameManager.SoundState.OBJECTIVE_COMPLETE);
		
			gameObject.SetActive(false);
		}
	}
}
