/*
 * Makes an animal wander or flee while its controller's State is WANDER or ESCAPE.
 * checkForRelocation runs every 0.7 s, and a grunt sound repeats every 8 to 14 s. stateNo tracks
 * the phase: 1 stops into idle, 2 means walking or idling, 3 follows a bullet hit and forces a new
 * destination, and 4 means running. New destinations come from the mini mission.
 */
using UnityEngine;
using System.Collections;
using AnimalEnums;
using CharacterAnimationController;

public class MoveAround : AnimalState {
		public AnimalEnums.States state;
		public float lastMoveTime;
		public float waitToRelocateTime=3f;
		public bool isDestReached=true;
		public int stateNo;
		private GameObject animal;
		private AnimalController animalController;
		private MiniMission miniMission;
		private int count;
		private bool isFirstTime = true;
	// Use this for initialization
	void Start () {
		lastMoveTime = Time.time;
	}

	public override void execute(GameObject animal_){
		animal=animal_;
		animalController = animal.GetComponent<AnimalController>();
		miniMission=animalController.miniMission;
		StartCoroutine(gruntSound());
		StartCoroutine(doWander());
	}

	public void checkForRelocation(AnimalController animalController,MiniMission miniMission){
	
	    if(MissionManager.LastBullet && GameManager.isGameOver){
	        return;
	    }
	    
	    if(state == AnimalEnums.States.BULLETHIT){
		    animalController.Agent.speed = 0f;
		    animalController.Agent.enabled=false;
		    animalController.animate(state);
		    // One second later waitToChangeState restores IDLE, while stateNo 3 makes the next
		    // tick pick a new destination straight away.
		    Invoke("waitToChangeState",1f);
		    stateNo=3;
	    } else if(stateNo==1){
			stateNo=2;
			lastMoveTime = Time.time;
			animalController.Agent.enabled=false;
			animalController.Agent.speed = 0f;
			state=AnimalEnums.States.IDLE;
			if(isFirstTime){
				animalController.Agent.enabled=true;
				isFirstTime = false;
			}
			animalController.animate(state);
		}else if(miniMission && Time.time >= (lastMoveTime + waitToRelocateTime*1.5f) && isDestReached || stateNo==3){
			animalController.Agent.enabled=true;
			animalController.Agent.ResetPath();
			
			Transform activeDestination = animalController.Destination;
			animalController.Destination = miniMission.getEnemyDestination(animalController);
			// If the mission returns the current destination again, no path is set and the
			// sub-state drops to IDLE.
			if(activeDestination != animalController.Destination){	
				animalController.Agent.SetDestination(animalController.Destination.transform.position);
				// Wandering walks at walkingSpeed, and any other State (escape) runs at
				// runningSpeed.
				if(animalController.State==AnimalEnums.States.WANDER){
					state=AnimalEnums.States.WALK;
					animalController.Agent.speed = animalController.walkingSpeed;
					stateNo=2;
				}
				else{
					state=AnimalEnums.States.RUN;
					animalController.Agent.speed = animalController.runningSpeed;
					stateNo=4;
				}
				
				animalController.animate(state);
				isDestReached=false;
			}else{
				Debug.Log("Same _______");
				state=AnimalEnums.States.IDLE;
			}
		}
	}

	public IEnumerator doWander(){
		while((animalController.State == AnimalEnums.States.WANDER || animalController.State == AnimalEnums.States.ESCAPE)){
			checkForRelocation(animalController,miniMission);
			yield return new WaitForSeconds(0.7f);
		}
		if(animalController.State != AnimalEnums.States.WANDER || animalController.State != AnimalEnums.States.ESCAPE){
			Object.Destroy(animal.gameObject.GetComponent("MoveAround"));
		}
		yield return null;
	}

	public IEnumerator gruntSound(){
		if(UserPrefs.isSoundEnabled){
        	// The int Range(0,2) picks index 0 or 1, so gruntSound needs at least two clips.
        	animalController.soundSource.PlayOneShot(animalController.gruntSound[Random.Range(0,2)]);
	   	}
		yield return new WaitForSeconds(Random.Range(8,15));
		StartCoroutine(gruntSound());
	}

	private void waitToChangeState(){
		state=AnimalEnums.States.IDLE;
	}
}
