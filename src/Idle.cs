/*
 * Keeps an animal standing still while its controller's State is IDLE, ticking idleMovement every
 * 0.7 s, and removes this component once that State changes. The public state field is a
 * sub-state: BulletHit sets it to BULLETHIT, the tick plays the hit reaction and then returns to
 * IDLE, and any other value leaves the tick doing nothing.
 */
using UnityEngine;
using System.Collections;
using CharacterAnimationController;


public class Idle : AnimalState {
	public	AnimalEnums.States state;
	private GameObject Animal;
	private AnimalController animalController;
	private MiniMission miniMission;
	private bool isFirstTime = true;

	// Use this for initialization
	void Start () {

	}

	public override void execute(GameObject animal){
		Animal=animal;
		animalController = Animal.GetComponent<AnimalController>();
		miniMission=animalController.miniMission;
		StartCoroutine(doIdle());
	}

	public IEnumerator doIdle(){
		while((animalController.State == AnimalEnums.States.IDLE) && (animalController.State!=AnimalEnums.States.DEAD))
		{
			idleMovement();
			yield return new WaitForSeconds(0.7f);
		}
		if( animalController.State != AnimalEnums.States.IDLE)
		{
			Object.Destroy(Animal.gameObject.GetComponent("Idle"));
		}
		yield return null;
	}

	public void idleMovement(){

	    if(state == AnimalEnums.States.BULLETHIT){
		    animalController.Agent.speed = 0f;
		    animalController.Agent.enabled=false;
		    animalController.animate(state);
		    state = AnimalEnums.States.IDLE;
	    } else if(state == AnimalEnums.States.IDLE){
		    animalController.Agent.enabled=false;
		    animalController.Agent.speed = 0f;
			// The agent is disabled on every tick, but it is turned back on (at speed 0) on the
			// first tick only.
			if(isFirstTime){
				animalController.Agent.enabled=true;
				isFirstTime = false;
			}
		    animalController.animate(state);
	    }
	}
}
