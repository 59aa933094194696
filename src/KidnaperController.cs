/*
 * Controls one enemy that shoots at the active player in timed bursts and loses health to the
 * player's weapon. Start counts it toward the mission's enemies to kill and sets its health to
 * 400. On each physics step, canAttack tests range and line of sight, and fire schedules a burst
 * through Invoke. pauseFire then either starts a drag, which moveBackAnimation carries out each
 * step, or an idle pause, and enAbleFiring allows the next burst.
 */
using UnityEngine;
using System.Collections;

public class KidnaperController : MonoBehaviour {
	
	private ModeController modeController;
	public bool inRange = false;
	
	public UISprite gunFlare;
	public Animator animController;
	
	public float Health = 0;
	
	private bool isReadyToAttack = false;
	
	/// <summary>
	/// Stays set for a whole burst plus the cool-down, so FixedUpdate cannot schedule a second
	/// burst until enAbleFiring clears it.
	/// </summary>
	private bool isFiring = false;
	
	private bool isDead = false;

	private bool isDrag = false;
	private float startY;

	/// <summary>
	/// Counts drag pauses. pauseFire plays a drag while this is 2 or less, so the first three
	/// bursts end in a drag and later ones in an idle pause.
	/// </summary>
	private int noOfIterations;
	private int noOfBullets = 5;
	private float shotInterval = 0.4f;
	
	private float interval = 4f;
	
	public float attackRange = 35 ; 
	
	public float speed = 0.005f;
	
	private int MAX_HEALTH = 400;
	
	void Start () {
	
		modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
		
		Health = MAX_HEALTH;
		
		MissionManager.currentMission.TotalEnemiesToKill ++;
		startY = transform.position.y;
		}
	
	void FixedUpdate () {

		if(!modeController) {	
			modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
		}

		isReadyToAttack = !isDead && canAttack();
		
		if(isReadyToAttack && !isFiring && !isDead)
			fire();

		if(isDrag)
			moveBackAnimation();
	}
	
	/// <summary>
	/// Also records inRange and, once the player is in range, turns the enemy toward the player
	/// before the line-of-sight test, so calling this check rotates the enemy.
	/// </summary>
	private bool canAttack() {
	
		float distance = Vector3.Distance(transform.position, modeController.getActivePlayer().transform.position);

		if(distance > attackRange) {
			
			inRange = false;
			return false;
		}

		inRange = true;
		
		lookAtTarget();

		RaycastHit hit;
		
		// The linecast starts at the gun flare. Only a first hit tagged Player allows an attack,
		// so any collider between them blocks firing.
		if(Physics.Linecast(gunFlare.transform.position, modeController.getActivePlayer().transform.position, out hit)) {
			
			

			if(hit.collider.gameObject.CompareTag("Player"))
				return true;
			else
				return false;
			
			
		}
		
		return false;
		
	}
	
	private void fire() {
		
		isFiring = true;
		
		this.animate(AnimationController.CharacterAnimationEnum.STARTFIRE);
		
		// With 5 bullets at 0.4 s spacing, this schedules 6 shots from 0.4 s to 2.4 s. pauseFire
		// also runs at 2.4 s, and firing is re-enabled 4 s later, at 6.4 s.
		for(int i = 1; i <= noOfBullets + 1; i ++) {
			
			Invoke("instantiateBullet", shotInterval * i);
			
			
		}

		transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

		Invoke("pauseFire", shotInterval * (noOfBullets + 1));
		
		Invoke("enAbleFiring",shotInterval *(noOfBullets + 1) + interval);
	}
	 
	private void lookAtTarget() {
	
		if(!modeController) {	
			modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
		}

		Quaternion targetedLook = Quaternion.LookRotation(modeController.getActivePlayer().transform.position - transform.position , Vector3.up);
		
		// Only the yaw of the look rotation is kept, so the enemy turns in place without tilting
		// toward a player above or below it.
		transform.rotation = Quaternion.Euler(new Vector3(0, targetedLook.eulerAngles.y, 0));
	}
	
	private void pauseFire() {
		// A pause that comes after death is dropped, so the body neither drags nor stands up.
		if(isDead) return;
		if(noOfIterations <= 2) {
			this.animate(AnimationController.CharacterAnimationEnum.DRAG);
		} else {
			this.animate(AnimationController.CharacterAnimationEnum.PAUSEFIRE);
		}
	}
	
