using UnityEngine;

/// Mission tests: a mission of the first environment played from the main menu as the start plays
/// it, with the player's hands on the move stick and look zone, and test areas (Resources/Tests/,
/// from tests/Objective*.prefab and Tutorial*.prefab) placed in the level as a scene places its objects.
public abstract class MissionTest : MenuTest
{
	/// Missions screen, mission n, PLAY; the briefing is tapped once its button shows (1 s), and the
	/// objective fly-over is begun when the mission has one. A locked mission is first unlocked as
	/// earlier progress would have; an area given is placed (and set up) before the briefing is tapped.
	protected static void Play(int mission, string area = null, System.Action<GameObject> setUp = null)
	{
		if (!MissionScreenStatus.LevelIsUnlocked(mission, 0)) UserPrefs.unlockedLevels[0, UserPrefs.unlockedLevelsCount[0]++] = mission;
		Do("tap MissionsBtn", "tap Env1", "tap " + mission, "tap missionPlayBtn", "wait 1.5");
		if (area != null)
		{
			GameObject placed = Place(area);
			if (setUp != null) setUp(placed);
		}
		Do("tap tapBtn");
		if (Active("beginBtn")) Do("tap beginBtn");
	}

	/// Mission 1 won as the start's example plays it: turn to the Velociraptor and hold fire.
	protected static void WinMission1()
	{
		Play(1);
		Do("look 40 0", "press fireBtn", "wait 5", "release fireBtn", "wait 8");
	}

	/// Mission n won through its last objective (Tests/ObjectiveWin at the player's start).
	protected static void Win(int mission)
	{
		Play(mission, "ObjectiveWin");
		Do("wait 1.2");
	}

	protected static GameObject Place(string area)
	{
		GameObject placed = (GameObject)Object.Instantiate(Resources.Load("Tests/" + area));
		placed.name = area;
		return placed;
	}

	protected static Transform Player { get { return GameObject.FindGameObjectWithTag("ActivePlayer").transform; } }

	/// The player holds the move stick (x right, y forward) for the given seconds, then lets go.
	protected static void Walk(float x, float y, float seconds)
	{
		Do(System.FormattableString.Invariant($"stick {x} {y}"), System.FormattableString.Invariant($"wait {seconds}"), "stick 0 0");
	}

	/// The yaw that faces a point from the player.
	protected static float YawTo(Vector3 point)
	{
		Vector3 way = point - Player.position;
		return Mathf.Atan2(way.x, way.z) * Mathf.Rad2Deg;
	}

	/// A long stretch of game time (a mission clock running out) in coarse frames and fixed steps
	/// of 0.25 s, as a slow device would run it; the loop's own step comes back for a last 0.1 s.
	protected static void Pass(float seconds)
	{
		float step = Time.fixedDeltaTime;
		Time.fixedDeltaTime = 0.25f;
		try { for (float t = 0f; t < seconds; t += 0.25f) Host.Frame(0.25f); }
		finally { Time.fixedDeltaTime = step; }
		Host.Run(0.1f);
	}

	/// Whole seconds left on the HUD's mission clock; the clock runs out within a second after.
	protected static int ClockLeft()
	{
		string[] clock = Label("timerLabel").Split(':');
		return int.Parse(clock[0]) * 60 + int.Parse(clock[1]);
	}
}
