using UnityEngine;

// The older (soldier) tutorial, still driven by GunCS, the briefing screens, the objectives and the
// practice targets next to tutorial.TutorialController. It keeps the current step and calls the gun's
// tutorial hooks by name: aiming at a practice target lets the gun fire at targets, aiming at an enemy
// lets it fire at enemies (in mission 1 only once the dinosaur tutorial asks for the shot). In mission 2
// it also takes the dinosaur tutorial on from the binoculars to the distance meter once the dinosaur
// has been seen through them.
public class TutorialControl : MonoBehaviour
{
	public enum TutorialState
	{
		WELCOME,
		TUTORIAL_LEVEL_2_WELCOME,
		TUTORIAL_LEVEL_3_WELCOME,
		MOVE_DOWNSTAIRS,
		MOVE_SUCCESSFUL,
		REMOVE_WALK_SPRITE,
		CAMERA_THIRD_TUTORIAL,
		AIM_SHOOTING_TARGET_SUCCESSFUL,
		FIRING_SHOOTING_TARGET,
		ENABLE_ENEMY,
		DISABLE_ENEMY,
		DONE
	}

	public static int lookAtNo;
	public static string textToShow;
	public TutorialState currentState;
	public Transform[] lookTargets;
	public float welcomeTime = 3f;
	static TutorialControl instance;
	bool isRunning;
	bool aimedTarget;
	bool aimedEnemy;
	GunCS gun;

	public static TutorialControl Instance
	{
		get
		{
			if (!instance) instance = FindObjectOfType(typeof(TutorialControl)) as TutorialControl;
			if (!instance) instance = new GameObject("TutorialControl").AddComponent<TutorialControl>();
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	public void SetState(TutorialState state)
	{
		currentState = state;
		isRunning = true;
		switch (state)
		{
			case TutorialState.WELCOME:
			case TutorialState.TUTORIAL_LEVEL_2_WELCOME:
			case TutorialState.TUTORIAL_LEVEL_3_WELCOME:
				Invoke("moveDownstairs", welcomeTime);
				break;
			case TutorialState.CAMERA_THIRD_TUTORIAL:
				lookAtTarget();
				break;
			case TutorialState.AIM_SHOOTING_TARGET_SUCCESSFUL:
				gunMessage("startFiringForTutorial");
				break;
			case TutorialState.ENABLE_ENEMY:
				gunMessage("startFireForEnemyForTutorial");
				break;
		}
	}

	void Update()
	{
		if (!isRunning || UserPrefs.isTutorialCompleted || !findGun()) return;
		RaycastHit hit = gun.GetHitInfo();
		tutorial.TutorialController dino = tutorial.TutorialController.Instance;
		string tag = hit.transform ? hit.collider.tag : string.Empty;
		bool onAnimal = tag == "Enemy" || tag == "Head" || tag == "Body";
		// Mission 2: the dinosaur found through the binoculars, then, once they are put down, the
		// distance meter lesson of the dinosaur tutorial.
		if (UserPrefs.currentMissionNo == 2 && dino)
		{
			if (dino.currentState == tutorial.Tuto_State.TURN_USE_BINOCULARS && dino.isBinoOpened && onAnimal)
			{
				dino.SetState(tutorial.Tuto_State.LOOK_DINOSAUR);
			}
			else if (dino.currentState == tutorial.Tuto_State.LOOK_DINOSAUR && !dino.isBinoOpened)
			{
				dino.SetState(tutorial.Tuto_State.LOCATE);
				dino.SetState(tutorial.Tuto_State.DISTANCE_TUTORIAL);
			}
		}
		if (!hit.transform) return;
		bool shotAsked = UserPrefs.currentMissionNo != 1 || !dino || dino.currentState >= tutorial.Tuto_State.TAKE_SHOT;
		if (!aimedTarget && tag == "ShootingTarget")
		{
			aimedTarget = true;
			gun.SendMessage("AimSuccessful");
		}
		else if (!aimedEnemy && shotAsked && onAnimal)
		{
			aimedEnemy = true;
			gun.SendMessage("AimEnemySuccessful");
		}
	}

	void moveDownstairs()
	{
		if (currentState <= TutorialState.TUTORIAL_LEVEL_3_WELCOME) SetState(TutorialState.MOVE_DOWNSTAIRS);
	}

	// lookAtNo 1 turns the player to lookTargets[0] (downstairs), 2 to lookTargets[1] (the enemy).
	void lookAtTarget()
	{
		DemoFppCharaCS chara = FindObjectOfType(typeof(DemoFppCharaCS)) as DemoFppCharaCS;
		if (!chara || lookTargets == null || lookAtNo < 1 || lookAtNo > lookTargets.Length || !lookTargets[lookAtNo - 1]) return;
		Vector3 way = lookTargets[lookAtNo - 1].position - chara.transform.position;
		chara.aimHorz = Quaternion.LookRotation(way).eulerAngles.y;
	}

	void gunMessage(string hook)
	{
		if (findGun()) gun.SendMessage(hook);
	}

	bool findGun()
	{
		if (!gun) gun = FindObjectOfType(typeof(GunCS)) as GunCS;
		return gun;
	}
}
