using System.Linq;
using AnimationController;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

/// Gameplay, played as the start plays a mission: from the missions screen through the
/// loading screen and the briefing, then aimed with look and fired with the fire button.
public class GameplayTests : MenuTest
{
	// ---------- helpers ----------

	/// Unlocks mission n of Dust Day (as a won mission before it would) and plays it from the missions
	/// screen up to the briefing.
	static void Load(int mission)
	{
		if (!MissionScreenStatus.LevelIsUnlocked(mission, 0)) UserPrefs.unlockedLevels[0, UserPrefs.unlockedLevelsCount[0]++] = mission;
		Do("tap MissionsBtn", "tap Env1", "tap " + mission, "tap missionPlayBtn");
	}

	/// Loads mission n, taps the briefing away and ends the objective fly-over with BEGIN.
	static void Play(int mission)
	{
		Load(mission);
		Begin();
	}

	/// Taps the briefing once it takes taps, and BEGIN where the mission shows its targets first.
	static void Begin()
	{
		Do("wait 1.5", "tap tapBtn");
		if (Active("beginBtn")) Do("tap beginBtn");
	}

	/// The same mission again from its start, as RETRY reloads it.
	static void Replay()
	{
		Application.LoadLevel(Application.loadedLevelName);
		Begin();
	}

	static void Equip(int weapon)
	{
		WeaponController.UnlockWeapon(weapon);
		UserPrefs.selectedWeapons[0] = weapon;
	}

	static GunCS Gun { get { return Object.FindObjectOfType<GunCS>(); } }
	static float Health { get { return UserPrefs.health; } }
	static AnimalController Animal(string name) { return Object.FindObjectsOfType<AnimalController>().First(a => a.gameObject.name.StartsWith(name)); }
	static MissionManager Mission { get { return Object.FindObjectOfType<MissionManager>(); } }
	static CurrentMission Current { get { return MissionManager.currentMission; } }

