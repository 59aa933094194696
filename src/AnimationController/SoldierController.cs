/*
 * Update drives each soldier in a fixed order every frame: it checks arrival or the follow timer,
 * then sight, then whether a burst may start. The flags isRunning, isFiring and isDead, and the
 * times stayedSince and nextBurst, are the state these methods share. setDestination, arrive,
 * startFire, PauseFire, die and reposition are where they change. A burst is a chain of Invoke
 * calls that startFire schedules and that PauseFire or die cancels. The animator wrapper is built
 * on first use, so any method may play clips.
 */
using UnityEngine;
using CharacterAnimationController;

namespace AnimationController
{
	// A gunman (NavMeshAgent, Animator, a gunFlare outside its colliders; GunCS finds it on the root of
	// the collider tagged Body, or on the collider's own object). It registers with its MiniMission (set,
	// or read from an EnemySelfCreator or MiniMission above it), runs to the cover MiniMission gives it
	// and, after TIME_TO_FOLLOW_PLAYER seconds in one place, asks for cover nearer the player. While the
	// active player is within attackRange and in clear sight it fires bursts of enemy bullets. HIT costs
	// the current weapon's damage and asks MiniMission whether to take new cover (a stand-alone soldier
	// holds its place); HEADSHOT kills. A death counts a kill and goes back to MiniMission, which may
	// bring the soldier back through reposition.
	public class SoldierController : MonoBehaviour
	{
		/// <summary>
		/// Static, so one value in seconds holds for every soldier.
		/// </summary>
		public static float TIME_TO_FOLLOW_PLAYER = 20f;
		public bool isHighValueTarget;
		public bool isBackUpEnemy;
		public bool isStandAlone;
		public bool isRunning;
		public bool inRange;
		public bool isAttackEnabled = true;
		public bool isDetonatorDeath;
		public bool isDead;
		public float maxHealth = 100f;
		public float health;
		public float attackRange = 40f;
		public float runSpeed = 5f;
		public float walkSpeed = 1.5f;
		public float shotInterval = 0.4f;
		public int bulletsPerBurst = 5;
		public float burstPause = 3f;
		public EnemyBulletDamage bulletDamage = EnemyBulletDamage.MEDIUM;
		public Transform gunFlare;
		public MiniMission miniMission;
		public NavMeshAgent agent;
		Transform destination;
		string displayText;
		bool isFiring;
		bool isVisible = true;
		float nextBurst;
		float stayedSince;
		ModeController modeController;
		CharacterAnimator animator;

		public bool IsVisible
		{
			get { return isVisible; }
			// Setting true reactivates a backup soldier that Start deactivated; setting false only
			// records the value.
			set
			{
				isVisible = value;
				if (value && !gameObject.activeSelf) gameObject.SetActive(true);
			}
		}

		void Awake()
		{
			health = maxHealth;
			if (!agent) agent = GetComponent<NavMeshAgent>();
		}

		void Start()
		{
			modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
			// The marker's flags are OR-ed in, so a flag set on the soldier itself stays set. Its
			// mission and destination only fill empty fields, while its death text always replaces
			// displayText.
			EnemySelfCreator marker = GetComponentInParent<EnemySelfCreator>();
			if (marker)
			{
				isHighValueTarget |= marker.isHighValueTarget;
				isBackUpEnemy |= marker.isBackUpEnemy;
				if (!miniMission) miniMission = marker.minimission;
				if (!destination) destination = marker.preferedDestination;
				displayText = marker.TextToDisplayUponDeath;
			}
			if (!miniMission) miniMission = GetComponentInParent<MiniMission>();
			// Registration comes before the backup deactivation below, so MiniMission knows a
			// hidden backup soldier too.
			if (miniMission) miniMission.addEnemy(gameObject);
			stayedSince = Time.time;
			if (destination) setDestination(destination);
			else anim.play("Idle");
			if (isBackUpEnemy) gameObject.SetActive(false);
		}

		void Update()
		{
			if (isDead) return;
			if (!modeController) modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
			GameObject player = modeController ? modeController.getActivePlayer() : null;
			if (!player) return;
			if (isRunning)
			{
				// A missing destination leaves a zero vector, which counts as arrival, so
				// isRunning cannot stay set.
				Vector3 way = destination ? destination.position - transform.position : Vector3.zero;
				way.y = 0f;
				if (way.magnitude <= 1f) arrive();
			}
			else if (!isStandAlone && miniMission && Time.time >= stayedSince + TIME_TO_FOLLOW_PLAYER)
			{
				// The timer restarts before the request, so another move is asked for only after a
				// further full period.
				stayedSince = Time.time;
				setDestination(miniMission.getPlayerNearestDestination(this));
				animate(CharacterAnimationEnum.RUNANDATTACK);
			}
			// canSee also turns a standing soldier toward the player, so it runs every frame
			// whether or not a burst is due.
			inRange = canSee(player);
			// isFiring blocks a second burst while the first one's Invoke calls are pending.
			if (inRange && isAttackEnabled && !isFiring && Time.time >= nextBurst && !ModeController.isStoryModeActive)
			{
				animate(CharacterAnimationEnum.STARTFIRE);
			}
		}

		CharacterAnimator anim
		{
			get
			{
				if (animator == null) animator = new CharacterAnimator(GetComponentInChildren<Animator>());
				return animator;
			}
		}

