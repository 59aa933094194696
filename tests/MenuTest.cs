using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// Menu tests: the game booted as the start boots it, with the console log recorded and the
/// static play-time values a new process starts with.
public abstract class MenuTest : GameTest
{
	static readonly List<string> log = new List<string>();
	static readonly List<string> exceptions = new List<string>();
	int restarts;

	static MenuTest()
	{
		Application.logMessageReceived += (message, trace, type) =>
		{
			log.Add(message);
			if (type != LogType.Log && type != LogType.Warning && message.Contains("Exception:")) exceptions.Add(message);
		};
	}

	// A field initializer runs before GameTest boots the game.
	protected readonly bool newProcess = NewProcess();

	static bool NewProcess()
	{
		log.Clear();
		exceptions.Clear();
		GameAnalytics.DesignEvents.Clear();
		InAppBilling.Purchase("tests.consume-leftover-success", null);
		// A new player's store account owns nothing.
		((List<string>)typeof(InAppBilling).GetField("owned", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
		UserPrefs.isMissionCompleted = UserPrefs.animateMissionScreen = UserPrefs.transitionFromBuyGun = false;
		EnvironmentsMenuManager.isAnimate = false;
		MissionsMenuManager.refillEnergy = false;
		UnityAdsHelper.isRewardedAd = false;
		// A level's bombs and hostages mark its mission in the mission table for the run.
		foreach (MissionControler.MissionInfo mission in MissionManager.mission)
			mission.isBombDiffusionMission = mission.isCivilianRescueLevel = false;
		return true;
	}

	protected static List<string> Log { get { return log; } }

	/// Exceptions thrown by the game's messages (the engine logs them and goes on).
	protected static List<string> Exceptions { get { return exceptions; } }

	/// Screens on display with this tag (their root objects).
	protected static int Shown(string tag)
	{
		return GameObject.FindGameObjectsWithTag(tag).Count(g => g.transform.parent == null);
	}

	static readonly string[] screenTags = { "MainMenu", "Environments", "MissionsScreen", "Store", "StoreMenu", "WeaponScreen", "settings",
		"BuyWeapon", "BuyEquipment", "BuyPackage", "OutOfCash", "ThankyouScreen", "InventoryScreen", "UnlockMission", "UnlockAllEpisodes",
		"EpisodeUnlock", "RefillEnergy", "RewardedVideo", "RateUs" };

	/// Exactly these screens are on display, each once.
	protected static void OnlyShown(params string[] tags)
	{
		foreach (string tag in screenTags)
			Xunit.Assert.True(Shown(tag) == (tags.Contains(tag) ? 1 : 0), tag + " shown " + Shown(tag) + " times");
	}

	protected static T Get<T>(string path) where T : Component
	{
		GameObject go = GameObject.Find(path);
		Assert(go != null, "no active " + path);
		return go.GetComponent<T>();
	}

	protected static bool Active(string path) { return GameObject.Find(path) != null; }

	static void Assert(bool ok, string message) { if (!ok) throw new Xunit.Sdk.XunitException(message); }

	/// The program quits and starts again on the same save folder (read back from the file).
	protected void Restart()
	{
		Host.Reset();
		Program.Boot(++restarts % 2 == 1 ? Path.Combine(saves, ".") : saves);
	}

	/// A fresh install on another device: new save folder.
	protected void NewDevice()
	{
		Host.Reset();
		Program.Boot(Path.Combine(saves, "device" + ++restarts));
	}
}