	/// Turns the view onto a point as a swipe would (look YAW PITCH, pitch down positive).
	static void AimAt(Vector3 point)
	{
		Vector3 d = point - Camera.main.transform.position;
		float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
		float pitch = -Mathf.Atan2(d.y, new Vector2(d.x, d.z).magnitude) * Mathf.Rad2Deg;
		Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "look {0} {1}", yaw, pitch));
	}

	static void AimAt(Component target) { AimAt(target.GetComponent<Collider>().bounds.center); }

	/// One shot: the fire button held for 0.1 s, less than any gun's shot interval.
	static void Shoot()
	{
		Press(true);
		Press(false);
	}

	/// The fire button pressed or released as press/release send it, then 0.1 s of play.
	static void Press(bool down)
	{
		GameObject.Find("fireBtn").SendMessage("OnPress", down, SendMessageOptions.DontRequireReceiver);
		Host.Run(0.1f);
	}

	/// Holds the fire button until the condition holds (or the seconds run out).
	static void FireUntil(System.Func<bool> done, float seconds)
	{
		Program.Do("press fireBtn");
		for (float t = 0; t < seconds && !done(); t += 0.1f) Host.Run(0.1f);
		Program.Do("release fireBtn");
	}

	static void WaitUntil(System.Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += 0.1f) Host.Run(0.1f);
	}

	// ---------- Level start ----------

	[Fact]
	public void LevelStart_LoadingScreenThenHud_FullHealth_LoadedGun_TimerSet()
	{
		UserPrefs.health = 40;
		Load(3);
		Assert.Equal("Enviornment01", Application.loadedLevelName);
		Assert.Equal(State.LOADING, State);
		Assert.True(Active("LoadingScreen"));
		Assert.False(Active("HudNew/hud"));

		Do("wait 1");
		Assert.False(Active("LoadingScreen"));
		Assert.True(Active("HudNew/hud"));
		Assert.Equal(100f, Health);
		Assert.Equal(1f, Get<UISprite>("healthBar").fillAmount);
		Assert.Equal(8, Gun.bulletCount);
		Assert.Equal("8 / 8", Label("bulletsLabel"));
		Assert.Equal("04:45", Label("timerLabel"));
		Assert.Equal("0 / 1", Label("enemiesLabel"));
		Assert.Equal("2", Label("healthKitLabel"));
		Assert.Empty(Exceptions);
	}

	// ---------- Briefing and objective fly-over ----------

	[Fact]
	public void Briefing_TapStartsPlay_ObjectiveFlyOver_BeginGivesControl()
	{
		Load(3);
		Assert.False(Active("tapBtn"));
		Assert.False(Object.FindObjectOfType<DemoFppGameCS>().enabled);
		Do("wait 1.5");
		Assert.True(Active("tapBtn"));
		Assert.Equal("Hunt down 1 Velociraptor before the time runs out.", Label("missionLabel"));

		// The camera flies to the target while BEGIN is offered and the crosshair is hidden.
		GameObject flyOver = GameObject.Find("ObjectiveCamera");
		Assert.NotNull(flyOver);
		Transform target = Animal("Velociraptor").targetPoint.transform;
		Assert.Equal(target, flyOver.GetComponent<SmoothFollowCSharp>().target);
		Assert.True(Vector3.Distance(flyOver.transform.position, target.position) < 20f);
		Assert.Equal("BEGIN", Label("beginLabel"));
		Assert.False(Get<GUITexture>("crosshair").enabled);
		Assert.True(UserPrefs.isPlayerMovementDisabled);

		// The clock waits for the tap.
		Do("wait 1");
		Assert.Equal("04:45", Label("timerLabel"));
		Do("tap tapBtn", "wait 1.2");
		Assert.Equal(State.GAMEPLAY, State);
		Assert.Null(Screen("MissionStart"));
		Assert.True(Object.FindObjectOfType<DemoFppGameCS>().enabled);
		Assert.Equal("04:43", Label("timerLabel"));

		Do("tap beginBtn");
		Assert.False(Active("ObjectiveCamera"));
		Assert.False(Active("beginBtn"));
		Assert.True(Get<GUITexture>("crosshair").enabled);
		Assert.False(UserPrefs.isPlayerMovementDisabled);
		Assert.True(Camera.main.enabled);
		Assert.Empty(Exceptions);
	}

	// ---------- Animals ----------

	[Fact]
	public void Animals_SpawnedAtMarkers_CountedAsTargets_IdleAndWander_DieWhenKilled()
	{
		Equip(6);
		Play(4);
		AnimalController comp = Animal("Compsognathus"), diplo = Animal("Diplodocus");
		Assert.Equal(new Vector3(-10.3f, 0, 28.2f), comp.transform.position);
		Assert.Equal(AnimalEnums.Name.Diplodocus, diplo.name);
		Assert.Equal(2, Current.TotalEnemiesToKill);
		Assert.Equal("0 / 2", Label("enemiesLabel"));
		MiniMission area = Object.FindObjectOfType<MiniMission>();
		Assert.Equal(2, area.getObjectiveList().Count);
		Assert.Equal(2, area.enemyVisibleList.Count);

		// A wanderer rests 4.5 s between walks.
		Vector3 from = diplo.transform.position;
		Do("wait 5");
		Assert.Equal(AnimalEnums.States.IDLE, comp.State);
		Assert.NotNull(comp.GetComponent<Idle>());
		Assert.Equal(new Vector3(-10.3f, 0, 28.2f), comp.transform.position);
		Assert.Equal(AnimalEnums.States.WANDER, diplo.State);
		Assert.NotNull(diplo.GetComponent<MoveAround>());
		Assert.Equal(diplo.walkingSpeed, diplo.Agent.speed);
		Assert.True(Vector3.Distance(from, diplo.transform.position) > 1f);

		AimAt(comp);
		FireUntil(() => comp.isDead, 3);
		Assert.Equal(AnimalEnums.States.DEAD, comp.State);
		Assert.True(comp.GetComponent<Animator>().GetBool("Death"));
		Assert.False(comp.Agent.enabled);
		Assert.Equal(1, Current.enemyKilled);
		Assert.Equal("1 / 2", Label("enemiesLabel"));
		Assert.DoesNotContain(comp.gameObject, area.enemyVisibleList);
		Assert.Equal(State.GAMEPLAY, State);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Animals_ShotHerbivoreFleesAtRunningSpeed_WalkerWalksToItsWaypoint()
	{
		Play(8);
		AnimalController walker = Object.FindObjectsOfType<AnimalController>().Single(a => a.State == AnimalEnums.States.WALK);
		Assert.NotNull(walker.GetComponent<Walk>());
		Assert.NotNull(walker.Destination.GetComponent<EnemyDestination>());
		Assert.Equal(1f, walker.Agent.speed);
		float left = Vector3.Distance(walker.transform.position, walker.Destination.position);

		// A Parasaurolophus does not fight back: shot, it runs to another waypoint.
		AnimalController prey = Object.FindObjectsOfType<AnimalController>().First(a => a.transform.position == new Vector3(-19, 0, 40.8f));
		Assert.Equal(AnimalEnums.States.IDLE, prey.State);
		AimAt(prey);
		Shoot();
		Assert.True(prey.health.health < 200f);
		Vector3 from = prey.transform.position;
		Do("wait 1");
		Assert.Equal(AnimalEnums.States.ESCAPE, prey.State);
		Assert.NotNull(prey.GetComponent<MoveAround>());
		Assert.Equal(prey.runningSpeed, prey.Agent.speed);
		Assert.True(Vector3.Distance(from, prey.transform.position) > 4f);
		Assert.True(Vector3.Distance(walker.transform.position, walker.Destination.position) < left - 1f);
		Assert.Empty(Exceptions);
	}

	// ---------- Aim, fire and reload ----------

	[Fact]
	public void AimTurnsCrosshairRed_FireButtonSpendsAmmo_ReloadRefills()
	{
		Play(3);
		GunCS gun = Gun;
		GUITexture crosshair = Get<GUITexture>("crosshair");
		AimAt(Animal("Velociraptor"));
		Do("wait 0.4");
		Assert.Equal(gun.redTarget, crosshair.texture);

		// Shots at the sky: one per 0.8 s while the button is held.
		Do("look 90 -10", "press fireBtn", "wait 1.5", "release fireBtn", "wait 1");
		Assert.Equal(5, gun.bulletCount);
		Assert.Equal("5 / 8", Label("bulletsLabel"));
		Assert.True(Gun.GetComponent<AudioSource>().played.Count(c => c == gun.shotSound) >= 3);

		// Reloading takes the pistol's 1.5 s and blocks the trigger meanwhile.
		Do("tap gunReloadBtn", "press fireBtn", "wait 0.8", "release fireBtn");
		Assert.Equal("5 / 8", Label("bulletsLabel"));
		Do("wait 0.5");
		Assert.Equal("8 / 8", Label("bulletsLabel"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void AutoFire_StartsAfterTheAimRestsOnATarget_StopsOffIt()
	{
		UserPrefs.isAutoFire = true;
		Load(3);
		Do("wait 1.5", "look 90 -10", "tap tapBtn", "tap beginBtn", "wait 1");
		GunCS gun = Gun;
		Assert.False(Active("fireBtn"));
		Assert.Equal(8, gun.bulletCount);
		Assert.Equal(gun.greenTarget, Get<GUITexture>("crosshair").texture);
		// The ray looks again every 0.3 s; the crosshair then rests 0.15 s on the target.
		AimAt(Animal("Velociraptor"));
		Assert.Equal(8, gun.bulletCount);
		Do("wait 0.5");
		Assert.Equal(7, gun.bulletCount);
		Do("look 90 -10", "wait 2");
		Assert.Equal(7, gun.bulletCount);
		Assert.Equal(gun.greenTarget, Get<GUITexture>("crosshair").texture);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Reload_EmptyMagazineReloadsItself_AfterReloadSpeed()
	{
		Play(3);
		GunCS gun = Gun;
		Do("look 90 -10", "press fireBtn");
		WaitUntil(() => gun.bulletCount == 0, 7);
		Assert.Equal("0 / 8", Label("bulletsLabel"));
		Do("wait 1.2");
		Assert.Equal(0, gun.bulletCount);
		Assert.True(gun.animator.GetBool("Reload"));
		Do("wait 0.4", "release fireBtn");
		Assert.Equal("8 / 8", Label("bulletsLabel"));
		Assert.False(gun.animator.GetBool("Reload"));
		Assert.Empty(Exceptions);
	}

	// ---------- Hits and kills ----------

	[Fact]
	public void KillingTheLastTarget_CountsKill_KillCam_ThenMissionComplete()
	{
		Play(3);
		AnimalController raptor = Animal("Velociraptor");
		AimAt(raptor.transform.Find("head").position);
		FireUntil(() => raptor.isDead, 5);
		Assert.True(raptor.isDead);
		Assert.Equal(1, Current.enemyKilled);
		Assert.Equal("1 / 1", Label("enemiesLabel"));
		Assert.Equal("Velociraptor killed", Label("objectiveLabel"));
		Assert.Equal(State.LASTBULLETANIMATION, State);
		Assert.True(MissionManager.LastBullet);
		Assert.NotNull(GameObject.Find("BulletWithCamera(Clone)"));
		Assert.Equal(0f, raptor.GetComponent<Animator>().speed);

		WaitUntil(() => State == State.LEVELCOMPLETE, 6);
		Assert.Equal(State.LEVELCOMPLETE, State);
		Assert.True(raptor.GetComponent<Animator>().GetBool("Death"));
		Assert.Equal(1, Shown("MissionComplete"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void KillCam_OnAnAnimalPlacedUnderAGroup_FinishesTheKill()
	{
		Equip(6);
		Play(3);
		AnimalController raptor = Animal("Velociraptor");
		raptor.transform.parent = new GameObject("herd").transform;
		AimAt(raptor);
		FireUntil(() => raptor.isDead, 5);
		Assert.Equal(State.LASTBULLETANIMATION, State);
		WaitUntil(() => State == State.LEVELCOMPLETE, 6);
		Assert.Equal(State.LEVELCOMPLETE, State);
		Assert.True(raptor.GetComponent<Animator>().GetBool("Death"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void AutoFire_PassesThroughACorpse_ToTheLivingTargetBehindIt()
	{
		Equip(6);
		UserPrefs.isAutoFire = true;
		Play(8);
		// The idle Spinosaurus stands further out on the bearing of the idle Parasaurolophus.
		AnimalController[] animals = Object.FindObjectsOfType<AnimalController>();
		AnimalController front = animals.First(a => a.State == AnimalEnums.States.IDLE && a.name == AnimalEnums.Name.Parasaurolophus);
		AnimalController behind = animals.First(a => a.State == AnimalEnums.States.IDLE && a.name == AnimalEnums.Name.Spinosauras);
		behind.transform.position = front.transform.position.normalized * 57f;
		behind.transform.rotation = front.transform.rotation;
		AimAt(front);
		WaitUntil(() => behind.isDead, 4);
		Assert.True(front.isDead);
		Assert.True(behind.isDead);
		Assert.Equal("2 / 4", Label("enemiesLabel"));
		Assert.True(Gun.bulletCount >= 32, Gun.bulletCount + " bullets left");
		Assert.Empty(Exceptions);
	}

	/// One shot at the raptor of mission 3 (40 ahead, facing the player) with the weak-point roll
	/// seeded; returns the health it took.
	static float ShotAtRaptor(bool head, int seed)
	{
		AnimalController raptor = Animal("Velociraptor");
		AimAt(head ? raptor.transform.Find("head").position : raptor.GetComponent<Collider>().bounds.center);
		Random.InitState(seed);
		Press(true);
		Assert.Equal(head ? "Head" : "Enemy", Gun.GetHitInfo().collider.tag);
		Press(false);
		return 100 - raptor.health.health;
	}

	[Fact]
	public void Damage_FallsOffBeyondFireRange_WeakPointAddsHalf_HeadAndBodyAlike()
	{
		// The pistol: Damage 30, FireRange 25; a full Damage is lost per 100 units beyond the range.
		// The ray starts on the near plane (0.3 ahead): the head is hit at 37.95, the body at 38.46.
		// Seed 1 rolls 24 (no weak point), seed 2 rolls 77 (weak point, over 60).
		Play(3);
		Assert.Equal(30f - 12.95f * 0.3f, ShotAtRaptor(true, 1), 1);
		Assert.False(GunCS.isWeakPointHit);
		Replay();
		Assert.Equal(30f - 12.95f * 0.3f + 15f, ShotAtRaptor(true, 2), 1);
		Assert.True(GunCS.isWeakPointHit);
		Replay();
		Assert.Equal(30f - 13.46f * 0.3f, ShotAtRaptor(false, 1), 1);
		Equip(6);
		Replay();
		// The ACWR (Damage 120, FireRange 50) hits with full damage at that distance.
		Assert.Equal(120f, ShotAtRaptor(true, 1), 1);
		Assert.Empty(Exceptions);
	}

	// ---------- Animals attacking ----------

	[Fact]
	public void ShotRaptorCharges_BiteLowersHealth_BloodOnTheHitSide()
	{
		Play(3);
		AnimalController raptor = Animal("Velociraptor");
		AimAt(raptor);
		Shoot();
		Assert.Equal(AnimalEnums.States.ATTACK, raptor.State);
		WaitUntil(() => Health < 100, 6);
		Assert.True(Vector3.Distance(raptor.transform.position, Vector3.zero) <= raptor.EnemyAttackDistance);
		// A bite of 8 counts double after mission 2.
		Assert.Equal(84f, Health);
		Assert.Equal(0.84f, Get<UISprite>("healthBar").fillAmount, 3);
		Assert.True(Active("hitTop"));
		Assert.False(Active("hitBottom") || Active("hitLeft") || Active("hitRight"));
		Do("wait 0.7");
		Assert.Equal(68f, Health);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Bite_FromBehindOrTheLeft_LightsThatSide()
	{
		Play(3);
		AimAt(Animal("Velociraptor"));
		Shoot();
		Do("look 180 0");
		WaitUntil(() => Health < 100, 6);
		Assert.True(Active("hitBottom"));
		Assert.False(Active("hitTop"));
		Do("look 90 0");
		WaitUntil(() => Active("hitLeft"), 3);
		Assert.True(Active("hitLeft"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void ShotCompsognathus_BitesLand()
	{
		Play(5);
		AnimalController compy = Animal("Compsognathus");
		AimAt(compy);
		// Seed 1 rolls no weak point, so the pistol leaves it alive.
		Random.InitState(1);
		Shoot();
		Assert.Equal(AnimalEnums.States.ATTACK, compy.State);
		// It stops 1.35 from the player; the line from its head meets the body, a bite of 3 doubled.
		WaitUntil(() => Health < 100, 8);
		Assert.Equal(94f, Health);
		Assert.True(Active("hitTop"));
	}

	[Fact]
	public void Shield_AbsorbsBitesUnitByUnit_ThenHealthFalls()
	{
		UserPrefs.currentShieldType = 1;
		UserPrefs.shieldFactor = 2;
		Play(3);
		UISprite shield = Get<UISprite>("shieldSprite");
		Assert.True(shield.enabled);
		Assert.Equal("armor1", shield.spriteName);
		AimAt(Animal("Velociraptor"));
		Shoot();
		WaitUntil(() => UserPrefs.shieldFactor < 2, 6);
		Assert.Equal(1, UserPrefs.shieldFactor);
		Assert.Equal(100f, Health);
		Assert.True(shield.enabled);
		WaitUntil(() => UserPrefs.shieldFactor < 1, 2);
		Assert.Equal(0, UserPrefs.currentShieldType);
		Assert.Equal(100f, Health);
		Assert.False(shield.enabled);
		WaitUntil(() => Health < 100, 2);
		Assert.Equal(84f, Health);
		Restart();
		Assert.Equal(0, UserPrefs.shieldFactor);
		Assert.Empty(Exceptions);
	}

	// ---------- Gunmen ----------

	/// A gunman placed under a mission area as a level places one (the example level has none): the
	/// object carries its Body collider (GunCS looks for the controller on the hit collider's object
	/// or root), agent and animator, with the muzzle in front, turned to the player. Inactive until
	/// its controller is set up.
	static GameObject Gunman(Transform area, Vector3 at)
	{
		GameObject man = new GameObject("Gunman");
		man.SetActive(false);
		man.tag = "Body";
		man.transform.parent = area;
		man.transform.position = at;
		man.transform.rotation = Quaternion.LookRotation(new Vector3(-at.x, 0, -at.z));
		CapsuleCollider body = man.AddComponent<CapsuleCollider>();
		body.center = new Vector3(0, 0.9f, 0);
		body.height = 1.8f;
		body.radius = 0.4f;
		man.AddComponent<NavMeshAgent>();
		man.AddComponent<Animator>();
		GameObject flare = new GameObject("flare");
		flare.transform.parent = man.transform;
		flare.transform.localPosition = new Vector3(0, 1.4f, 0.7f);
		flare.transform.localRotation = Quaternion.identity;
		return man;
	}

	static SoldierController Soldier(Transform area, Vector3 at, bool standAlone)
	{
		GameObject man = Gunman(area, at);
		SoldierController soldier = man.AddComponent<SoldierController>();
		soldier.gunFlare = man.transform.Find("flare");
		soldier.isStandAlone = standAlone;
		man.SetActive(true);
		return soldier;
	}

	static Transform Area { get { return GameObject.Find("MissionArea").transform; } }

	[Fact]
	public void Soldier_ShootsThePlayer_AndIsKilled()
	{
		Play(3);
		SoldierController soldier = Soldier(Area, new Vector3(0, 0, 20), true);
		GameObject man = soldier.gameObject;
		Do("wait 0.1");
		Assert.Equal(2, Current.TotalEnemiesToKill);
		Assert.Contains(man, Area.GetComponent<MiniMission>().enemyVisibleList);
		// Its first burst: five MEDIUM bullets of 2, doubled after mission 2.
		Do("wait 3");
		Assert.Equal(80f, Health);

		AimAt(man.GetComponent<Collider>());
		FireUntil(() => soldier.isDead, 4);
		Assert.True(soldier.isDead);
		Assert.Equal(1, Current.enemyKilled);
		Assert.Equal("1 / 2", Label("enemiesLabel"));
		Assert.DoesNotContain(man, Area.GetComponent<MiniMission>().enemyVisibleList);
		Assert.Equal(State.GAMEPLAY, State);
		Do("wait 3.1");
		Assert.True(man == null);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Soldier_HitTakesCover_RunsToAWaypoint40To70FromThePlayer()
	{
		Play(3);
		SoldierController soldier = Soldier(Area, new Vector3(10, 0, 30), false);
		Do("wait 0.1");
		AimAt(soldier.GetComponent<Collider>());
		// Seed 1 rolls 24 (over 90 a soldier with no cover to go to only pauses).
		Random.InitState(1);
		Shoot();
		Assert.Equal(70f, soldier.health);
		Transform cover = soldier.getDestination();
		Assert.NotNull(cover.GetComponent<EnemyDestination>());
		float toPlayer = cover.position.magnitude;
		Assert.True(toPlayer > 40f && toPlayer <= 70f, "cover " + toPlayer + " from the player");
		Assert.True(soldier.isRunning);
		Vector3 from = soldier.transform.position;
		Do("wait 1");
		Assert.True(Vector3.Distance(soldier.transform.position, cover.position) < Vector3.Distance(from, cover.position) - 4f);
		Assert.Empty(Exceptions);
	}

	/// A second area as a level sets one up: one hidden spawn spot (with its trigger sphere, or only
	/// a marker), one comeback, and the given Levels.
	static MiniMission SpawnArea(bool spawnCollider, GameObject[] levels)
	{
		GameObject areaObject = new GameObject("GunmenArea");
		areaObject.SetActive(false);
		MiniMission area = areaObject.AddComponent<MiniMission>();
		area.Levels = levels;
		area.totalInvisibleEnemy = 1;
		GameObject spawn = new GameObject("spawn");
		spawn.transform.parent = areaObject.transform;
		spawn.transform.position = new Vector3(30, 0, 30);
		if (spawnCollider) spawn.AddComponent<SphereCollider>().isTrigger = true;
		spawn.AddComponent<EnemyDestination>().destinationType = EnemyDestination.DestinationType.INVISIBLE;
		areaObject.SetActive(true);
		return area;
	}

	[Fact]
	public void Soldier_KilledWhileSpawnsRemain_ComesBackAtTheSpawn_ThenDiesForGood()
	{
		Equip(6);
		Play(3);
		MiniMission area = SpawnArea(true, new GameObject[0]);
		GameObject spawn = area.transform.Find("spawn").gameObject;
		SoldierController soldier = Soldier(area.transform, new Vector3(0, 0, 20), false);
		Do("wait 0.1");
		Assert.Equal(3, Current.TotalEnemiesToKill);

		AimAt(soldier.GetComponent<Collider>());
		Random.InitState(1);
		Shoot();
		Assert.Equal(1, Current.enemyKilled);
		Assert.False(soldier.isDead);
		Assert.Equal(100f, soldier.health);
		Assert.True(Vector3.Distance(soldier.transform.position, spawn.transform.position) < 2f);
		Assert.True(soldier.isRunning);
		Assert.Contains(soldier.gameObject, area.enemyVisibleList);
		Assert.Equal(0, area.totalInvisibleEnemy);

		// Once it stands at the waypoint it ran to, a second kill is final.
		WaitUntil(() => !soldier.isRunning, 15);
		AimAt(soldier.GetComponent<Collider>());
		Shoot();
		Assert.Equal(2, Current.enemyKilled);
		Assert.True(soldier.isDead);
		Assert.Empty(area.enemyVisibleList);
		Assert.Equal("2 / 3", Label("enemiesLabel"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void SpawnArea_LevelEntryUnassigned_StandAloneDiesForGood_NoWaypointNearTheSpawnComesBackThere()
	{
		Equip(6);
		Play(3);
		// Levels[2], mission 3's entry, is unassigned.
		MiniMission area = SpawnArea(false, new GameObject[3]);
		// Its spawn spot is a marker alone, with no waypoint within 70.
		Transform spawn = area.transform.Find("spawn");
		spawn.position = new Vector3(0, 0, 150);
		SoldierController guard = Soldier(area.transform, new Vector3(-5, 0, 20), true);
		SoldierController soldier = Soldier(area.transform, new Vector3(5, 0, 20), false);
		Do("wait 0.1");
		AimAt(guard.GetComponent<Collider>());
		FireUntil(() => guard.isDead, 2);
		Assert.DoesNotContain(guard.gameObject, area.enemyVisibleList);
		Assert.Equal(1, area.totalInvisibleEnemy);

		AimAt(soldier.GetComponent<Collider>());
		Random.InitState(1);
		Shoot();
		Assert.False(soldier.isDead);
		Assert.Equal(0, area.totalInvisibleEnemy);
		Assert.True(Vector3.Distance(soldier.transform.position, spawn.position) < 2f);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Soldier_BackupWaitsHidden_SentIntoPlayTwoSecondsIntoMission2()
	{
		Load(2);
		SoldierController soldier = Soldier(Area, new Vector3(0, 0, 100), false);
		soldier.isBackUpEnemy = true;
		Do("wait 0.2");
		Assert.False(soldier.gameObject.activeSelf);
		Do("wait 2");
		Assert.True(soldier.gameObject.activeSelf);
		Assert.True(soldier.isRunning);
		Assert.NotNull(soldier.getDestination().GetComponent<EnemyDestination>());
		Assert.Empty(Exceptions);
	}

	/// A kidnapper set up as a level sets one: a gunman with a kinematic body, its flare and animator.
	static GameObject Kidnapper(Vector3 at)
	{
		GameObject man = Gunman(Area, at);
		man.AddComponent<Rigidbody>().isKinematic = true;
		KidnaperController kidnapper = man.AddComponent<KidnaperController>();
		kidnapper.gunFlare = man.transform.Find("flare").gameObject.AddComponent<UISprite>();
		kidnapper.animController = man.GetComponent<Animator>();
		man.SetActive(true);
		return man;
	}

	[Fact]
	public void Kidnapper_FiresHighBursts_DragsAway_DiesToBodyShots()
	{
		Equip(6);
		Play(3);
		GameObject man = Kidnapper(new Vector3(0, 0, 20));
		KidnaperController kidnapper = man.GetComponent<KidnaperController>();
		Do("wait 0.1");
		Assert.Equal(2, Current.TotalEnemiesToKill);
		Assert.True(kidnapper.inRange);
		// Six HIGH bullets of 3, doubled after mission 2; then it drags itself back.
		Do("wait 3");
		Assert.Equal(64f, Health);
		Assert.True(man.GetComponent<Animator>().GetBool("Drag"));
		float away = man.transform.position.magnitude;
		Do("wait 1");
		Assert.True(man.transform.position.magnitude > away + 0.1f);

		// 400 health: four ACWR body shots of 120.
		AimAt(man.GetComponent<Collider>());
		FireUntil(() => Current.enemyKilled == 1, 2);
		Assert.Equal(1, Current.enemyKilled);
		Assert.True(man.GetComponent<Animator>().GetBool("Death"));
		Assert.Equal("1 / 2", Label("enemiesLabel"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Kidnapper_KilledMidBurst_StaysDeadWhereItFell()
	{
		Equip(6);
		Play(3);
		GameObject man = Kidnapper(new Vector3(0, 0, 20));
		Do("wait 0.1");
		AimAt(man.GetComponent<Collider>());
		FireUntil(() => Current.enemyKilled == 1, 2);
		// The pause its burst scheduled comes after the death.
		Vector3 fell = man.transform.position;
		Do("wait 4");
		Assert.Equal(fell, man.transform.position);
		Assert.True(man.GetComponent<Animator>().GetBool("Death"));
		Assert.False(man.GetComponent<Animator>().GetBool("Drag"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Turret_FiresAtThePlayerInSight_GrenadeThrownAtThePlayer()
	{
		Play(3);
		// Prefabs as assets: held by an inactive holder, cloned active.
		Transform assets = new GameObject("assets").transform;
		assets.gameObject.SetActive(false);
		GameObject turret = Gunman(Area, new Vector3(0, 0, 15));
		EnemyController gun = turret.AddComponent<EnemyController>();
		gun.target = GameObject.FindWithTag("ActivePlayer");
		gun.gun = turret.transform.Find("flare");
		gun.bullet = new GameObject("TurretBullet");
		gun.bullet.transform.parent = assets;
		Bullet bullet = gun.bullet.AddComponent<Bullet>();
		bullet.isEnemyShot = true;
		bullet.damage = EnemyBulletDamage.LOW;
		turret.SetActive(true);
		// One LOW bullet (1, doubled after mission 2) a second.
		Do("wait 3.2");
		Assert.True(Health <= 96f && Health >= 94f, "health " + Health);

		GameObject thrower = new GameObject("thrower");
		thrower.transform.position = new Vector3(0, 2, 30);
		thrower.transform.rotation = Quaternion.LookRotation(Vector3.back);
		GernadeThrow throws = thrower.AddComponent<GernadeThrow>();
		throws.speed = 500;
		throws.smallGernadePrefab = new GameObject("grenade");
		throws.smallGernadePrefab.transform.parent = assets;
		throws.smallGernadePrefab.AddComponent<Rigidbody>();
		throws.ThrowGernade();
		Do("wait 0.5");
		Transform grenade = GameObject.Find("grenade(Clone)").transform;
		Assert.True(grenade.position.z < 27f && grenade.position.y < 2f, "grenade at " + grenade.position);
		Assert.Empty(Exceptions);
	}

	// ---------- Player death and medical kit ----------

	[Fact]
	public void Death_RevivedByVideo_FullHealth_NextDeathFailsTheMission()
	{
		Play(3);
		AimAt(Animal("Velociraptor"));
		Shoot();
		WaitUntil(() => Screen("ReviveScreen") != null, 15);
		Assert.Equal(0f, Health);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Active("top") && Active("bottom") && Active("left") && Active("right"));
		Assert.Equal(State.GAMEPLAY, State);

		Do("tap reviveVideoBtn");
		Assert.Equal(100f, Health);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Screen("ReviveScreen"));
		Assert.False(Active("top"));
		Assert.Contains("Revive::Mission3:Yes", GameAnalytics.DesignEvents);

		// The raptor bites on; a second death offers no video.
		WaitUntil(() => State == State.LEVELFAIL, 10);
		Assert.Equal(State.LEVELFAIL, State);
		Assert.Null(Screen("ReviveScreen"));
		Assert.Equal("You were killed", Label("reasonLabel"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void Death_DecliningTheRevive_FailsTheMission()
	{
		Play(3);
		AimAt(Animal("Velociraptor"));
		Shoot();
		WaitUntil(() => Screen("ReviveScreen") != null, 15);
		Do("tap reviveCancelBtn");
		Assert.Equal(State.LEVELFAIL, State);
		Assert.True(GameManager.isGameOver);
		Assert.Null(Screen("ReviveScreen"));
		Assert.Equal(1, Shown("MissionFailed"));
		Assert.Equal("You were killed", Label("reasonLabel"));
		Assert.False(Object.FindObjectOfType<DemoFppGameCS>().enabled);
		Assert.Contains("Revive::Mission3:No", GameAnalytics.DesignEvents);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void MedicalKit_UsesAKitInStock_ThenBuysOneWithCash()
	{
		Play(3);
		AimAt(Animal("Velociraptor"));
		Shoot();
		WaitUntil(() => Health < 100, 6);
		Do("tap healthKitBtn");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Do you want to use a Med-Kit?", Label("kitLabel"));
		Do("tap okBtn");
		Assert.Equal(100f, Health);
		Assert.Equal(1, UserPrefs.totalHealthKits);
		Assert.Equal("1", Label("healthKitLabel"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Screen("MedicalKitScreen"));

		UserPrefs.totalHealthKits = 0;
		WaitUntil(() => Health < 100, 2);
		Do("tap healthKitBtn");
		Assert.Equal("150?", Label("priceLabel"));
		Do("tap okBtn");
		Assert.Equal(100f, Health);
		Assert.Equal(350, UserPrefs.totalCash);
		Assert.Equal("- $ 150", Label("kitPrice"));
		Assert.Empty(Exceptions);
	}

	// ---------- Navigation, radar and binoculars ----------

	[Fact]
	public void ArrowPointsAtATarget_RadarShown_BinocularsZoomAndClose()
	{
		Play(4);
		// The player starts on the last checkpoint, so the arrow turns to a target in the area.
		NavigationController navigation = Object.FindObjectOfType<NavigationController>();
		Assert.True(navigation.isLastNode);
		Transform target = navigation.currentCheckPoint;
		Assert.Contains(target.gameObject, Area.GetComponent<MiniMission>().enemyVisibleList);
		Do("wait 1");
		Transform arrow = GameObject.FindWithTag("Arrow3D").transform;
		Vector3 way = target.position - arrow.position, facing = arrow.forward;
		way.y = facing.y = 0;
		Assert.True(Vector3.Angle(facing, way) < 5f, "arrow off by " + Vector3.Angle(facing, way));
		Assert.True(Active("radarAdvance"));
		Assert.False(Active("radarAcurate"));

		Do("tap binoBtn");
		Assert.True(Active("binocular") && Active("binocularInfo"));
		Assert.False(Active("zoomSlider"));
		Assert.Equal(30f, Camera.main.fieldOfView);
		// Closing eases the view back to 60 by a degree per physics step.
		Do("tap binoBtn");
		Assert.False(Active("binocular") || Active("binocularInfo"));
		Assert.True(Camera.main.fieldOfView > 30f && Camera.main.fieldOfView < 60f);
		Do("wait 0.6");
		Assert.Equal(60f, Camera.main.fieldOfView);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void AdvancedRadarReplacesTheArrow_AdvancedBinocularsZoomBySlider()
	{
		UserPrefs.EquipedRadar = RadarController.RADAR_DEVICES.ADVANCE.GetHashCode();
		UserPrefs.EquipedBinocolar = RadarController.BINOCOLAR_DEVICES.ADCANCE.GetHashCode();
		Play(4);
		Assert.True(Active("radarAcurate"));
		Assert.False(Active("radarAdvance"));
		Assert.Null(GameObject.FindWithTag("Arrow3D"));

		// The slider starts at 0.1: 30 - 0.1 x 20; raising it narrows the view.
		Do("tap binoBtn");
		Assert.True(Active("zoomSlider"));
		Assert.Equal(28f, Camera.main.fieldOfView, 2);
		Get<UISlider>("zoomSlider").sliderValue = 0.75f;
		Do("wait 0.1");
		Assert.Equal(15f, Camera.main.fieldOfView, 2);
		Do("tap binoBtn");
		Assert.False(Active("zoomSlider") || Active("binocular"));
		Assert.Empty(Exceptions);
	}

	// ---------- Mission timer ----------

	/// Runs the test with mission n's clock (seconds, and whether time-up wins) set in the mission
	/// table, and puts the table back afterwards.
	static void WithClock(int mission, int seconds, bool successUponTimeEnd, System.Action test)
	{
		MissionControler.MissionInfo info = MissionManager.mission[mission - 1];
		int time = info.totalTime;
		bool success = info.successUponTimeEnd;
		info.totalTime = seconds;
		info.successUponTimeEnd = successUponTimeEnd;
		try { test(); }
		finally
		{
			info.totalTime = time;
			info.successUponTimeEnd = success;
		}
	}

	[Fact]
	public void TimeUp_FailsTheMission()
	{
		WithClock(3, 3, false, () =>
		{
			Play(3);
			Assert.Equal("00:02", Label("timerLabel"));
			// Under 10 s left the time-ending alarm sounds, once.
			AudioSource sounds = GameManager.Instance.GetComponents<AudioSource>()[0];
			Assert.Single(sounds.played, c => c.name == "TIMEENDING");
			WaitUntil(() => State == State.LEVELFAIL, 3);
			Assert.Equal(State.LEVELFAIL, State);
			Assert.Equal("00:00", Label("timerLabel"));
			Assert.Equal("Time's up", Label("reasonLabel"));
			Assert.Equal(1, Shown("MissionFailed"));
			Assert.False(Object.FindObjectOfType<DemoFppGameCS>().enabled);
			Assert.Single(sounds.played, c => c.name == "TIMEENDING");
			Assert.Empty(Exceptions);
		});
	}

	[Fact]
	public void TimeUp_WinsWhenTheMissionSucceedsOnTimeEnd_FreezeStopsTheClockForAWhile()
	{
		WithClock(3, 4, true, () =>
		{
			Play(3);
			// An objective reached in such a mission waits for the clock.
			Mission.ObjectiveAcived();
			Assert.Equal(State.GAMEPLAY, State);

			// The time freezer: clock stopped, world at half speed, fisheye, for 7 scaled seconds.
			string frozenAt = Label("timerLabel");
			Do("tap timeFreezeBtn");
			Assert.Equal(0.5f, Time.timeScale);
			Assert.True(Camera.main.GetComponent<Fisheye>().enabled);
			Do("wait 13.6");
			Assert.Equal(frozenAt, Label("timerLabel"));
			Assert.Equal(State.GAMEPLAY, State);
			Do("wait 0.4");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(Camera.main.GetComponent<Fisheye>().enabled);

			WaitUntil(() => State == State.LEVELCOMPLETE, 4);
			Assert.Equal(State.LEVELCOMPLETE, State);
			Assert.Equal(1, Shown("MissionComplete"));
			Assert.Empty(Exceptions);
		});
	}
}
