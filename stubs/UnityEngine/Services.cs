// Stand-in for the Unity engine (services): Debug, Application, Screen, Input/Touch, PlayerPrefs, StaticBatchingUtility.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		static void Write(LogType type, string msg, string trace)
		{
			if (type == LogType.Log) Console.WriteLine(msg);
			else Console.WriteLine(type + ": " + msg);
			Application.Raise(msg, trace, type);
		}
		public static void Log(object message) { Write(LogType.Log, Str(message), ""); }
		public static void LogError(object message) { Write(LogType.Error, Str(message), ""); }
		// exceptions thrown by messages, invokes and coroutines are reported as errors
		internal static void LogException(Exception e, LogType type)
		{
			string trace = e.StackTrace ?? "";
			var lines = Array.FindAll(trace.Split('\n'), l => !l.Contains(" System.") && !l.Contains("InvokeStub_"));
			Write(type, e.GetType().Name + ": " + e.Message + (lines.Length > 0 ? "\n" + string.Join("\n", lines, 0, Math.Min(4, lines.Length)).TrimEnd() : ""), trace);
		}
		/// <summary>
		/// This draws nothing here, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		static string Str(object o) { return o == null ? "Null" : o.ToString(); }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		static string assignedDataPath;
		static readonly List<string> levels = new List<string>();
		public static string persistentDataPath
		{
			get { return assignedDataPath ?? Path.Combine(AppContext.BaseDirectory, "saves"); }
			set { assignedDataPath = value; }
		}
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
		/// <summary>
		/// The address is only logged here, whereas Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}


	public static class Screen
	{
		/// <summary>
		/// These sizes can be set here and start at 1280 by 720, while in Unity they are read-only
		/// and report the real window.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}


	public static class Input
	{
		public static Touch[] touches { get; set; } = new Touch[0];
		public static Vector3 mousePosition { get; set; }
		public static readonly bool[] mouseHeld = new bool[3];
		public static bool GetMouseButton(int button) { return mouseHeld[button]; }
		// After each frame: began/moved touches become stationary, ended ones go away.
		internal static void EndFrame()
		{
			var l = new List<Touch>();
			foreach (var t in touches)
			{
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
				var n = t; n.phase = TouchPhase.Stationary; l.Add(n);
			}
			touches = l.ToArray();
		}
		internal static void Reset()
		{
			for (int i = 0; i < 3; i++) mouseHeld[i] = false;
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
		/// <summary>
		/// Each change rewrites the whole file at once here, whereas Unity keeps changes in memory
		/// until Save is called or the application quits.
		/// </summary>
		static void Set(string key, object v) { Ensure(); data[key] = v; Save(); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static string GetString(string key, string defaultValue = "") { Ensure(); return data.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { Ensure(); return data.ContainsKey(key); }
	}

	public static class StaticBatchingUtility
	{
		/// <summary>
		/// This does nothing here, while Unity merges the static meshes under the root for
		/// batching.
		/// </summary>
		public static void Combine(GameObject staticBatchRoot) { }
	}

}