		// Within attackRange it turns to the player, then needs a clear line from its gun.
		bool canSee(GameObject player)
		{
			Vector3 look = player.transform.position - transform.position;
			// Range is measured before the height is dropped, so a height difference counts toward
			// attackRange. The flattened vector keeps the soldier upright when it turns.
			if (look.magnitude > attackRange) return false;
			look.y = 0f;
			if (!isRunning && look != Vector3.zero) transform.rotation = Quaternion.LookRotation(look);
			RaycastHit hit;
			Vector3 eye = gunFlare ? gunFlare.position : transform.position;
			// Only the first collider on the line counts, and it must be tagged Player, so any
			// other collider in between blocks the shot.
			return Physics.Linecast(eye, player.transform.position, out hit) && hit.collider.CompareTag("Player");
		}

		void arrive()
		{
			isRunning = false;
			isAttackEnabled = true;
			stayedSince = Time.time;
			if (agent && agent.enabled) agent.ResetPath();
			anim.play("Idle");
		}

		public void setDestination(Transform target)
		{
			destination = target;
			if (!target) return;
			isRunning = true;
			if (agent && !isDead)
			{
				agent.enabled = true;
				agent.speed = runSpeed;
				agent.SetDestination(target.position);
			}
		}

		public Transform getDestination()
		{
			return destination;
		}

		public void reposition(GameObject spawnPoint)
		{
			// The NavMeshAgent that die disabled is turned back on only through setDestination, so
			// a soldier with no destination comes back with its agent off.
			transform.position = spawnPoint.transform.position;
			health = maxHealth;
			isDead = false;
			isFiring = false;
			stayedSince = Time.time;
			if (destination) setDestination(destination);
			anim.play("Run");
		}

		public void rotate(Transform target)
		{
			transform.rotation = target.rotation;
		}

		public void setDisplayText(string text)
		{
			displayText = text;
		}

		public void animate(CharacterAnimationEnum animation)
		{
			if (isDead) return;
			switch (animation)
			{
				case CharacterAnimationEnum.WALK: move(walkSpeed, "Walk"); break;
				case CharacterAnimationEnum.RUNANDATTACK: move(runSpeed, "Run"); break;
				case CharacterAnimationEnum.HIT: takeDamage(WeaponController.currentWeapon.Damage, false); break;
				// Passing the current health brings it to exactly zero, which the check in
				// takeDamage treats as a death.
				case CharacterAnimationEnum.HEADSHOT: takeDamage(health, true); break;
				case CharacterAnimationEnum.STARTFIRE: startFire(); break;
				case CharacterAnimationEnum.PAUSEFIRE: PauseFire(); break;
				case CharacterAnimationEnum.DRAG: anim.play("Drag"); break;
			}
		}

		void move(float speed, string clip)
		{
			if (agent) agent.speed = speed;
			anim.play(clip);
		}

		void takeDamage(float amount, bool isHeadShot)
		{
			// With health 100 and a weapon Damage of 30, three hits leave 10 and the fourth gives
			// -20 and a death. Health of exactly 0 also dies.
			health -= amount;
			if (health > 0f)
			{
				anim.doHit();
				if (miniMission && !isStandAlone) miniMission.shouldITakeCover(gameObject, destination, false);
				return;
			}
			// A detonator death is not counted as a head shot.
			if (isHeadShot && !isDetonatorDeath)
			{
				MissionManager.headShots++;
				if (HudControl_.Instance) HudControl_.Instance.ShowHeadShot();
			}
			die();
		}

		void die()
		{
			isDead = true;
			isRunning = false;
			isFiring = false;
			inRange = false;
			// With no argument this cancels every pending Invoke on this component, including the
			// queued PauseFire, so isFiring is cleared by hand above.
			CancelInvoke();
			if (agent) agent.enabled = false;
			anim.doDead(1f);
			MissionManager.IncrimentTotalKills();
			if (!string.IsNullOrEmpty(displayText)) MenuManager.Instance.showObjectiveComplete(displayText, false);
			if (miniMission) miniMission.removeEnemy(gameObject);
		}

		void startFire()
		{
			isFiring = true;
			anim.play("Firing");
			// With the defaults, shots fall at 0.4, 0.8, 1.2, 1.6 and 2.0 s and PauseFire at 2.4
			// s. Three seconds of burstPause then allow the next burst from 5.4 s.
			for (int i = 1; i <= bulletsPerBurst; i++) Invoke("fireBullet", shotInterval * i);
			Invoke("PauseFire", shotInterval * (bulletsPerBurst + 1));
		}

		public void PauseFire()
		{
			// A PAUSEFIRE sent mid-burst drops the shots still queued.
			CancelInvoke("fireBullet");
			isFiring = false;
			nextBurst = Time.time + burstPause;
			if (!isDead && !isRunning) anim.play("Idle");
		}

		void fireBullet()
		{
			GameObject player = modeController ? modeController.getActivePlayer() : null;
			// Queued shots still arrive after the player is gone or the soldier has died, so each
			// one checks again here.
			if (isDead || !player) return;
			Vector3 from = gunFlare ? gunFlare.position : transform.position;
			GameObject bullet = modeController.getEnemyBullet();
			bullet.transform.position = from;
			bullet.transform.rotation = Quaternion.LookRotation(player.transform.position - from);
			// setDamage arms the pooled bullet, so this shot can hurt the player, unlike a
			// player's tracer.
			bullet.GetComponent<Bullet>().setDamage(bulletDamage);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.ENEMYASSUALTFIRE1);
		}
	}
}