	private void enAbleFiring() {
		
		isFiring = false;
	}
		
		
	private void instantiateBullet() {
		
		// Shots already queued by Invoke still arrive after death, and this check drops them.
		if(!isDead) {

			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.ENEMYASSUALTFIRE1);

			float offestRot = 0;

			GameObject bullet = modeController.getEnemyBullet();
			
			bullet.transform.rotation = Quaternion.Euler( new Vector3( transform.eulerAngles.x  , transform.eulerAngles.y + offestRot, transform.eulerAngles.z));
			
			bullet.transform.position = gunFlare.transform.position;
			
			bullet.GetComponent<Bullet>().setDamage(AnimationController.EnemyBulletDamage.HIGH);
	   }
	
	}

	public void doIdle() {
		
		animController.SetBool("Idle", true);
		animController.SetBool("Firing", false);
		animController.SetBool("Drag", false);
		animController.SetBool("Death", false);
	}

	public void doFiring() {

		animController.SetBool("Idle", false);
		animController.SetBool("Firing", true);
		animController.SetBool("Drag", false);
		animController.SetBool("Death", false);
	}

	public void doDrag() {
		
		animController.SetBool("Idle", false);
		animController.SetBool("Firing", false);
		animController.SetBool("Drag", true);
		animController.SetBool("Death", false);
	}

	public void doDeath() {
		
		isDead = true;

		MissionManager.currentMission.respawnRemainingEnemies();

		MissionManager.IncrimentTotalKills();

		// During the last-bullet animation state, the animator flags are left as they are, but the
		// kill is still counted.
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.LASTBULLETANIMATION) {
				
			animController.SetBool("Idle", false);
			animController.SetBool("Firing", false);
			animController.SetBool("Drag", false);
			animController.SetBool("Death", true);
		}
	}
	
	public void animate(AnimationController.CharacterAnimationEnum animation) {

		


		if(animation == AnimationController.CharacterAnimationEnum.ENEMYHIT) {
			
			// Each body hit removes the current weapon's Damage. For example, a weapon with 100
			// damage takes the starting 400 health to 0 in four hits.
			this.Health = this.Health - WeaponController.currentWeapon.Damage;
			
			// The !isDead guard keeps further hits on the body from counting another kill.
			if(Health <= 0 &&!isDead) {
				this.doDeath();
				this.isDrag = false;
			}

			
		}
		if(animation == AnimationController.CharacterAnimationEnum.HEADSHOT) {

			// Head shots count double, so that same weapon needs two.
			this.Health = this.Health - WeaponController.currentWeapon.Damage * 2;
			
			if(Health <= 0 && !isDead) {
				
				this.doDeath();
				this.isDrag = false;
			}
		}
		if(animation == AnimationController.CharacterAnimationEnum.STARTFIRE) {

			this.isDrag = false;

			this.doFiring();
		}
		if(animation == AnimationController.CharacterAnimationEnum.PAUSEFIRE) {

			this.doIdle();
			
		}

		if(animation == AnimationController.CharacterAnimationEnum.DRAG) {

			

			this.isDrag = true;

			this.doDrag();			
			
			this.noOfIterations++;
			
		}
	}

	public void moveBackAnimation() {

		// Moves speed units per physics step along the main camera's forward axis, then restores
		// startY so the body slides without rising or sinking.
		gameObject.transform.Translate(Vector3.forward * speed, Camera.main.transform);
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, startY,gameObject.transform.position.z);

	}

	public void LastDeath() {
		
		animController.SetBool("Idle", false);
		animController.SetBool("Firing", false);
		animController.SetBool("Drag", false);
		animController.SetBool("Death", true);
		
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.ENEMYDEATHSOUND);

		if(!MissionManager.currentMission.missionInfo.isCivilianRescueLevel) {

			StartCoroutine(WaitBeforeLevelCompletion());
		}
	}
	
	IEnumerator WaitBeforeLevelCompletion(){
		
		// Mission 1 waits 6 s before the success state, and other missions wait 1 s.
		if(UserPrefs.currentMissionNo == 1){
			yield return new WaitForSeconds(6f);
		} else{
			yield return new WaitForSeconds(1f);
		}

		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND, GameManager.GameState.LEVELCOMPLETE);

	}
}
