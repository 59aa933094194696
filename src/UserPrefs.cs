/*
 * Holds the player's saved state as static fields, filled by Load from the static constructor
 * before any member is first used. Load and Save share the saved list: each name is looked up by
 * reflection as a field of this class, so list entries, field names and PlayerPrefs keys are the
 * same strings. Load sets every saved field to its new-player value before overlaying stored
 * strings, and Save writes a key only when its text has changed, then flushes.
 */
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The player's progress, purchases and settings. Load reads them from PlayerPrefs (on first use, or
/// again when the host points PlayerPrefs at another folder) over a new player's values, and Save
/// writes every saved field back, arrays as comma-separated lists.
/// </summary>
public static class UserPrefs
{
	public const float MAX_HEALTH_VALUE = 100f;
	public const int MAX_MISSIONS = 20;
	public static readonly string[] environments = { "Dust Day", "Dust Night", "Jungle Day", "Jungle Night" };
	public static readonly int totalEnvironments = environments.Length;
	public static readonly int[] totalMissions = { 20, 20, 20, 20 };
	public static readonly bool isAmazonBuild = false;
	public static readonly float BinocolarDefaultZoomValue = 30f;
	public static readonly float PlayerDefaultZoomValue = 60f;

	public static int currentMissionNo, currentEnvironmentNo, lastPlayedLevel, totalLevelsPlayed;
	public static int[] lastMissionSelected, UnlockEnvLevelsCount, playedLevelsCount, unlockedLevelsCount, starsOnMissions;
	public static int[,] playedLevels, unlockedLevels;
	public static int totalCash, totalSkulls, totalXp, userEnergy, timeToRefill, energyRefillCount;
	public static int totalHealthKits, timeFreezers, unlockedWeaponsCount, currentShieldType, shieldFactor;
	public static int[] unlockedWeapons, selectedWeapons;
	public static float shield, health;
	public static bool isSoundEnabled, isMusicEnabled, isAutoFire;
	public static int aimSensitivity, TutorialFlowState;
	public static bool isTutorialShow, isTutorialCompleted, isFirstTutorialCompleted;
	public static bool isRatesUS, isFbFan, isTwitterAnnouncer, isUnlockAll;
	public static string adLastTime;
	public static int EquipedRadar, EquipedBinocolar;

	// Play-time values, not saved.
	public static bool isMissionCompleted, animateMissionScreen, transitionFromBuyGun;
	public static bool isBinocolarZoomEnabled, isPlayerMovementDisabled;
	public static float BinocolarZoomValue = BinocolarDefaultZoomValue, TriggerStatusValue;
	public static Vector3 hitRaycastPoint;

	/// <summary>
	/// Each name must spell a public static field of this class exactly, since Load and Save fetch
	/// it with GetField; fields left out, such as the play-time ones, are never stored.
	/// </summary>
	static readonly string[] saved =
	{
		"currentMissionNo", "currentEnvironmentNo", "lastPlayedLevel", "totalLevelsPlayed", "lastMissionSelected",
		"UnlockEnvLevelsCount", "playedLevelsCount", "unlockedLevelsCount", "starsOnMissions", "playedLevels", "unlockedLevels",
		"totalCash", "totalSkulls", "totalXp", "userEnergy", "timeToRefill", "energyRefillCount", "totalHealthKits",
		"timeFreezers", "unlockedWeaponsCount", "currentShieldType", "shieldFactor", "unlockedWeapons", "selectedWeapons",
		"shield", "health", "isSoundEnabled", "isMusicEnabled", "isAutoFire", "aimSensitivity", "TutorialFlowState",
		"isTutorialShow", "isTutorialCompleted", "isFirstTutorialCompleted", "isRatesUS", "isFbFan", "isTwitterAnnouncer",
		"isUnlockAll", "adLastTime", "EquipedRadar", "EquipedBinocolar"
	};

	/// <summary>
	/// The cash price of the weapons still locked; it picks the price tier of the all-weapons bundle.
	/// </summary>
	public static int totalPriceOfAllWeapons
	{
		get
		{
			int total = 0;
			// Each id from 1 to weaponsCount is checked against the owned list; with weapons 1 and
			// 2 owned the total is 2500+3500+5000+7000 = 18000.
			for (int i = 0; i < WeaponController.weaponsCount; i++)
			{
				if (!WeaponController.IsWeaponUnlocked(i + 1)) total += WeaponController.weaponsList[i].Price;
			}
			return total;
		}
	}

