/*
 * Runs a hitscan gun on each physics step. It casts a ray from the centre of the main camera's
 * view up to firingRang, adjusts the camera zoom, and switches the crosshair between greenTarget
 * and redTarget. Once a tagged target has stayed under the crosshair long enough, it sets
 * isFiring. FireBullet spends ammo at the rate set by shotInterval and calls HitTarget, which
 * picks impact effects, damage and tutorial reactions from the collider's tag and spawns a bullet
 * through instantiateBullet. Reload and reloadedSuccessfull are linked by Invoke, and isReloaded
 * blocks firing between them. Weapon stats are copied from WeaponController.currentWeapon in
 * Start.
 */
using UnityEngine;
using AnimationController;
using System;

[AddComponentMenu("ControlFreak-Demos-CS/GunCS")]

public class GunCS : MonoBehaviour {
	/// <summary>
	/// Minimum seconds between shots. Start replaces this default with the weapon's FireRate, and
	/// FireBullet compares it with Time.time - lastShotTime.
	/// </summary>
	private float shotInterval = 0.175f;
	public int bulletCapacity = 40;
	public int bulletCount = 40;
	public bool isAutoFire = true;

	/// <summary>
	/// Seconds a target must stay under the crosshair before auto-fire and the zoom flag start.
	/// </summary>
	private float delayForAimSetup = 0.15f;
	/// <summary>
	/// Seconds the ray must rest on a non-target collider before the aim timer restarts and the
	/// crosshair turns green.
	/// </summary>
	private float delayForAimUnset = 0.2f  ;
	/// <summary>
	/// False from Reload until reloadedSuccessfull runs. While it is false, FixedUpdate neither
	/// fires nor starts another reload.
	/// </summary>
	private bool isReloaded = true;
	public float firingRang = 30;
	

	public ParticleSystem shotParticles;
	public Transform hole;
	public AudioClip shotSound;
	public AudioClip emptySound;
	public AudioClip reloadSound;

	public Animator animator;

	private bool isFiring = false;
	private float lastShotTime;
	/// <summary>
	/// Set on each Enemy or Head hit. It is public static, so it can be read without a GunCS
	/// reference.
	/// </summary>
	public static bool isWeakPointHit;

	private bool unlimitedAmmo = false;
	public Transform projectileOrigin;
	public BulletCS bulletPrefab;
	public bool isThirdPerson = false;
	public static bool isFirstFire = true;
	public GameObject laser;
	public GameObject bullet;

	/// <summary>
	/// Latest raycast result, shared by FixedUpdate, HitTarget and GetHitInfo. It is refreshed
	/// every physics step while firing and at most every 0.3 s otherwise.
	/// </summary>
	private RaycastHit hit;
	/// <summary>
	/// Copy of the last Enemy or Head hit, kept so LastAnimationHit can still use it after later
	/// raycasts overwrite hit.
	/// </summary>
	private RaycastHit hitTransformRef;

	private float delayCurrentTime = 0;
	private float delayCurrentTimeAimUnse = 0;
	private float LastTimeToRayCast =0;
	private GameObject playerFirst{get; set;}
	
	private bool isReadyToFire = false;
	
	private Camera camera;
	private GUITexture targetGuiTexture;
	public Texture greenTarget;
	public Texture redTarget;

	/// <summary>
	/// Checked only while the tutorial is unfinished. Start clears it, and the tutorial callbacks
	/// below set it back to true.
	/// </summary>
	private bool canFire {get; set;}
	private bool targetComplete = false;
	private bool aimColorChangeCompleted = false;

	private bool isZoomEnabled = false;
	
	private ModeController modeController;

	/// <summary>
	/// Damage of the latest Enemy or Head hit, written by setDistanceBaseDamage.
	/// </summary>
	public static float DISTANCE_BASE_GUN_DAMAGE;

	// Use this for initialization
	void Start () {

		playerFirst 	=  GameObject.Find("PLAYER_first");
		// Firing stays blocked in an unfinished tutorial while the mission number is below 2.
		if(UserPrefs.isTutorialCompleted == false && UserPrefs.currentMissionNo < 2 )
		{
			canFire = false;
		}else
		{
			canFire = true;
		}
		isFiring = false;
		camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		bulletCount 	= WeaponController.currentWeapon.AmmoCapacity;
		shotInterval 	= WeaponController.currentWeapon.FireRate ;
		// The ray reaches three times FireRange, but damage starts dropping beyond FireRange
		// itself. Hits between one and three times the range therefore deal reduced damage.
		firingRang 		= WeaponController.currentWeapon.FireRange * 3;
		
		targetGuiTexture 	=  GameObject.FindGameObjectWithTag("Target").GetComponent<GUITexture>();
		shotSound = WeaponController.selectedShotSound ;
		targetComplete = false;
		aimColorChangeCompleted = false;
		
		displayBulletsCount(WeaponController.currentWeapon.AmmoCapacity, bulletCount);

		modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
	
	}



