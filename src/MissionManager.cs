using System.Collections;
using UnityEngine;
using MissionControler;

/// <summary>
/// The mission table and the counters of the mission being played. The object named
/// "MissionManager" in a mission level starts a fresh mission and completes it when an objective
/// says so.
/// </summary>
public class MissionManager : MonoBehaviour
{
	public static MissionInfo[] mission = buildMissions();
	public static CurrentMission currentMission;
	public static bool LastBullet;
	public static int headShots;
	public static int totalHits;
	public static int totalShots;
	public static string missionFailedReason;

	/// <summary>
	/// Twenty missions shared by the environments: small dinos first, bigger and more of them later;
	/// missions 1 and 2 are the tutorial. recommendedItems holds one item id per environment.
	/// </summary>
	static MissionInfo[] buildMissions()
	{
		AnimalEnums.Name[] dinos = { AnimalEnums.Name.Velociraptor, AnimalEnums.Name.Compsognathus, AnimalEnums.Name.Parasaurolophus,
			AnimalEnums.Name.Stegosauras, AnimalEnums.Name.Diplodocus, AnimalEnums.Name.Spinosauras, AnimalEnums.Name.Tyrannosauras };
		MissionInfo[] missions = new MissionInfo[UserPrefs.MAX_MISSIONS];
		for (int i = 0; i < missions.Length; i++)
		{
			int n = i + 1;
			int level = Mathf.Min(2, i / 7);
			int count = 1 + n / 8;
			AnimalEnums.Name[] names = n % 4 == 0 ? new AnimalEnums.Name[] { dinos[i / 3], dinos[(i / 3 + 3) % 7] } : new AnimalEnums.Name[] { dinos[i / 3] };
			string[] targets = new string[names.Length];
			string text = string.Empty;
			for (int j = 0; j < names.Length; j++)
			{
				targets[j] = count.ToString();
				text += (j > 0 ? " and " : string.Empty) + count + " " + names[j];
			}
			int weapon = Mathf.Min(6, 1 + n / 4);
			int[] recommended = { weapon, Mathf.Min(6, weapon + 1), 7 + n % 3, 10 + n % 4 };
			string description = n == 1 ? "Training: walk, look around and shoot the Velociraptor."
				: n == 2 ? "Training: find the Velociraptor with your binoculars and distance meter, then kill it."
				: "Hunt down " + text + " before the time runs out.";
			missions[i] = new MissionInfo("Mission " + n, n == 1 ? -1 : 240 + 15 * n, MissionType.HUNT, (AnimationEnums.EnemySpeed)level,
				(AnimationEnums.EnemyHealth)level, (EnemyFireRateLevel)level, n > 2, MissionTime.DAY, false, 200 + 100 * n,
				100 + 50 * n, 5 + 5 * (n / 10), recommended, 20 + 10 * n, "mission" + n, false, description,
				(MISSION_DIFFICULTY)Mathf.Min(3, i / 5), names, targets);
			missions[i].totalEnemiesToKill = count * names.Length;
		}
		return missions;
	}

	void Awake()
	{
		ResetCurrentMissionStats();
	}

	IEnumerator Start()
	{
		// The spawners count their targets in their own Start, so the HUD count waits a frame.
		yield return null;
		if (HudControl_.Instance && HudControl_.Instance.enemiesLabel) HudControl_.UpdateEnemyCountText();
		// Play begins when the briefing is tapped; a level without that briefing starts at once.
		GameManager gameManager = SingeltonBase<GameManager>.Instance;
		if (gameManager.GetCurrentGameState() == GameManager.GameState.LOADING && FindObjectOfType(typeof(MissionStartMenuManager)) == null)
		{
			gameManager.ChangeState(GameManager.GameState.GAMEPLAY);
		}
	}

	public static void ResetCurrentMissionStats()
	{
		headShots = totalHits = totalShots = 0;
		LastBullet = false;
		missionFailedReason = string.Empty;
		GameManager.isGameOver = false;
		ModeController.HIGH_VALUE_TARGET_COUNT = 0;
		MiniMission.setValue();
		WeaponController.currentWeaponId = UserPrefs.selectedWeapons[0] - 1;
		currentMission = new CurrentMission(mission[Mathf.Clamp(UserPrefs.currentMissionNo, 1, mission.Length) - 1]);
	}

	public static void IncrimentTotalKills()
	{
		if (currentMission != null) currentMission.enemyKilled++;
		if (HudControl_.Instance && HudControl_.Instance.enemiesLabel) HudControl_.UpdateEnemyCountText();
	}

	public static void IncrimentTotalHits()
	{
		totalHits++;
	}

	public static void displayEnemyKill(AnimalEnums.Name name)
	{
		SingeltonBase<MenuManager>.Instance.showObjectiveComplete(name + " killed", true);
	}

	/// <summary>
	/// The last target is down: GunCS sends the bullet camera after this shot and its hit finishes
	/// the kill (BulletHit.LastDeath), which completes the level. Without a bullet camera, or if it
	/// never arrives, the kill is finished here.
	/// </summary>
	public static void LastBulletAnimation()
	{
		GameManager gameManager = SingeltonBase<GameManager>.Instance;
		if (gameManager.GetCurrentGameState() != GameManager.GameState.GAMEPLAY || GameManager.isGameOver) return;
		LastBullet = true;
		if (currentMission != null) currentMission.IsObjectiveAciveDone = true;
		gameManager.ChangeState(GameManager.GameState.LASTBULLETANIMATION);
		gameManager.StartCoroutine(finishLastBullet());
	}

	static IEnumerator finishLastBullet()
	{
		yield return new WaitForSeconds(0.5f);
		if (GameObject.Find("BulletWithCamera(Clone)")) yield return new WaitForSeconds(15f);
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.LASTBULLETANIMATION) yield break;
		BulletHit lastHit = FindObjectOfType(typeof(BulletHit)) as BulletHit;
		if (lastHit) lastHit.LastDeath();
		else completeLevel();
	}

	public void ObjectiveAcived()
	{
		currentMission.IsObjectiveAciveDone = true;
		if (!currentMission.IsSuccessUponTimeEnd) completeLevel();
	}

	public void waitBeforeCompleteMission()
	{
		StartCoroutine(completeAfterDelay());
	}

	IEnumerator completeAfterDelay()
	{
		yield return new WaitForSeconds(2f);
		completeLevel();
	}

	static void completeLevel()
	{
		if (!GameManager.isGameOver)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND, GameManager.GameState.LEVELCOMPLETE);
		}
	}
}
