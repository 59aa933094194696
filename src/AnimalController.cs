using UnityEngine;
using AnimalEnums;
using CharacterAnimationController;

// On the root of each dinosaur prefab, next to its NavMeshAgent, AudioSource, Animator and AnimalHealth.
// Whenever State changes it adds and starts the state's component (Idle, MoveAround, Attack, Walk or
// Death), which then polls State and removes itself when State moves on. It tells MoveAround when the
// destination is reached. A carnivore attacks when the main player comes within alertRange, other
// animals flee; a shot makes it flee, or fight back when it is aggressive and the shooter is within
// bulletAlertRange. BulletHit applies the hits and the death.
public class AnimalController : MonoBehaviour
{
	public new Name name;
	public States State;
	public NavMeshAgent Agent;
	public Transform Destination;
	public MiniMission miniMission;
	public ModeController modeController;
	public AnimalHealth health;
	public AudioSource soundSource;
	public AudioClip attackSound;
	public AudioClip hitSound;
	public AudioClip deathSound;
	public AudioClip[] gruntSound;
	public Transform animalRaycastPoint;
	public GameObject activatorPoint;
	public GameObject targetPoint;
	public float runningSpeed = 6f;
	public float walkingSpeed = 2f;
	public float EnemyAttackDistance = 5f;
	public float damage = 10f;
	public float animationSpeed = 1f;
	public bool attackBytail;
	public bool isDead;
	public bool isTargetDino;
	public bool isOptionalDino;
	public bool isCarnivore;
	public bool attackWhenShot;
	public float alertRange = 25f;
	public float bulletAlertRange = 60f;
	public float arriveDistance = 1.5f;

	CharacterAnimator animator;
	States lastState;
	States startingState;
	float nextLook;
	static readonly string[] clips = { "Idle", "Walk", "Run", "Attack", "Hit", "Death", "Walk", "Run" };

	public ICharacterAnimationController AnimController { get { return anim(); } }

	void Awake()
	{
		if (!Agent) Agent = GetComponent<NavMeshAgent>();
		if (!soundSource) soundSource = GetComponent<AudioSource>();
		if (!health) health = GetComponent<AnimalHealth>();
		if (!health) health = gameObject.AddComponent<AnimalHealth>();
		if (gruntSound == null || gruntSound.Length < 2) gruntSound = new AudioClip[2];
	}

	void Start()
	{
		if (!modeController) modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
		startingState = State;
		enter(State);
	}

	void Update()
	{
		if (isDead) return;
		if (State != lastState) enter(State);
		// A chase stops within reach rather than on the player's spot.
		if (Agent) Agent.stoppingDistance = State == States.ATTACK ? EnemyAttackDistance * 0.9f : 0f;
		checkArrival();
		if (Time.time >= nextLook)
		{
			nextLook = Time.time + 0.5f;
			lookForPlayer();
		}
	}

	void enter(States state)
	{
		lastState = state;
		if (state != States.WALK && GetComponent<Walk>()) Destroy(GetComponent<Walk>());
		switch (state)
		{
			case States.IDLE: begin<Idle>(); break;
			case States.WANDER: begin<MoveAround>(); break;
			case States.ESCAPE: flee(); break;
			case States.ATTACK: begin<Attack>(); break;
			case States.WALK:
				if (!Destination && miniMission) Destination = miniMission.getEnemyDestination(this);
				if (Destination) begin<Walk>();
				else State = States.IDLE;
				break;
			case States.DEAD:
				isDead = true;
				begin<Death>();
				break;
		}
	}

	// A component still running from an earlier spell of the same state carries on instead.
	void begin<T>() where T : AnimalState
	{
		if (!GetComponent<T>()) gameObject.AddComponent<T>().execute(gameObject);
	}

	// Escaping picks a new destination at once, even in the middle of a walk.
	void flee()
	{
		MoveAround move = GetComponent<MoveAround>();
		bool moving = move;
		if (!moving) move = gameObject.AddComponent<MoveAround>();
		move.stateNo = 3;
		if (!moving) move.execute(gameObject);
	}

	void checkArrival()
	{
		if (!Destination || !Agent || !Agent.enabled) return;
		Vector3 way = Destination.position - transform.position;
		way.y = 0f;
		if (way.magnitude > arriveDistance) return;
		MoveAround move = GetComponent<MoveAround>();
		if (move && !move.isDestReached)
		{
			move.isDestReached = true;
			move.stateNo = 1;
			if (State == States.ESCAPE && playerDistance() > alertRange * 2f)
			{
				State = startingState == States.ESCAPE ? States.WANDER : startingState;
			}
		}
		else if (State == States.WALK)
		{
			State = States.IDLE;
		}
	}

	void lookForPlayer()
	{
		if (ModeController.isStoryModeActive || State == States.ATTACK) return;
		if (playerDistance() <= alertRange) State = isCarnivore ? States.ATTACK : States.ESCAPE;
	}

	float playerDistance()
	{
		if (!modeController) modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
		GameObject player = modeController ? modeController.getMainPlayer() : null;
		return player ? Vector3.Distance(transform.position, player.transform.position) : float.MaxValue;
	}

	CharacterAnimator anim()
	{
		if (animator == null) animator = new CharacterAnimator(GetComponentInChildren<Animator>());
		return animator;
	}

	public void animate(States state)
	{
		if (state == States.BULLETHIT) anim().doHit();
		else if (state == States.DEAD) anim().doDead(animationSpeed);
		else anim().play(clips[(int)state]);
	}

	public void setEscapeScenerio()
	{
		if (!isDead && State != States.ATTACK) State = States.ESCAPE;
	}

	public void isInBulletAlertRange()
	{
		if (!isDead && (isCarnivore || attackWhenShot) && playerDistance() <= bulletAlertRange) State = States.ATTACK;
	}
}