	void FixedUpdate () {
		// Outside GAMEPLAY only the Fire animation flag is cleared, so aiming, firing and
		// reloading all pause.
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
		{
			animator.SetBool("Fire", false);
			return;
		}
		// Normally the field of view jumps to the binocular value or eases back up by 1 degree per
		// step towards the default. Once LastBullet is set and the objective is done, it narrows
		// by 2 degrees per step and stops once it is 15 or less.
		if(!MissionManager.LastBullet)
		{
			if(UserPrefs.isBinocolarZoomEnabled)
			{
				camera.fieldOfView = UserPrefs.BinocolarZoomValue;
			}else
			{
				float zoomVal = camera.fieldOfView;
				if(zoomVal < UserPrefs.PlayerDefaultZoomValue)
				{
					zoomVal = zoomVal+1;
				}
				camera.fieldOfView = zoomVal;
			}
		}else if(MissionManager.currentMission.IsObjectiveAciveDone)
		{
			float zoomVal = camera.fieldOfView;
			if(zoomVal>15)
			{
				zoomVal = zoomVal-2;
			}
			camera.fieldOfView = zoomVal;
		}		
		if(!isFiring)
		{
			// While not firing, the raycast is throttled to once every 0.3 s.
			if(Time.time >= LastTimeToRayCast + (0.3f))
			{
				LastTimeToRayCast = Time.time;
				Ray ray = camera.ViewportPointToRay(new Vector3(0.5F, 0.5F, 0));
				// Resetting hit first means a miss leaves hit.transform null, which the checks
				// below treat as nothing aimed at.
				hit = new RaycastHit();
				Physics.Raycast(ray, out hit, firingRang); 
			}
		}else
		{
			Ray ray = camera.ViewportPointToRay(new Vector3(0.5F, 0.5F, 0));
			hit = new RaycastHit();
			Physics.Raycast(ray, out hit, firingRang); 
		}
		// Three outcomes: a collider without any of the four target tags, a tagged target, or no
		// collider at all.
		if(hit.transform && !hit.collider.gameObject.CompareTag("ShootingTarget") 
		                  && !hit.collider.gameObject.CompareTag("Enemy") 
		                  && !hit.collider.gameObject.CompareTag("Head") 
		                  && !hit.collider.gameObject.CompareTag("Body") )
		{
			// On a non-target, the aim timer is reset only after delayForAimUnset has built up.
			// isFiring is not changed here.
			delayCurrentTimeAimUnse += Time.deltaTime;
			if(delayCurrentTimeAimUnse >= delayForAimUnset)
			{
				delayCurrentTime = 0;
				targetGuiTexture.texture = greenTarget;
			}
		}else if(hit.transform && (hit.collider.gameObject.CompareTag("ShootingTarget") || hit.collider.gameObject.CompareTag("Enemy") || hit.collider.gameObject.CompareTag("Head") || hit.collider.gameObject.CompareTag("Body") ))
		{	
			if(tutorial.TutorialController.Instance.currentState == tutorial.Tuto_State.SWIPE_TO_ROTATE)
			{
				tutorial.TutorialController.Instance.SetState(tutorial.Tuto_State.TAKE_SHOT);
			}
			delayCurrentTimeAimUnse = 0;
			delayCurrentTime += Time.deltaTime;
			targetGuiTexture.texture = redTarget;
			// After the hold time, auto-fire and zoom start. During the tutorial this also needs
			// canFire, and without it auto-fire stays off.
			if(delayCurrentTime >= delayForAimSetup)
			{
				if(UserPrefs.isTutorialCompleted)
				{
					if(UserPrefs.isAutoFire)
					{
						isFiring = true;
					}
					isZoomEnabled = true;
				}else
				{
					if(canFire)
					{
						if(UserPrefs.isAutoFire)
						{
							isFiring = true;
						}
						isZoomEnabled = true;
					}else
					{
						if(UserPrefs.isAutoFire)
						{
							isFiring = false;
						}
					}
				}
			}
		}else if(hit.transform == null && UserPrefs.isAutoFire)
		{
			isFiring = false;
			isZoomEnabled = false;
			targetGuiTexture.texture = greenTarget;
		}

		// LastBullet suppresses firing here. When not firing, a raised Fire flag is lowered.
		if(isFiring && isReloaded && !MissionManager.LastBullet)
		{
			FireBullet();
		}else if(animator.GetBool("Fire") && !isFiring)
		{
			animator.SetBool("Fire", false);
		}
		
		// An empty magazine starts a reload whether or not the gun is firing.
		if(isReloaded==true && bulletCount<=0)
		{
			Reload();
		}
	}

