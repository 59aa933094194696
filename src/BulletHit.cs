/*
 * Applies one bullet hit to an animal. The component is added and executed once, takes health
 * away, and then either marks a hit reaction on the animal's active behaviour or kills the animal
 * when health reaches zero. The component then removes itself, except during LASTBULLETANIMATION,
 * when it is kept so that LastDeath can later play the death and run the level completion
 * sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CharacterAnimationController;

public class BulletHit : AnimalState {
		private GameObject animal;
		private AnimalController animalController;
		private MiniMission miniMission;		

		public override void execute(GameObject animal_){
			animal=animal_;
			animalController = animal.GetComponent<AnimalController>();
			animalController.setEscapeScenerio();
			miniMission=animalController.miniMission;
			animalController.health.subtractHealth();
			// A weak-point hit that leaves the animal alive plays the hit reaction and the hit
			// sound; any surviving hit also runs the alert range check.
			if(animalController.health.health > 0 && GunCS.isWeakPointHit){
				animate(animalController.AnimController);
				animalController.isInBulletAlertRange();
				if(UserPrefs.isSoundEnabled){
                	animalController.soundSource.PlayOneShot(animalController.hitSound);
				}
			} 
			if(animalController.health.health > 0 && !GunCS.isWeakPointHit){
				animalController.isInBulletAlertRange();
			} else if(!animalController.isDead && animalController.health.health <= 0){
				animalController.State = AnimalEnums.States.DEAD;
				animalController.isDead = true;
				animalController.Agent.speed = 0f;
				animalController.Agent.enabled=false;
				// A dead animal is no longer a target: rays pass through its colliders.
				foreach(Collider collider in animal.GetComponentsInChildren<Collider>()){
					collider.enabled = false;
				}
				if(UserPrefs.isSoundEnabled){
					animalController.soundSource.PlayOneShot(animalController.deathSound);
				}
				MissionManager.IncrimentTotalKills();
				// The animal leaves the mini mission's list at the same time the kill is counted.
				miniMission.removeAnimal(animal_);
				animate(animalController.AnimController);
			}
			if(GameManager.Instance.GetCurrentGameState() != GameManager.GameState.LASTBULLETANIMATION){
				Object.Destroy(animal.gameObject.GetComponent("BulletHit"));
			}
		}


		public void animate(ICharacterAnimationController AnimController){
			if(animalController.isDead){
				// During the last bullet animation the Animator is frozen at speed 0 instead of
				// playing the death; LastDeath plays it later.
				if(GameManager.Instance.GetCurrentGameState() != GameManager.GameState.LASTBULLETANIMATION){
					AnimController.doDead(animalController.animationSpeed);
				}else{
					gameObject.GetComponent<Animator>().speed = 0f;
				}
			}else if(!animalController.isDead){
				// The reaction goes to the first behaviour found among MoveAround, Attack and
				// Idle, as BULLETHIT in its state field; that behaviour's next tick consumes it.
				if(animalController.GetComponent("MoveAround")){
					(animalController.GetComponent("MoveAround") as MoveAround).state=AnimalEnums.States.BULLETHIT;
				}else if(animalController.GetComponent("Attack")){
					(animalController.GetComponent("Attack") as Attack).state=AnimalEnums.States.BULLETHIT;
				}else if(animalController.GetComponent("Idle")){
					(animalController.GetComponent("Idle") as Idle).state=AnimalEnums.States.BULLETHIT;
				}
			}
		}

		IEnumerator wait() {
    		yield return new WaitForSeconds(4.0f);
		}

		public void LastDeath(){
			animalController.AnimController.doDead(animalController.animationSpeed);
			
			GameManager.Instance.ChangeState(GameManager.SoundState.ENEMYDEATHSOUND);

			StartCoroutine(WaitBeforeLevelCompletion());
		}

		/// <summary>
		/// Level completion follows 3 s later, or 6 s on mission 1, where the tutorial's DEATH step
		/// is shown between the two waits.
		/// </summary>
		private IEnumerator WaitBeforeLevelCompletion(){
			GameManager.Instance.ChangeState(GameManager.SoundState.LAST_ENEMY_DEATH_SOUND);

			if(UserPrefs.currentMissionNo == 1){
				yield return new WaitForSeconds(3);
				tutorial.TutorialController.Instance.SetState(tutorial.Tuto_State.DEATH);
				yield return new WaitForSeconds(3);
			} else{
				yield return new WaitForSeconds(3);
			}
			GameManager.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND,GameManager.GameState.LEVELCOMPLETE);
		}
}
