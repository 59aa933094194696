// Stand-in for the Unity engine (player loop): Host frame loop, Time, lifecycle messages, Invoke, coroutines, Destroy, level loads.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool Building;
		internal static int frame;
		static string pendingLevel;
		public static Action<string> LevelLoaded;

		class Pending { public Object o; public double due; }
		class InvokeEntry { public MonoBehaviour mb; public string name; public double due; public float rate; public bool dead; }
		static readonly List<Pending> destroys = new List<Pending>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();

		public static void Run(float seconds)
		{
			double left = seconds;
			while (left > 1e-6) { float d = (float)Math.Min(1.0 / 30.0, left); Frame(d); left -= d; }
		}

		public static void Frame(float seconds)
		{
			if (pendingLevel != null) DoLoad();
			frame++;
			// The frame length is used as given, whereas Unity clamps deltaTime to
			// Time.maximumDeltaTime. One long Frame call can therefore run many fixed steps.
			Time.Advance(seconds);
			foreach (var mb in Live())
				if (!mb.started && mb.awoken && mb.en && Object.Alive(mb) && mb.go.activeInHierarchy) { mb.started = true; Messages.Call(mb, "Start", null); }
			float fdt = Time.fixedDeltaTime;
			if (Time.timeScale > 0 && fdt > 0)
				for (int n = 0; Time.ft + fdt <= Time.t + 1e-7; n++)
				{
					if (n == 100000) { Time.ft = Time.t; break; }
					Time.ft += fdt;
					Time.inFixed = true;
					try { Each("FixedUpdate"); Physics.Step(fdt); }
					finally { Time.inFixed = false; }
				}
			Each("Update");
			RunInvokes();
			RunCoroutines();
			foreach (var go in objects.ToArray())
				if (go.activeInHierarchy) foreach (var c in go.comps.ToArray()) if (c is NavMeshAgent a && a.en) a.Step(Time.deltaTime);
			Each("LateUpdate");
			RunDestroys();
			Input.EndFrame();
			if (pendingLevel != null) DoLoad();
		}

		public static void Reset()
		{
			foreach (var go in objects) { go.destroyed = true; foreach (var c in go.comps) c.destroyed = true; }
			objects.Clear(); destroys.Clear(); invokes.Clear(); coroutines.Clear();
			pendingLevel = null; frame = 0;
			Time.Reset(); Physics.Reset(); Input.Reset();
		}

		static List<MonoBehaviour> Live()
		{
			var l = new List<MonoBehaviour>();
			foreach (var go in objects.ToArray())
				if (go.activeInHierarchy) foreach (var c in go.comps) if (c is MonoBehaviour mb) l.Add(mb);
			return l;
		}

		static void Each(string message)
		{
			foreach (var mb in Live())
				if (mb.started && mb.en && Object.Alive(mb) && mb.go.activeInHierarchy) Messages.Call(mb, message, null);
		}

		internal static void ChangeActivity(GameObject go, Action change)
		{
			var all = new List<Transform>();
			go.tr.Walk(all);
			var before = all.Select(t => t.go.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < all.Count; i++) if (before[i] && !all[i].go.activeInHierarchy) Deactivate(all[i].go);
			for (int i = 0; i < all.Count; i++) if (!before[i] && all[i].go.activeInHierarchy) Activate(all[i].go);
		}

		internal static void ActivateTree(GameObject go)
		{
			var all = new List<Transform>();
			go.tr.Walk(all);
			foreach (var t in all) if (t.go.activeInHierarchy) Activate(t.go);
		}

		static void Activate(GameObject go) { foreach (var c in go.comps.ToArray()) ActivateComponent(c); }

		internal static void ActivateComponent(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb == null || !Object.Alive(mb) || !mb.go.activeInHierarchy) return;
			if (!mb.awoken) { mb.awoken = true; Messages.Call(mb, "Awake", null); }
			if (mb.en && !mb.enableSent && Object.Alive(mb) && mb.go.activeInHierarchy) { mb.enableSent = true; Messages.Call(mb, "OnEnable", null); }
		}

		static void Deactivate(GameObject go)
		{
			foreach (var c in go.comps.ToArray())
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, co => true);
					if (mb.enableSent) { mb.enableSent = false; Messages.Call(mb, "OnDisable", null); }
				}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			var mb = b as MonoBehaviour;
			if (mb == null || !Object.Alive(mb) || mb.go == null || !mb.go.activeInHierarchy || !mb.awoken) return;
			if (mb.en && !mb.enableSent) { mb.enableSent = true; Messages.Call(mb, "OnEnable", null); }
			else if (!mb.en && mb.enableSent) { mb.enableSent = false; Messages.Call(mb, "OnDisable", null); }
		}

		internal static void QueueDestroy(Object o, float t) { destroys.Add(new Pending { o = o, due = Time.t + Math.Max(0, t) }); }

		static void RunDestroys()
		{
			foreach (var p in destroys.ToArray())
				if (p.due <= Time.t + 1e-7) { destroys.Remove(p); DestroyNow(p.o); }
		}

		internal static void DestroyNow(Object o)
		{
			if (!Object.Alive(o)) return;
			if (o is GameObject g)
			{
				var all = new List<Transform>();
				g.tr.Walk(all);
				foreach (var t in all)
					foreach (var c in t.go.comps.ToArray())
						if (c is MonoBehaviour mb && mb.enableSent) { mb.enableSent = false; Messages.Call(mb, "OnDisable", null); }
				foreach (var t in all)
					foreach (var c in t.go.comps.ToArray())
						if (c is MonoBehaviour mb && mb.awoken) Messages.Call(mb, "OnDestroy", null);
				if (g.tr.par != null) { g.tr.par.kids.Remove(g.tr); g.tr.par = null; }
				foreach (var t in all) objects.Remove(t.go);
				foreach (var t in all)
				{
					t.go.destroyed = true;
					foreach (var c in t.go.comps) c.destroyed = true;
				}
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.enableSent) { mb.enableSent = false; Messages.Call(mb, "OnDisable", null); }
					if (mb.awoken) Messages.Call(mb, "OnDestroy", null);
				}
				c.go.comps.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
		{
			invokes.Add(new InvokeEntry { mb = mb, name = name, due = Time.t + time, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			foreach (var e in invokes) if (ReferenceEquals(e.mb, mb) && (name == null || e.name == name)) e.dead = true;
		}
		static void RunInvokes()
		{
			foreach (var e in invokes.OrderBy(x => x.due).ToArray())
			{
				int guard = 0;
				while (!e.dead && e.due <= Time.t + 1e-6 && guard++ < 1000)
				{
					if (!Object.Alive(e.mb)) { e.dead = true; break; }
					if (e.rate < 0) e.dead = true; else e.due += Math.Max(e.rate, 1e-4f);
					var m = Messages.Find(e.mb.GetType(), e.name, 0);
					if (m == null) { Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.name + " couldn't be called."); e.dead = true; break; }
					Messages.Invoke(m, e.mb, null);
				}
			}
			invokes.RemoveAll(x => x.dead);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) { Debug.LogError("Coroutine routine is null"); return null; }
			if (mb.go == null || !mb.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = mb, root = routine, lastFrame = frame };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines) if (ReferenceEquals(c.owner, mb) && which(c)) c.done = true;
		}
		static void Step(Coroutine c)
		{
			while (true)
			{
				var top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e, LogType.Error); c.done = true; return; }
				if (c.done) return;
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				var y = top.Current;
				c.until = 0;
				if (y is WaitForSeconds w) { c.until = Time.t + w.seconds; return; }
				if (y is Coroutine co) { if (!co.done) c.waitFor = co; return; }
				if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
				// Any other yielded value, null and an AsyncOperation included, resumes on the
				// next frame's coroutine pass. Unity would wait for an AsyncOperation to finish.
				return;
			}
		}
		static void RunCoroutines()
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (!Object.Alive(c.owner) || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				if (c.lastFrame == frame) continue;
				if (c.waitFor != null) { if (!c.waitFor.done) continue; c.waitFor = null; }
				if (Time.t < c.until - 1e-6) continue;
				c.lastFrame = frame;
				Step(c);
			}
			coroutines.RemoveAll(x => x.done);
		}

		internal static void RequestLoad(string name)
		{
			pendingLevel = name;
		}
		static void DoLoad()
		{
			var name = pendingLevel;
			pendingLevel = null;
			foreach (var go in objects.ToArray())
				if (go.tr.par == null && !go.keep && !go.destroyed) DestroyNow(go);
			destroys.RemoveAll(p => !Object.Alive(p.o));
			Application.SetLoaded(name);
			try { LevelLoaded?.Invoke(name); }
			catch (Exception e) { Debug.LogException(e, LogType.Error); }
		}
	}

	public static class Time
	{
		internal static double t, ft, rt;
		internal static float dt, udt;
		internal static bool inFixed;
		static float scale = 1;
		public static float time { get { return (float)(inFixed ? ft : t); } }
		/// <summary>
		/// Counts the simulated seconds handed to Frame, not the wall clock as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)rt; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : dt; } }
		public static float unscaledDeltaTime { get { return udt; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		internal static void Advance(float seconds)
		{
			udt = seconds; dt = seconds * scale;
			t += dt; rt += seconds;
		}
		internal static void Reset() { t = ft = rt = 0; dt = udt = 0; scale = 1; fixedDeltaTime = 0.02f; inFixed = false; }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class AsyncOperation : YieldInstruction
	{
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal double until;
		internal bool done;
		internal Coroutine waitFor;
		internal int lastFrame;
	}

	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int, Type), MethodInfo> cache = new Dictionary<(Type, string, int, Type), MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// argc 0: parameterless only; 1: one parameter accepting arg (or any one parameter when arg is null), else parameterless
		internal static MethodInfo Find(Type type, string name, int argc, Type argType = null)
		{
			var key = (type, name, argc, argType);
			if (cache.TryGetValue(key, out var found)) return found;
			MethodInfo zero = null, one = null;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (var m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					var ps = m.GetParameters();
					if (ps.Length == 0 && zero == null) zero = m;
					else if (ps.Length == 1 && argc == 1 && one == null && (argType == null || ps[0].ParameterType.IsAssignableFrom(argType))) one = m;
				}
				if (zero != null || one != null) break;
			}
			var r = argc == 1 && one != null ? one : zero;
			cache[key] = r;
			return r;
		}

		internal static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, LogType.Error); }
			catch (Exception e) { Debug.LogException(e, LogType.Error); }
			return null;
		}

		internal static bool Call(MonoBehaviour mb, string name, object arg, bool hasArg = false)
		{
			var m = Find(mb.GetType(), name, hasArg ? 1 : 0, arg?.GetType());
			if (m == null) return false;
			var r = Invoke(m, mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
			if (r is IEnumerator e && Object.Alive(mb) && mb.go.activeInHierarchy) Host.StartCoroutine(mb, e);
			return true;
		}

		internal static bool SendTo(GameObject go, string name, object arg)
		{
			if (!Object.Alive(go) || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (var c in go.comps.ToArray())
				if (c is MonoBehaviour mb && Object.Alive(mb)) any |= Call(mb, name, arg, arg != null);
			return any;
		}
	}

	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				var a = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				a.id = ++Object.nextId;
				a.objName = original.objName + "(Clone)";
				return a;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			bool prev = Host.Building;
			Host.Building = true;
			try { root = CopyTree(src, map); }
			finally { Host.Building = prev; }
			foreach (var kv in map)
				if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, kv.Value, map, 0);
			root.objName = src.objName + "(Clone)";
			foreach (var v in map.Values) if (v is GameObject g) { g.template = prev; if (!prev) Host.objects.Add(g); }
			if (parent != null)
			{
				root.tr.par = parent; parent.kids.Add(root.tr);
				if (pos.HasValue) { root.tr.position = pos.Value; root.tr.rotation = rot.Value; }
			}
			else
			{
				root.tr.lp = pos ?? src.tr.position;
				root.tr.lr = rot ?? src.tr.rotation;
			}
			if (!prev) Host.ActivateTree(root);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CopyTree(GameObject s, Dictionary<object, object> map)
		{
			var c = new GameObject(s.objName) { layer = s.layer };
			c.tag = s.tag; c.self = s.self;
			map[s] = c; map[s.tr] = c.tr;
			c.tr.lp = s.tr.lp; c.tr.lr = s.tr.lr; c.tr.ls = s.tr.ls;
			foreach (var comp in s.comps)
			{
				if (comp is Transform || comp.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(comp.GetType(), true);
				nc.go = c; c.comps.Add(nc); map[comp] = nc;
			}
			foreach (var k in s.tr.kids)
			{
				var ck = CopyTree(k.go, map);
				ck.tr.par = c.tr; c.tr.kids.Add(ck.tr);
			}
			return c;
		}

		static void CopyFields(object s, object d, Dictionary<object, object> map, int depth)
		{
			if (s is Behaviour sb) ((Behaviour)d).en = sb.en;
			for (var t = s.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Copies every field that is not readonly or [NonSerialized], private ones
					// included, whereas Unity copies only public and [SerializeField] fields.
					// Fields that TryCopy refuses, such as delegates, keep the values the fresh
					// instance was built with.
					if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					if (TryCopy(f.GetValue(s), map, depth, out var v)) f.SetValue(d, v);
				}
		}

		static bool TryCopy(object v, Dictionary<object, object> map, int depth, out object r)
		{
			r = v;
			if (v == null || v is string || v is ValueType) return true;
			if (v is Object o) { if (map.TryGetValue(o, out var m)) r = m; return true; }
			if (v is Delegate) return false;
			var t = v.GetType();
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) if (TryCopy(a.GetValue(i), map, depth + 1, out var e)) na.SetValue(e, i);
				r = na; return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var x in (IList)v) nl.Add(TryCopy(x, map, depth + 1, out var e) ? e : null);
				r = nl; return true;
			}
			// Plain [Serializable] classes are copied by value down to 8 levels here; Unity's
			// serializer goes to 10.
			if ((t.Attributes & TypeAttributes.Serializable) != 0 && depth < 8 && !(v is IEnumerable) && t.Assembly != typeof(object).Assembly)
			{
				var n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, n, map, depth + 1);
				r = n; return true;
			}
			return false;
		}
	}
}