	static UserPrefs()
	{
		// Runs before the first use of any UserPrefs member, so callers read loaded values without
		// calling Load themselves.
		Load();
	}

	public static void Load()
	{
		// Defaults come first so a key absent from PlayerPrefs keeps the new-player value; the
		// arrays are fresh objects on each call.
		currentMissionNo = 1;
		currentEnvironmentNo = lastPlayedLevel = totalLevelsPlayed = 0;
		lastMissionSelected = new int[] { 1, 1, 1, 1 };
		UnlockEnvLevelsCount = new int[] { 0, 10, 25, 45 };
		playedLevelsCount = new int[totalEnvironments];
		unlockedLevelsCount = new int[totalEnvironments];
		starsOnMissions = new int[MAX_MISSIONS];
		playedLevels = new int[totalEnvironments, MAX_MISSIONS];
		unlockedLevels = new int[totalEnvironments, MAX_MISSIONS];
		totalCash = 500;
		totalSkulls = 20;
		totalXp = timeToRefill = energyRefillCount = 0;
		userEnergy = 100;
		totalHealthKits = 2;
		timeFreezers = 1;
		unlockedWeaponsCount = currentShieldType = shieldFactor = 0;
		// Sized for every weapon, but only the first unlockedWeaponsCount slots hold owned ids;
		// the rest stay 0.
		unlockedWeapons = new int[WeaponController.weaponsCount];
		selectedWeapons = new int[] { 1 };
		shield = 0f;
		health = MAX_HEALTH_VALUE;
		isSoundEnabled = isMusicEnabled = true;
		isAutoFire = false;
		aimSensitivity = 6;
		// GetHashCode of an int-based enum is its numeric value, so the state is stored as that
		// integer.
		TutorialFlowState = TutorialFlowController.FLOW_STATE.MISSION_1_START.GetHashCode();
		isTutorialShow = true;
		isTutorialCompleted = isFirstTutorialCompleted = false;
		isRatesUS = isFbFan = isTwitterAnnouncer = isUnlockAll = false;
		adLastTime = string.Empty;
		EquipedRadar = RadarController.RADAR_DEVICES.BEEP_DISTANCE.GetHashCode();
		EquipedBinocolar = RadarController.BINOCOLAR_DEVICES.BASIC.GetHashCode();

		foreach (string key in saved)
		{
			if (!PlayerPrefs.HasKey(key)) continue;
			FieldInfo field = typeof(UserPrefs).GetField(key);
			object value = field.GetValue(null);
			string text = PlayerPrefs.GetString(key);
			if (value is System.Array)
			{
				// Values are read back in order into the array of the new player's size.
				System.Array array = (System.Array)value;
				string[] items = text.Split(',');
				// A two-dimensional array is filled row by row: with 20 columns, item 23 lands at
				// row 1, column 3.
				int columns = array.Rank == 2 ? array.GetLength(1) : array.Length;
				// Extra items are dropped, missing ones leave defaults, and items that are not
				// integers are skipped.
				for (int i = 0; i < items.Length && i < array.Length; i++)
				{
					int item;
					if (!int.TryParse(items[i], out item)) continue;
					if (array.Rank == 2) array.SetValue(item, i / columns, i % columns);
					else array.SetValue(item, i);
				}
			}
			else if (value is string)
			{
				field.SetValue(null, text);
			}
			else
			{
				// Invariant culture matches Save, so a float such as health is written and parsed
				// with a dot on any device locale.
				field.SetValue(null, System.Convert.ChangeType(text, field.FieldType, CultureInfo.InvariantCulture));
			}
		}
	}

	public static void Save()
	{
		foreach (string key in saved)
		{
			object value = typeof(UserPrefs).GetField(key).GetValue(null);
			string text;
			if (value is System.Array)
			{
				System.Text.StringBuilder list = new System.Text.StringBuilder();
				// foreach walks a two-dimensional array row by row, the same order Load uses to
				// split it back.
				foreach (object item in (System.Array)value) list.Append(list.Length > 0 ? "," : "").Append(item);
				text = list.ToString();
			}
			else
			{
				text = System.Convert.ToString(value, CultureInfo.InvariantCulture);
			}
			// Unchanged keys are not rewritten; PlayerPrefs.Save then writes the prefs to storage.
			if (!PlayerPrefs.HasKey(key) || PlayerPrefs.GetString(key) != text) PlayerPrefs.SetString(key, text);
		}
		PlayerPrefs.Save();
	}
}
