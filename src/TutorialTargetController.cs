/*
 * Links tutorial targets into a chain. Enabling a target shows and blinks its arrow, turns on its
 * collider, activates the next target's object and, 2 s later, sends the enemy running. A hit
 * hides the arrow. The first hit that asks to advance enables the next target, and on the final
 * target it marks the tutorial done a second later.
 */
using UnityEngine;

public class TutorialTargetController : MonoBehaviour {
	
	public bool final;
	public GameObject arrow;
	public CapsuleCollider collider;
	private bool enabledNext;
	public TutorialTargetController tutorialTargetController;
	public GameObject destination;
	public AnimationController.SoldierController controller;
	
	// Use this for initialization
	void Start () {
		if( null != arrow )
		{
			arrow.SetActive(false);
		}
		if( null != collider)
		{
			collider.enabled = false;
		}
	}
	
	public void enableTarget()
	{
		if( null != arrow )
		{
			arrow.SetActive(true);
			arrow.GetComponent<Blink>().startBlink();
		}
		if(null != collider)
		{
			collider.enabled = true;
		}
		// The next target in the chain, if any, comes up with this one. The enemy starts running
		// 2 s later.
		if( null != tutorialTargetController) tutorialTargetController.gameObject.SetActive(true);
		Invoke("runEnemy",2f);
	}
	
	public void gotHit(bool activeNext)
	{
		if(null != arrow)
			arrow.SetActive(false);
		// enabledNext keeps repeated hits from advancing more than once.
		if( activeNext && false == enabledNext)
		{
			enabledNext = true;
			if( null != tutorialTargetController)
			{
				tutorialTargetController.enableTarget();
			}
			if( final)
			{
				Invoke("changeState",1f);
			}
		}
	}
	
	public void runEnemy()
	{
		controller.setDestination(destination.transform);
		
		controller.animate(AnimationController.CharacterAnimationEnum.RUNANDATTACK);
	}
	
	void changeState()
	{
		TutorialControl.Instance.SetState(TutorialControl.TutorialState.DONE);
	}
	
}
