/*
 * When a collider tagged ActivePlayer enters, reports success at once or, when not automatic,
 * hands the controller to the menu's action button; either way this trigger then deactivates
 * itself.
 */
using UnityEngine;

public class ActionTriggerController : MonoBehaviour
{
	public TriggerSuccessFailureController triggerSuccessFailureController;
	public bool isAutoAction = true;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("ActivePlayer"))
		{
			if (!isAutoAction)
			{
				MenuManager.Instance.activeActionButton(triggerSuccessFailureController);
			}
			else
			{
				triggerSuccessFailureController.Success();
			}

			gameObject.SetActive(false);	
		}
	}
}