	public RaycastHit GetHitInfo()
	{
		return hit;
	}
	public void SetTriggerState(bool fire)
	{
	
	}

	/// <summary>
	/// Sets isFiring directly, and FixedUpdate fires on its following steps. A clean miss resets it
	/// only when auto-fire is on.
	/// </summary>
	public void manualFire(bool fire)
	{
		isFiring = fire;
	}

	void stopFiringForTutorial()
    {
        canFire = true;
        TutorialControl.Instance.SetState(TutorialControl.TutorialState.DONE);
        // Invoke takes the method name as a string, so the compiler does not catch a rename of
        // startFireForEnemyForTutorial.
        Invoke("startFireForEnemyForTutorial",10);
    }
    
    void AimSuccessful()
    {
        	if(TutorialControl.Instance.currentState != TutorialControl.TutorialState.AIM_SHOOTING_TARGET_SUCCESSFUL)
        	{
        		TutorialControl.Instance.SetState(TutorialControl.TutorialState.AIM_SHOOTING_TARGET_SUCCESSFUL);
        	}
    }
	void AimEnemySuccessful()
    {
        Debug.Log("AimEnemySuccessful............... ENABLE_ENEMY");
        TutorialControl.Instance.SetState(TutorialControl.TutorialState.ENABLE_ENEMY);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Mission" + UserPrefs.currentMissionNo + ":Fired");
    }
    void startFireForEnemyForTutorial()
    {
        canFire = true;
    }
    void startFiringForTutorial()
    {
        TutorialControl.Instance.SetState(TutorialControl.TutorialState.FIRING_SHOOTING_TARGET);
        canFire = true;
    }

