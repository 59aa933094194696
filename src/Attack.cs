/*
 * Makes an animal chase and strike the player. execute sets the controller's State to ATTACK and
 * starts two coroutines. doAttack calls runTowardsPlayer every 0.7 s until another component
 * changes that State, and then this component removes itself. attackSound repeats at random
 * intervals. On each tick the animal does one of three things: it plays a pending hit reaction, it
 * faces and strikes a player within EnemyAttackDistance, or it runs its NavMeshAgent toward the
 * main player. Damage lands only when a linecast from the animal's raycast point hits one of the
 * player's tagged colliders.
 */
using UnityEngine;
using System.Collections;
using CharacterAnimationController;

public class Attack : AnimalState {
		/// <summary>
		/// Per-tick sub-state, separate from the controller's State; BulletHit writes BULLETHIT
		/// here, and the next tick consumes it.
		/// </summary>
		public AnimalEnums.States state;
		private GameObject animal;
		private AnimalController animalController;
		private MiniMission miniMission;
		private HealthManager health;
		private int count;
		private int randNo;
		private int hitProbability = 50;
		/// <summary>
		/// True while the 2 s tail turn tween runs; it blocks new tweens and the chase branch until
		/// RestVarible clears it.
		/// </summary>
		private bool isRotating;

		void Start(){
			// This lookup can miss; runTowardsPlayer tries again while health is still null.
			health = FindObjectOfType(typeof(HealthManager)) as HealthManager;
		}

		public override void execute(GameObject animal_){
			animal=animal_;
			animalController = animal.GetComponent<AnimalController>();
			miniMission=animalController.miniMission;
			// Must be set before doAttack starts, because its loop runs only while State is
			// ATTACK.
			animalController.State=AnimalEnums.States.ATTACK;
			StartCoroutine(doAttack());
			StartCoroutine(attackSound());
		}

		public IEnumerator doAttack(){
			while((animalController.State == AnimalEnums.States.ATTACK) && (animalController.State!=AnimalEnums.States.DEAD))
			{
				runTowardsPlayer(animalController,miniMission);
				yield return new WaitForSeconds(0.7f);
			}
			if( animalController.State != AnimalEnums.States.ATTACK)
			{
				// Destroying the component also stops its coroutines, including the endless
				// attackSound loop.
				Object.Destroy(animal.gameObject.GetComponent("Attack"));
			}
			yield return null;
		}

