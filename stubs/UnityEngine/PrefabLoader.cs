// Stand-in for the Unity engine (prefabs): parses the text prefab format (README.md, "Views") into inactive templates outside the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	internal static class PrefabLoader
	{
		static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		static string file;

		/// <summary>
		/// Unity's Resources.Load returns any kind of built asset, but here only a text prefab file
		/// is read and a GameObject is returned, or null when no such file exists.
		/// </summary>
		internal static Object Load(string path)
		{
			if (cache.TryGetValue(path, out var g) && Object.Alive(g)) return g;
			var f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
			if (!File.Exists(f)) return null;
			bool prev = Host.Building;
			Host.Building = true;
			try { file = path; g = Parse(File.ReadAllLines(f)); }
			finally { Host.Building = prev; }
			if (g != null) cache[path] = g;
			return g;
		}

		class Setting { public Component comp; public GameObject owner; public string args; }

		static GameObject Parse(string[] lines)
		{
			GameObject root = null;
			var stack = new List<KeyValuePair<int, GameObject>>();
			var settings = new List<Setting>();
			foreach (var raw in lines)
			{
				var line = StripComment(raw);
				if (line.Trim().Length == 0) continue;
				int indent = line.Length - line.TrimStart(' ').Length;
				line = line.Trim();
				int colon = TopLevel(line, ':');
				string head = colon < 0 ? line : line.Substring(0, colon).Trim();
				string comps = colon < 0 ? "" : line.Substring(colon + 1).Trim();
				while (stack.Count > 0 && stack[stack.Count - 1].Key >= indent) stack.RemoveAt(stack.Count - 1);
				var nameParts = new List<string>();
				var go = new GameObject("");
				foreach (var tok in Split(head, ' '))
				{
					int eq = tok.IndexOf('=');
					string key = eq > 0 ? tok.Substring(0, eq) : null, val = eq > 0 ? Unquote(tok.Substring(eq + 1)) : null;
					switch (key)
					{
						case "tag": go.tag = val; break;
						case "layer": go.layer = int.TryParse(val, out var l) ? l : Math.Max(0, LayerMask.NameToLayer(val)); break;
						case "active": go.self = val != "false"; break;
						case "position": go.tr.lp = (Vector3)Convert(val, typeof(Vector3), go); break;
						case "rotation": go.tr.lr = Quaternion.Euler((Vector3)Convert(val, typeof(Vector3), go)); break;
						case "scale": go.tr.ls = (Vector3)Convert(val, typeof(Vector3), go); break;
						default: nameParts.Add(Unquote(tok)); break;
					}
				}
				go.objName = string.Join(" ", nameParts);
				if (stack.Count == 0)
				{
					if (root != null) { Debug.LogError("Prefab " + file + ": more than one root, '" + go.objName + "' ignored"); continue; }
					root = go;
				}
				else
				{
					var p = stack[stack.Count - 1].Value.tr;
					go.tr.par = p; p.kids.Add(go.tr);
				}
				stack.Add(new KeyValuePair<int, GameObject>(indent, go));
				int i = 0;
				while (i < comps.Length)
				{
					if (char.IsWhiteSpace(comps[i])) { i++; continue; }
					int s = i;
					while (i < comps.Length && (char.IsLetterOrDigit(comps[i]) || comps[i] == '_' || comps[i] == '.')) i++;
					string typeName = comps.Substring(s, i - s);
					while (i < comps.Length && comps[i] == ' ') i++;
					string args = null;
					if (i < comps.Length && comps[i] == '(')
					{
						int close = Match(comps, i);
						args = comps.Substring(i + 1, close - i - 1);
						i = close + 1;
					}
					if (typeName.Length == 0) { Debug.LogError("Prefab " + file + ": cannot read '" + comps + "'"); break; }
					var t = FindType(typeName);
					if (t == null) { Debug.LogError("Prefab " + file + ": no component class " + typeName); continue; }
					var c = t == typeof(Transform) ? go.tr : Required(go, t) ?? go.AddComponent(t);
					if (args != null) settings.Add(new Setting { comp = c, owner = go, args = args });
				}
			}
			foreach (var st in settings)
				foreach (var a in Split(st.args, ','))
				{
					int eq = a.IndexOf('=');
					if (eq <= 0) { Debug.LogError("Prefab " + file + ": bad field setting '" + a + "'"); continue; }
					SetMember(st.comp, a.Substring(0, eq).Trim(), a.Substring(eq + 1).Trim(), st.owner);
				}
			return root;
		}

		// a component already added for another's [RequireComponent] is reused rather than doubled
		static Component Required(GameObject go, Type t)
		{
			foreach (var k in go.comps)
				foreach (RequireComponent r in k.GetType().GetCustomAttributes(typeof(RequireComponent), true))
					if (r.m_Type0 == t) return go.comps.FirstOrDefault(x => x.GetType() == t);
			return null;
		}

		static void SetMember(object target, string name, string value, GameObject self)
		{
			const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				var f = t.GetField(name, F);
				if (f != null) { f.SetValue(target, Convert(value, f.FieldType, self)); return; }
				var p = t.GetProperty(name, F);
				if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0) { p.SetValue(target, Convert(value, p.PropertyType, self)); return; }
			}
			Debug.LogError("Prefab " + file + ": " + target.GetType().Name + " has no field " + name);
		}

		static object Convert(string v, Type t, GameObject self)
		{
			v = v.Trim();
			if (t == typeof(string)) return Unquote(v);
			if (v == "null") return null;
			if (t == typeof(bool)) return v == "true";
			if (t.IsEnum) return Enum.Parse(t, Unquote(v).Replace('|', ','), true);
			if (t.IsPrimitive) return System.Convert.ChangeType(double.Parse(v.TrimEnd('f', 'F'), NumberStyles.Float, Inv), t, Inv);
			if (t == typeof(decimal)) return decimal.Parse(v, Inv);
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				string inner = v.StartsWith("[") && v.EndsWith("]") ? v.Substring(1, v.Length - 2) : v;
				var items = inner.Trim().Length == 0 ? new List<string>() : Split(inner, ',');
				var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
				foreach (var s in items) list.Add(Convert(s, et, self));
				if (!t.IsArray) return list;
				var arr = Array.CreateInstance(et, list.Count);
				list.CopyTo(arr, 0);
				return arr;
			}
			if (t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Vector4) || t == typeof(Color) || t == typeof(Quaternion) || t == typeof(Rect))
			{
				var n = Split(v.Trim('(', ')'), ',').Select(s => float.Parse(s.Trim().TrimEnd('f', 'F'), NumberStyles.Float, Inv)).ToArray();
				float N(int i, float d) { return i < n.Length ? n[i] : d; }
				if (t == typeof(Vector3)) return new Vector3(N(0, 0), N(1, 0), N(2, 0));
				if (t == typeof(Vector2)) return new Vector2(N(0, 0), N(1, 0));
				if (t == typeof(Vector4)) return new Vector4(N(0, 0), N(1, 0), N(2, 0), N(3, 0));
				if (t == typeof(Color)) return new Color(N(0, 0), N(1, 0), N(2, 0), N(3, 1));
				if (t == typeof(Rect)) return new Rect(N(0, 0), N(1, 0), N(2, 0), N(3, 0));
				return Quaternion.Euler(N(0, 0), N(1, 0), N(2, 0));
			}
			if (t == typeof(GameObject) || t == typeof(Transform) || typeof(Component).IsAssignableFrom(t) || (t.IsInterface && !typeof(IEnumerable).IsAssignableFrom(t)))
			{
				var go = Resolve(Unquote(v), self);
				if (go == null) { Debug.LogError("Prefab " + file + ": no object at path " + v); return null; }
				if (t == typeof(GameObject)) return go;
				var c = go.GetComponent(t);
				if (c == null) Debug.LogError("Prefab " + file + ": no " + t.Name + " on " + v);
				return c;
			}
			// Asset fields such as materials get a new empty object that carries only the written
			// name, not loaded asset data as in Unity.
			if (typeof(Object).IsAssignableFrom(t))
			{
				Object a;
				try { a = (Object)Activator.CreateInstance(t, true); }
				catch (MissingMethodException)
				{
					a = t == typeof(Material) ? new Material((Shader)null) : (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
					a.id = ++Object.nextId;
				}
				a.objName = Unquote(v);
				return a;
			}
			Debug.LogError("Prefab " + file + ": cannot read a " + t.Name + " from " + v);
			return t.IsValueType ? Activator.CreateInstance(t) : null;
		}

		static GameObject Resolve(string path, GameObject self)
		{
			var t = self.tr;
			if (path.StartsWith("/")) { t = t.root; path = path.Substring(1); }
			foreach (var part in path.Split('/'))
			{
				if (part == "" || part == ".") continue;
				if (part == "..") t = t.par;
				else t = t.kids.FirstOrDefault(k => k.go.objName == part);
				if (t == null) return null;
			}
			return t.go;
		}

		internal static Type FindType(string name)
		{
			if (types.TryGetValue(name, out var t)) return t;
			t = Search(name);
			if (t == null)
			{
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies().ToArray())
					foreach (var r in a.GetReferencedAssemblies())
						try { Assembly.Load(r); } catch (Exception) { }
				t = Search(name);
			}
			return types[name] = t;
		}

		static Type Search(string name)
		{
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] all;
				try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
				foreach (var x in all)
					if ((x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract) return x;
			}
			return null;
		}

		static string StripComment(string s)
		{
			bool q = false;
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '"') q = !q;
				else if (s[i] == '#' && !q) return s.Substring(0, i);
			}
			return s;
		}

		static string Unquote(string s)
		{
			s = s.Trim();
			if (s.Length < 2 || s[0] != '"' || s[s.Length - 1] != '"') return s;
			var sb = new StringBuilder();
			for (int i = 1; i < s.Length - 1; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length - 1) { char c = s[++i]; sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c); }
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		// index of c outside quotes and brackets, or -1
		static int TopLevel(string s, char c)
		{
			int depth = 0; bool q = false;
			for (int i = 0; i < s.Length; i++)
			{
				char ch = s[i];
				if (ch == '"' && (i == 0 || s[i - 1] != '\\')) q = !q;
				if (q) continue;
				if (ch == '(' || ch == '[') depth++;
				else if (ch == ')' || ch == ']') depth--;
				else if (ch == c && depth == 0) return i;
			}
			return -1;
		}

		static int Match(string s, int open)
		{
			int depth = 0; bool q = false;
			for (int i = open; i < s.Length; i++)
			{
				char ch = s[i];
				if (ch == '"' && s[i - 1] != '\\') q = !q;
				if (q) continue;
				if (ch == '(' || ch == '[') depth++;
				else if ((ch == ')' || ch == ']') && --depth == 0) return i;
			}
			throw new FormatException("Prefab " + file + ": unbalanced brackets in " + s);
		}

		static List<string> Split(string s, char sep)
		{
			var parts = new List<string>();
			while (true)
			{
				int i = TopLevel(s, sep);
				string part = i < 0 ? s : s.Substring(0, i);
				if (part.Trim().Length > 0) parts.Add(part.Trim());
				if (i < 0) return parts;
				s = s.Substring(i + 1);
			}
		}
	}
}