	/// <summary>
	/// Lowers Fire and raises Reload on the animator, then schedules reloadedSuccessfull after the
	/// weapon's ReloadSpeed seconds. The sound plays only when an AudioSource and reloadSound exist
	/// and sound is enabled.
	/// </summary>
	public void Reload() {
		
		isReloaded=false;
					
		animator.SetBool("Fire", false);
		animator.SetBool("Reload", true);
		
		Invoke("reloadedSuccessfull",WeaponController.currentWeapon.ReloadSpeed);
		if(gameObject.GetComponent<AudioSource>()!=null && reloadSound!= null )
		{			
			gameObject.GetComponent<AudioSource>().loop = false;
			if(UserPrefs.isSoundEnabled)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(reloadSound);
			}
		}
	}
	
	/// <summary>
	/// Lifts the ActivePlayer object by 1.5 units and starts a normal reload 0.2 s later.
	/// </summary>
	public void StartAinm()
	{
		GameObject player = GameObject.FindGameObjectWithTag("ActivePlayer");
		if(player)	
		{
			player.transform.position = new  Vector3(player.transform.position.x, player.transform.position.y + 1.5f, player.transform.position.z);			
		}
		Invoke("Reload",0.2f);
	}

	private void reloadedSuccessfull() 
	{
		// Starting below zero lengthens the next aim wait: 0.25 + 0.15 gives 0.4 s before
		// auto-fire resumes.
		delayCurrentTime = -0.25f;
		isFiring = false;
		
		animator.SetBool("Reload", false);
		isReloaded = true;
		bulletCount = WeaponController.currentWeapon.AmmoCapacity;
		displayBulletsCount(WeaponController.currentWeapon.AmmoCapacity,bulletCount);
	}
	
	private void FireBullet() {		
        // Example: a FireRate of 0.175 allows at most one shot every 0.175 s. Because Time.time
        // advances in fixed steps here, the actual spacing rounds up to whole physics steps.
        if (Time.time - lastShotTime >= shotInterval) {
            lastShotTime 		= Time.time;

            if (unlimitedAmmo || bulletCount > 0) {
                if (!unlimitedAmmo) {
                    bulletCount--;			
                }
				animator.SetBool("Fire", true);
               	HitTarget();               	
            }else if(isReloaded==true && bulletCount<=0)
			{				
				Reload();
			}
			
		}else
		{
			// Between shots the Fire flag drops, so the animator sees it toggle for each shot.
			animator.SetBool("Fire", false);
		}

		// The HUD ammo count is refreshed on every call, even when no shot fired.
		displayBulletsCount(WeaponController.currentWeapon.AmmoCapacity, bulletCount);
    }	

	public void HitTarget()
	{
		if(isFirstFire)
		{
			isFirstFire = false;
		}
	
		
		// With no collider hit, a bullet is still spawned in manual-fire mode, but not with
		// auto-fire.
		if(hit.transform != null) {
		
		
			Debug.Log("tag: " + hit.collider.tag + " name: " + hit.collider.name);
			UserPrefs.hitRaycastPoint = hit.point;
			if(hit.collider.transform.tag=="Body")
			{
				// Tries the root object first, then the hit object itself, for SoldierController
				// and again for KidnaperController.
				if(hit.transform.root.GetComponent<SoldierController>() != null)
				{
					hit.transform.root.GetComponent<SoldierController>().animate(CharacterAnimationEnum.HIT);
				}else if(hit.transform.GetComponent<SoldierController>() != null)
				{
					hit.transform.GetComponent<SoldierController>().animate(CharacterAnimationEnum.HIT);
				}
				if(hit.transform.root.GetComponent<KidnaperController>() != null)
				{
					hit.transform.root.GetComponent<KidnaperController>().animate(CharacterAnimationEnum.HIT);
				}else if(hit.transform.GetComponent<KidnaperController>() != null)
				{
					hit.transform.GetComponent<KidnaperController>().animate(CharacterAnimationEnum.HIT);
				}
				// During LASTBULLETANIMATION an extra camera bullet is loaded from Resources and
				// placed at the weapon pivot.
				if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.LASTBULLETANIMATION)
				{
					Instantiate(Resources.Load("BulletWithCamera"), WeaponController.mainPivotPoint.position, WeaponController.mainPivotPoint.rotation);
				}
				instantiateBullet();
				if(playerFirst == null)
				{
					playerFirst =  GameObject.Find("PLAYER_first");
				}
				Quaternion playerRotation = playerFirst.transform.rotation; 
				// The flesh impact uses the player's rotation with its yaw negated.
				Instantiate(Resources.Load("effects/impactFlesh"), hit.point,  Quaternion.Euler(playerRotation.eulerAngles.x, -playerRotation.eulerAngles.y, playerRotation.eulerAngles.z));
				MissionManager.IncrimentTotalHits();
				
				

			}else if (hit.collider.transform.tag=="ShootingTarget")
			{
				instantiateBullet();			
				Instantiate(Resources.Load("effects/impactGlass"), hit.point,  Quaternion.Euler(180, 0, 0));
				if(hit.transform.GetComponentInParent<DetonatorController>()!= null)
				{
					hit.transform.GetComponentInParent<DetonatorController>().WaitBeforExplode();
				}
				// A Rigidbody on the target is handed to physics and pushed along the gun's
				// forward axis with a force of half its mass.
				if(hit.transform.gameObject.GetComponent<Rigidbody>())
				{
					hit.transform.gameObject.GetComponent<Rigidbody>().isKinematic = false;
					hit.transform.gameObject.GetComponent<Rigidbody>().useGravity = true;
					hit.transform.gameObject.GetComponent<Rigidbody>().AddForceAtPosition( (hit.transform.gameObject.GetComponent<Rigidbody>().mass/2) * transform.forward  , hit.point);
	
				}
				// In mission 1, count is shared with the Enemy branch. From the fourth hit on, a
				// target without a Rigidbody gets one, is pushed with five times its mass, and is
				// untagged so the crosshair stops treating it as a target.
				if(UserPrefs.currentMissionNo == 1)
				{
					count += 1;
					if(count > 3)
					{
						if(!hit.transform.gameObject.GetComponent<Rigidbody>())
						{ 
							hit.transform.gameObject.AddComponent<Rigidbody>();
							hit.transform.gameObject.GetComponent<Rigidbody>().isKinematic = false;
							hit.transform.gameObject.GetComponent<Rigidbody>().useGravity = true;
							hit.transform.gameObject.GetComponent<Rigidbody>().AddForceAtPosition( (hit.transform.gameObject.GetComponent<Rigidbody>().mass * 5) * transform.forward  , hit.point);
							if(hit.transform.GetComponent<TutorialTargetController>() != null)
							{
								hit.transform.GetComponent<TutorialTargetController>().gotHit(true);
							}
							
							count = 0;
							hit.transform.gameObject.tag = "Untagged";
							
						}
						
					}
					if(hit.transform.GetComponent<TutorialTargetController>() != null)
					{
						hit.transform.GetComponent<TutorialTargetController>().gotHit(true);
					}
				}


			}else if (hit.collider.transform.tag=="Enemy" || hit.collider.transform.CompareTag("Head"))
			{
				Quaternion playerRotation = GameObject.Find("PLAYER_first").transform.rotation; 

				hitTransformRef = hit;
				MissionManager.IncrimentTotalHits();
				if(hit.collider.transform.CompareTag("Head"))
				{
					MissionManager.headShots++;
				}

				// Range(0,100) with ints yields 0 to 99, so values 61 to 99 give a weak-point hit
				// 39 times in 100. Mission 1 always forces it on.
				int randomVal 	=	 UnityEngine.Random.Range(0,100);
				if(randomVal>60)
				{
					isWeakPointHit = true;
				}else
				{
					isWeakPointHit = false;
				}

				if(UserPrefs.currentMissionNo == 1)
				{
					isWeakPointHit = true;
				}
				// The blood effect object is chosen by modeController from the hit distance.
				GameObject bloodEffect = modeController.getBloodEffect(hit.distance);

				if(bloodEffect != null)
				{
					bloodEffect.transform.rotation =  Quaternion.Euler(playerRotation.eulerAngles.x, -playerRotation.eulerAngles.y, playerRotation.eulerAngles.z);
					bloodEffect.transform.position = hit.point;
				}
				// Runs before BulletHit is added and executed, so DISTANCE_BASE_GUN_DAMAGE already
				// holds this hit's value at that point.
				setDistanceBaseDamage(hit.distance, isWeakPointHit);
				if(hit.transform.root.GetComponent<AnimalController>() != null)
				{
					hit.transform.root.GetComponent<AnimalController>().gameObject.AddComponent<BulletHit>();
					hit.transform.root.GetComponent<AnimalController>().gameObject.GetComponent<BulletHit>().execute( hit.transform.root.GetComponent<AnimalController>().gameObject);

				}else if (hit.transform.GetComponent<AnimalController>() != null)
				{
					hit.transform.GetComponent<AnimalController>().gameObject.AddComponent<BulletHit>();
					hit.transform.GetComponent<AnimalController>().gameObject.GetComponent<BulletHit>().execute( hit.transform.GetComponent<AnimalController>().gameObject);

				}
                if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() ==
                    GameManager.GameState.LASTBULLETANIMATION) {
                    Instantiate(Resources.Load("BulletWithCamera"),
                        WeaponController.mainPivotPoint.position, WeaponController.mainPivotPoint.rotation);
                }
				instantiateBullet();

				if(UserPrefs.currentMissionNo == 1)
				{
					count += 1;
					if(count > 3)
					{
						if(!hit.transform.gameObject.GetComponent<Rigidbody>())
						{ 
							if(hit.transform.GetComponent<TutorialTargetController>() != null)
							{
								hit.transform.GetComponent<TutorialTargetController>().gotHit(true);
							}
							
							count = 0;
							hit.transform.gameObject.tag = "Untagged";
							
						}
						
					}
					if(hit.transform.GetComponent<TutorialTargetController>() != null)
					{
						hit.transform.GetComponent<TutorialTargetController>().gotHit(true);
					}
				}

			}else if (hit.collider.transform.tag=="Enemy_")
			{								
				// Enemy_ hits spawn the bullet prefab at the laser's transform instead of using
				// the pivot.
				Instantiate(bullet, laser.transform.position, laser.transform.rotation);
			
				Instantiate(Resources.Load("effects/impactFlesh"), hit.point,  Quaternion.Euler(-90, 0, 0));
                if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() ==
                    GameManager.GameState.LASTBULLETANIMATION) {
                    Instantiate(Resources.Load("BulletWithCamera"),
                        WeaponController.mainPivotPoint.position, WeaponController.mainPivotPoint.rotation);
                }
				instantiateBullet();

			}else if (hit.collider.transform.tag=="GroundOrWall"){
				Instantiate(Resources.Load("effects/impactWood"), hit.point,  Quaternion.Euler(180, 0, 0));
				// Ground and metal hits also leave a hole decal at the hit point.
				Instantiate(hole, hit.point, Quaternion.Euler(180,0,0));
				instantiateBullet();
			}else if (hit.collider.transform.tag=="Metal"){
				Instantiate(Resources.Load("effects/impactMetal"), hit.point,  Quaternion.Euler(180, 0, 0));
				Instantiate(hole, hit.point, Quaternion.Euler(180,0,0));
				instantiateBullet();
			}else{
				instantiateBullet();
			}	

			
		
		}else if(!UserPrefs.isAutoFire)
		{
			instantiateBullet();
		}
	}
	int count = 0;

	/// <summary>
	/// Gets a bullet object from modeController and places it at the weapon pivot. It also moves
	/// and plays the muzzle particles and plays the shot sound, at half pitch while LastBullet is
	/// set.
	/// </summary>
	void instantiateBullet() 
	{

		GameObject bullet = modeController.getEnemyBullet();
		
		bullet.transform.rotation =  WeaponController.mainPivotPoint.rotation;
		bullet.transform.position =  WeaponController.mainPivotPoint.position;
		
		if(shotParticles != null)
		{
			shotParticles.transform.position = WeaponController.mainPivotPoint.position;
			shotParticles.Play();
			// The fire light is switched only when shotParticles is assigned.
			if(fireLight)
			{
				fireLight.GetComponent<FireLightControl>().switchLightOn();	
			}
		}
		if(gameObject.GetComponent<AudioSource>()!=null && shotSound!= null)
		{

			gameObject.GetComponent<AudioSource>().loop = false;
			if(MissionManager.LastBullet)
			{
				gameObject.GetComponent<AudioSource>().pitch = 0.5f;

			}else
			{
				gameObject.GetComponent<AudioSource>().pitch = 1;

			}
			if(UserPrefs.isSoundEnabled)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(shotSound);
			}
			
		}
	}
	
	public Light fireLight;
	public void displayBulletsCount(int totalBullets, int remainingBullets)
	{
		SingeltonBase<MenuManager>.Instance.updateBulletCountText(totalBullets, remainingBullets);
	}

	

	/// <summary>
	/// Replays the final death on the animal stored in hitTransformRef, trying its root first and
	/// then the hit object, and repositions a blood effect at the stored point.
	/// </summary>
	public void LastAnimationHit()
	{
		if(hitTransformRef.transform.root.GetComponent<AnimalController>() != null && hitTransformRef.transform.root.GetComponent<AnimalController>().gameObject.GetComponent<BulletHit>() != null)
		{
			hitTransformRef.transform.root.GetComponent<AnimalController>().gameObject.GetComponent<BulletHit>().LastDeath();
			
		}else if (hitTransformRef.transform.GetComponent<AnimalController>().gameObject.GetComponent<BulletHit>() != null)
		{
			hitTransformRef.transform.GetComponent<AnimalController>().gameObject.GetComponent<BulletHit>().LastDeath();
		}

		GameObject bloodEffect = modeController.getBloodEffect(hitTransformRef.distance);
		
		
		
		if(bloodEffect != null)
		{
			bloodEffect.transform.rotation =  Quaternion.Euler(playerFirst.transform.eulerAngles.x ,-playerFirst.transform.eulerAngles.y,playerFirst.transform.eulerAngles.z);
			bloodEffect.transform.position = hitTransformRef.point;
		}
	}

	/// <summary>
	/// Full Damage up to FireRange, then linear falloff of 1% of Damage per unit beyond it.
	/// Example: Damage 100, FireRange 50, distance 120 gives 100 - 0.7 × 100 = 30. A weak point
	/// adds 50, for 80. The base drops below zero beyond FireRange + 100.
	/// </summary>
	public void setDistanceBaseDamage(float distance, bool isWeakPointHit)
	{
		float TARGET_DISTANCE_HIGH = WeaponController.currentWeapon.FireRange;

    	if(distance <= WeaponController.currentWeapon.FireRange) {
    		DISTANCE_BASE_GUN_DAMAGE = WeaponController.currentWeapon.Damage;
    	}else {
    		DISTANCE_BASE_GUN_DAMAGE = WeaponController.currentWeapon.Damage - ((distance-WeaponController.currentWeapon.FireRange) / 100) * WeaponController.currentWeapon.Damage;;
    	}
    	if(isWeakPointHit)
		{
			DISTANCE_BASE_GUN_DAMAGE =   DISTANCE_BASE_GUN_DAMAGE + (WeaponController.currentWeapon.Damage * 0.5f);
		}
		
		Debug.Log("Gun Damage " + DISTANCE_BASE_GUN_DAMAGE );
	}

}
