// Stand-in for the Unity engine (services): Debug, Application, Screen, Input/Touch, PlayerPrefs, StaticBatchingUtility.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		static void Write(LogType type, string msg, string trace)
		{
			if (type == LogType.Log) Console.WriteLine(msg);
			else Console.WriteLine(type + ": " + msg);
			Application.Raise(msg, trace, type);
		}
		public static void Log(object message) { Write(LogType.Log, Str(message), ""); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { Write(LogType.Warning, Str(message), ""); }
		public static void LogError(object message) { Write(LogType.Error, Str(message), ""); }
		public static void LogException(Exception e) { LogException(e, LogType.Exception); }
		// exceptions thrown by messages, invokes and coroutines are reported as errors
		internal static void LogException(Exception e, LogType type)
		{
			string trace = e.StackTrace ?? "";
			var lines = Array.FindAll(trace.Split('\n'), l => !l.Contains(" System.") && !l.Contains("InvokeStub_"));
			Write(type, e.GetType().Name + ": " + e.Message + (lines.Length > 0 ? "\n" + string.Join("\n", lines, 0, Math.Min(4, lines.Length)).TrimEnd() : ""), trace);
		}
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		static string Str(object o) { return o == null ? "Null" : o.ToString(); }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		public static event Action quitting;
		static string dataPath0;
		static readonly List<string> levels = new List<string>();
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static string persistentDataPath
		{
			get { return dataPath0 ?? Path.Combine(AppContext.BaseDirectory, "saves"); }
			set { dataPath0 = value; }
		}
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; } = "";
		internal static void Raise(string msg, string trace, LogType type) { logMessageReceived?.Invoke(msg, trace, type); }
		internal static void SetLoaded(string name)
		{
			if (!levels.Contains(name)) levels.Add(name);
			loadedLevel = levels.IndexOf(name);
			loadedLevelName = name;
		}
		static string NameOf(int index) { return index >= 0 && index < levels.Count ? levels[index] : index.ToString(); }
		public static void LoadLevel(string name) { Host.RequestLoad(name); }
		public static void LoadLevel(int index) { Host.RequestLoad(NameOf(index)); }
		public static AsyncOperation LoadLevelAsync(string name) { Host.RequestLoad(name); return new AsyncOperation(); }
		public static AsyncOperation LoadLevelAsync(int index) { Host.RequestLoad(NameOf(index)); return new AsyncOperation(); }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); quitting?.Invoke(); }
	}


	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319, Mouse0 = 323, Mouse1 = 324 }

	public static class Input
	{
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get; set; }
		public static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> buttonsHeld = new HashSet<string>(), buttonsDown = new HashSet<string>();
		public static bool GetMouseButton(int button) { return mouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetKey(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKey(k); }
		public static bool GetKeyDown(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k); }
		public static bool GetButton(string name) { return buttonsHeld.Contains(name); }
		public static bool GetButtonDown(string name) { return buttonsDown.Contains(name); }
		public static float GetAxis(string name) { return axes.TryGetValue(name, out var v) ? v : 0f; }
		public static float GetAxisRaw(string name) { return GetAxis(name); }
		public static bool anyKey { get { return keysHeld.Count > 0 || Array.IndexOf(mouseHeld, true) >= 0; } }
		// After each frame: one-frame flags clear, began/moved touches become stationary, ended ones go away.
		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
			keysDown.Clear(); keysUp.Clear(); buttonsDown.Clear();
			var l = new List<Touch>();
			foreach (var t in touches)
			{
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
				var n = t; n.phase = TouchPhase.Stationary; n.deltaPosition = Vector2.zero; l.Add(n);
			}
			touches = l.ToArray();
		}
		internal static void Reset()
		{
			for (int i = 0; i < 3; i++) mouseHeld[i] = mouseDown[i] = mouseUp[i] = false;
			keysHeld.Clear(); keysDown.Clear(); keysUp.Clear(); axes.Clear(); buttonsHeld.Clear(); buttonsDown.Clear();
			touches = new Touch[0]; mousePosition = Vector3.zero;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> data = new Dictionary<string, object>();
		static string loadedFrom;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
		static void Ensure()
		{
			var p = FilePath;
			if (p == loadedFrom) return;
			loadedFrom = p;
			data.Clear();
			if (!File.Exists(p)) return;
			foreach (var line in File.ReadAllLines(p))
			{
				var parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unesc(parts[1]), v = Unesc(parts[2]);
				var ci = CultureInfo.InvariantCulture;
				if (parts[0] == "i" && int.TryParse(v, NumberStyles.Integer, ci, out var i)) data[key] = i;
				else if (parts[0] == "f" && float.TryParse(v, NumberStyles.Float, ci, out var f)) data[key] = f;
				else if (parts[0] == "s") data[key] = v;
			}
		}
		static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unesc(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
		public static void Save()
		{
			Ensure();
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			var sb = new StringBuilder();
			foreach (var kv in data)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Esc(kv.Key)).Append('\t').Append(Esc(v)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString());
		}
		static void Set(string key, object v) { Ensure(); data[key] = v; Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { Ensure(); return data.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { Ensure(); return data.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { Ensure(); return data.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { Ensure(); return data.ContainsKey(key); }
		public static void DeleteKey(string key) { Ensure(); if (data.Remove(key)) Save(); }
		public static void DeleteAll() { Ensure(); data.Clear(); Save(); }
	}

	public static class StaticBatchingUtility
	{
		public static void Combine(GameObject staticBatchRoot) { }
		public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
	}

}