		public void runTowardsPlayer(AnimalController animalController,MiniMission miniMission){

			// && binds tighter than ||, so this reads (LastBullet && isGameOver) ||
			// isStoryModeActive; either case skips the whole tick.
			if(MissionManager.LastBullet && GameManager.isGameOver || ModeController.isStoryModeActive){
			    return;
			}

			if(health==null){
				health = FindObjectOfType(typeof(HealthManager)) as HealthManager;
			}

			// A hit reaction stops and disables the agent and plays the hit animation, then falls
			// back to RUN so the next tick decides again.
			if(state == AnimalEnums.States.BULLETHIT){
				animalController.Agent.speed = 0f;
				animalController.Agent.enabled=false;
				animalController.animate(state);
				state = AnimalEnums.States.RUN;
			} else if(canAttack(animalController)  && !animalController.AnimController.getHit()) {
				    animalController.Agent.speed = 0f;
				    animalController.Agent.enabled=false;
				    state=AnimalEnums.States.ATTACK;
					Quaternion targetRotation ;
					// Tail attackers look along (self - player), which points away from the player
					// so the tail faces them. The turn is one 2 s iTween, and RestVarible is
					// invoked after the same 2 s so isRotating clears when the tween ends.
					if (animalController.attackBytail) {
						targetRotation = (Quaternion.LookRotation (-animalController.modeController.getActivePlayer ().transform.position + animalController.gameObject.transform.position, Vector3.up));
						if (!isRotating) {
							isRotating = true;
							Invoke ("RestVarible", 2f);
							iTween.RotateTo (gameObject, iTween.Hash ("x", targetRotation.eulerAngles.x, "y", targetRotation.eulerAngles.y, "z", targetRotation.eulerAngles.z, "time", 2, "ignoretimescale", true));
						}
					} else {
						targetRotation = (Quaternion.LookRotation (animalController.modeController.getActivePlayer ().transform.position - animalController.gameObject.transform.position, Vector3.up));
						// Others turn partly toward the player on each 0.7 s tick; at 60 fps, t =
						// 0.0167 * 5 ≈ 0.083 of the remaining angle.
						transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * 5);
					}
				    animalController.animate(state);

				    //IK look at player    
				    animalController.animalRaycastPoint.transform.LookAt(animalController.modeController.getActivePlayer().transform);
					
				    // The ray is only drawn as a debug line; the hit test that counts is the
				    // Linecast below.
				    Ray ray = new Ray(animalController.animalRaycastPoint.transform.position, animalController.animalRaycastPoint.transform.forward);
				    Debug.DrawRay(ray.origin, ray.direction * 100f, Color.red);
				    RaycastHit hit;
	
				    // The Linecast returns the first collider between the raycast point and the
				    // active player, and that collider's tag decides whether damage lands and
				    // where.
				    if(Physics.Linecast(animalController.animalRaycastPoint.gameObject.transform.position ,animalController.modeController.getActivePlayer().transform.position,out hit))
				    {
				        attackIndication(hit);
				    }
			}else if(!isRotating){
				    // Chasing runs only when no tail turn is in progress; ResetPath drops the old
				    // route before a new one is set.
				    animalController.Agent.enabled=true;
				    animalController.Agent.ResetPath();
				
				    Transform activeDestination = animalController.Destination;
							
				    animalController.Agent.speed = animalController.runningSpeed;
				    animalController.Agent.angularSpeed = 400f;
				    // The chase target is the main player, while facing and the linecast above use
				    // the active player.
				    animalController.Destination = animalController.modeController.getMainPlayer().transform;	
				    animalController.Agent.SetDestination(animalController.Destination.transform.position);
					
				    state = AnimalEnums.States.RUN;
				    animalController.animate(state);
			}
		}

		public IEnumerator attackSound(){
			if(UserPrefs.isSoundEnabled){
					animalController.soundSource.PlayOneShot(animalController.attackSound);
			}
			// The int Range(3,6) waits 3, 4 or 5 s; the coroutine restarts itself, so sound
			// continues until the component is destroyed.
			yield return new WaitForSeconds(Random.Range(3,6));
			StartCoroutine(attackSound());
		}

		private void RestVarible(){
			isRotating = false;
		}

		public bool canAttack(AnimalController animalController) {
			// A dead animal never attacks, whatever the distance.
			if (animalController.isDead) {
				return false;
			}
		    // Distance is measured to the main player, and being exactly at EnemyAttackDistance
		    // still counts as in range.
		    if(Vector3.Distance(animalController.gameObject.transform.position,animalController.modeController.getMainPlayer().transform.position) <= animalController.EnemyAttackDistance){
		        return true;
		    }
			return false;
		}

		/// <summary>
		/// Each damaging tag maps to a blood overlay: Player to TOP, FrontLeft and FrontRight to
		/// TOP_LEFT and TOP_RIGHT, Back to BOTTOM, BackLeft and BackRight to BOTTOM_LEFT and
		/// BOTTOM_RIGHT, Left and Right to LEFT and RIGHT. Each of these branches first passes this
		/// game object to ObjectPoolNew, then applies damage. PlayerCollider and unlisted tags do
		/// nothing.
		/// </summary>
		private void attackIndication(RaycastHit hit){
		    Debug.Log("-----" + hit.collider.gameObject.tag + "-------"); 
		    if(hit.collider.gameObject.CompareTag("Player")){
				ObjectPoolNew.instance.PoolObject(this.gameObject);
				// A nonzero shield type routes the strike to SubtractShield instead of removing
				// the controller's damage from health.
				if( UserPrefs.currentShieldType != 0 ){
                    animalController.modeController.getMainPlayer().GetComponentInChildren<HealthManager>().SubtractShield();
                } else{
                    animalController.modeController.getMainPlayer().GetComponentInChildren<HealthManager>().subtractHealth_(animalController.damage);
                }
		        MenuManager.Instance.BloodAnimation(BloodSpritesEnum.BloodSprites.TOP,1.0f);
		    } else if(hit.collider.gameObject.CompareTag("FrontLeftCollider")){
				ObjectPoolNew.instance.PoolObject(this.gameObject);
				if( UserPrefs.currentShieldType != 0 ){
                    animalController.modeController.getMainPlayer().GetComponentInChildren<HealthManager>().SubtractShield();
                } else{
                    animalController.modeController.getMainPlayer().GetComponentInChildren<HealthManager>().subtractHealth_(animalController.damage);
                }
		        MenuManager.Instance.BloodAnimation(BloodSpritesEnum.BloodSprites.TOP_LEFT,1.0f);
		    } else if(hit.collider.gameObject.CompareTag("FrontRightCollider")){
				ObjectPoolNew.instance.PoolObject(this.gameObject);
				if( UserPrefs.currentShieldType != 0 ){
                    animalController.modeController.getMainPlayer().GetComponentInChildren<HealthManager>().SubtractShield();
                } else{
                    animalController.modeController.getMainPlayer().GetComponentInChildren<HealthManager>().subtractHealth_(animalController.damage);
                }
		        MenuManager.Instance.BloodAnimation(BloodSpritesEnum.BloodSprites.TOP_RIGHT,1.0f);
		    } else if(hit.collider.gameObject.CompareTag("BackCollider")) {
				ObjectPoolNew.instance.PoolObject(this.gameObject);
				if( UserPrefs.currentShieldType != 0 ){
                    animalController.modeController.getMainPlayer().GetComponentInChildren<HealthManager>().SubtractShield();
                } else{
                    animalController.modeController.getMainPlayer().GetComponentInChildren<HealthManager>().subtractHealth_(animalController.damage);
                }
		        MenuManager.Instance.BloodAnimation(BloodSpritesEnum.BloodSprites.BOTTOM,1.0f);
		    } else if(hit.collider.gameObject.CompareTag("BackLeftCollider")) {
				ObjectPoolNew.instance.PoolObject(this.gameObject);
				if( UserPrefs.currentShieldType != 0 ){
                    animalController.modeController.getMainPlayer().GetComponentInChildren<HealthManager>().SubtractShield();
                } else{
                    animalController.modeController.getMainPlayer().GetComponentInChildren<HealthManager>().subtractHealth_(animalController.damage);
                }
		        MenuManager.Instance.BloodAnimation(BloodSpritesEnum.BloodSprites.BOTTOM_LEFT,1.0f);
		    } else if(hit.collider.gameObject.CompareTag("BackRightCollider")) {
				ObjectPoolNew.instance.PoolObject(this.gameObject);
				if( UserPrefs.currentShieldType != 0 ){
                    animalController.modeController.getMainPlayer().GetComponentInChildren<HealthManager>().SubtractShield();
                } else{
                    animalController.modeController.getMainPlayer().GetComponentInChildren<HealthManager>().subtractHealth_(animalController.damage);
                }
		        MenuManager.Instance.BloodAnimation(BloodSpritesEnum.BloodSprites.BOTTOM_RIGHT,1.0f);
		    } else if(hit.collider.gameObject.CompareTag("LeftCollider")) {
				ObjectPoolNew.instance.PoolObject(this.gameObject);
				if( UserPrefs.currentShieldType != 0 ){
                    animalController.modeController.getMainPlayer().GetComponentInChildren<HealthManager>().SubtractShield();
                } else{
                    animalController.modeController.getMainPlayer().GetComponentInChildren<HealthManager>().subtractHealth_(animalController.damage);
                }
		        MenuManager.Instance.BloodAnimation(BloodSpritesEnum.BloodSprites.LEFT,1.0f);
		    } else if(hit.collider.gameObject.CompareTag("RightCollider")) {
				ObjectPoolNew.instance.PoolObject(this.gameObject);
				if( UserPrefs.currentShieldType != 0 ){
                    animalController.modeController.getMainPlayer().GetComponentInChildren<HealthManager>().SubtractShield();
                } else{
                    animalController.modeController.getMainPlayer().GetComponentInChildren<HealthManager>().subtractHealth_(animalController.damage);
                }
		        MenuManager.Instance.BloodAnimation(BloodSpritesEnum.BloodSprites.RIGHT,1.0f);
		    } else if(hit.collider.gameObject.CompareTag("PlayerCollider")){
		       // hit the wall, do nothing.
		    }
		}

		private void waitToChangeState(){
			state=AnimalEnums.States.RUN;
		}

}
