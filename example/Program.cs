// The start: a console host that plays the part Unity plays on a phone. It builds each level's few
// root objects (scenes are not written), runs the stand-in engine's loop and reads typed lines.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Boot(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "saves"));
		string line;
		while ((line = Console.ReadLine()) != null && Do(line)) { }
	}

	public static void Boot(string savesFolder)
	{
		Application.persistentDataPath = savesFolder;
		UserPrefs.Load();
		Host.LevelLoaded = BuildLevel;
		Application.LoadLevel("MenusScene");
		Host.Run(0.5f);
	}

	/// The menu level holds the managers and SwitchScene; a mission level is built from the
	/// Levels/ prefabs beside the program, each root keeping its own name.
	public static void BuildLevel(string level)
	{
		if (level == "MenusScene")
		{
			foreach (Type type in new[] { typeof(GameManager), typeof(MenuManager), typeof(SubMenuManager), typeof(GAManager), typeof(SwitchScene) })
				new GameObject(type.Name).AddComponent(type);
			return;
		}
		foreach (string root in new[] { "ModeController", "3rdPerson", "MissionArea", "HudNew" })
			((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Levels/" + root))).name = root;
	}

	/// Runs one typed line; false on quit.
	public static bool Do(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string arg = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "quit": return false;
			case "wait": Host.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "show": Console.Write(Show()); break;
			case "tap": Send(arg, "OnClick", null); break;
			case "press": Send(arg, "OnPress", true); break;
			case "release": Send(arg, "OnPress", false); break;
			case "look": Look(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "stick": Stick(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "swipe": Swipe(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture)); break;
			default: Console.WriteLine("unknown: " + words[0]); break;
		}
		return true;
	}

	static void Send(string name, string message, object value)
	{
		GameObject target = GameObject.Find(name);
		if (target == null) { Console.WriteLine("no active object " + name); return; }
		target.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		Host.Run(0.2f);
	}

	/// Turns the player to the given yaw and the view to the given pitch (down positive), in degrees;
	/// the player's aim holds them, as it keeps the body and the camera turned each frame.
	static void Look(float yaw, float pitch)
	{
		GameObject player = GameObject.FindGameObjectWithTag("ActivePlayer");
		DemoFppCharaCS chara = player != null ? player.GetComponent<DemoFppCharaCS>() : null;
		if (chara != null) { chara.aimHorz = yaw; chara.aimVert = pitch; }
		else if (player != null) player.transform.eulerAngles = new Vector3(0, yaw, 0);
		Host.Run(0.1f);
	}

	/// The touch controller of the mission's player, as the game's scripts reach it; null in the menus.
	static TouchController Touch()
	{
		GameObject game = GameObject.Find("3rdPerson");
		if (game == null) Console.WriteLine("no active object 3rdPerson");
		return game != null ? game.GetComponent<DemoFppGameCS>().getTouchController() : null;
	}

	/// A finger holds the move stick at x (right) y (forward), each -1..1, until it is set back to 0 0
	/// (the player walks while time passes); while it is down the screen is pressed, as a touch holds
	/// the mouse button.
	static void Stick(float x, float y)
	{
		TouchController touch = Touch();
		if (touch == null) return;
		touch.SetStick(x, y);
		Input.mouseHeld[0] = x != 0f || y != 0f;
	}

	/// A finger swipes the look zone by dx (right) dy (up), in cm; the player turns by the aim speed.
	static void Swipe(float dx, float dy)
	{
		TouchController touch = Touch();
		if (touch == null) return;
		touch.Drag(dx, dy);
		Host.Run(0.1f);
	}

	/// The active screens, each with its labels and buttons. A button whose name another active
	/// object also carries is named by its path from the root (Root(Clone)/Panel/Grid/2/Use), which tap takes.
	public static string Show()
	{
		var text = new System.Text.StringBuilder();
		Transform[] active = UnityEngine.Object.FindObjectsOfType<Transform>();
		var shared = new System.Collections.Generic.HashSet<string>(active.GroupBy(t => t.name).Where(g => g.Count() > 1).Select(g => g.Key));
		foreach (Transform root in active.Where(t => t.parent == null))
		{
			var labels = root.GetComponentsInChildren<UILabel>().Where(l => !string.IsNullOrEmpty(l.text)).ToList();
			var buttons = root.GetComponentsInChildren<Collider>().Where(c => c.GetComponents<MonoBehaviour>().Any(b => b.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null || b.GetType().GetMethod("OnPress", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null)).ToList();
			if (labels.Count == 0 && buttons.Count == 0) continue;
			text.AppendLine("[" + root.name.Replace("(Clone)", "") + "] state " + GameManager.Instance.GetCurrentGameState());
			foreach (UILabel label in labels) text.AppendLine("  " + label.name + ": " + label.text);
			text.AppendLine("  buttons: " + string.Join(", ", buttons.Select(b => shared.Contains(b.name) ? PathOf(b.transform) : b.name)));
		}
		return text.ToString();
	}

	static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }
}
