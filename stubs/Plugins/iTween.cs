// Stand-in for iTween 2.x: MoveTo/MoveFrom, ScaleTo/ScaleFrom, RotateTo/RotateFrom, ValueTo, PutOnPath and Hash.
// Each tween is an iTween component on its object that advances in Update on scaled time (or real time with
// "ignoretimescale"), after "delay", over "time" (or at "speed"); keys are case-insensitive, numbers of any type.
// A new tween of the same kind (move, scale, rotate, value) replaces the running one on that object. At the end it
// sends "oncomplete" (with "oncompleteparams") to "oncompletetarget" (default: its object) and removes itself;
// "onupdate" goes to "onupdatetarget" each frame (ValueTo passes the value). Only linear and quad/cubic easing.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic }
	public enum LoopType { none, loop, pingPong }
	internal enum Kind { Move, Scale, Rotate, Value }

	internal Kind kind;
	internal bool ignoreTimeScale;
	bool isLocal, prepared, running, done, back, ax, ay, az;
	float time, speed, delay, elapsed;
	EaseType ease;
	LoopType loop;
	Vector3 from, to, given;
	string onComplete, onUpdate;
	GameObject completeTarget, updateTarget;
	object completeParams, updateParams;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An odd trailing argument is dropped silently and a table is still returned, whereas
		// iTween logs an error and returns null for an odd count.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, true); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, false); }

	// Places the object on a Catmull-Rom curve through the points; percent is clamped to 0..1.
	public static void PutOnPath(GameObject target, Vector3[] path, float percent)
	{
		if (path == null || path.Length == 0) return;
		int n = path.Length;
		if (n == 1) { target.transform.position = path[0]; return; }
		float f = Mathf.Clamp01(percent) * (n - 1);
		int i = Math.Min((int)f, n - 2);
		float u = f - i;
		Vector3 a = path[Math.Max(i - 1, 0)], b = path[i], c = path[i + 1], d = path[Math.Min(i + 2, n - 1)];
		target.transform.position = 0.5f * (2f * b + (c - a) * u + (2f * a - 5f * b + 4f * c - d) * (u * u) + (3f * b - a - 3f * c + d) * (u * u * u));
	}

	internal static iTween Launch(GameObject target, Hashtable args, Kind kind, bool reverse)
	{
		Hashtable h = new Hashtable();
		foreach (DictionaryEntry e in args) h[e.Key.ToString().ToLowerInvariant()] = e.Value;
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind && !old.done) { old.done = true; Destroy(old); }
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.time = Num(h, "time", 1f);
		t.speed = Num(h, "speed", 0f);
		t.delay = Num(h, "delay", 0f);
		t.isLocal = Flag(h, "islocal");
		t.ignoreTimeScale = Flag(h, "ignoretimescale");
		// With no easetype this tween runs linear, unlike iTween, whose default ease is
		// easeOutExpo.
		t.ease = Pick(h["easetype"], EaseType.linear);
		t.loop = Pick(h["looptype"], LoopType.none);
		t.onComplete = h["oncomplete"] as string;
		t.completeTarget = h["oncompletetarget"] as GameObject ?? target;
		t.completeParams = h["oncompleteparams"];
		t.onUpdate = h["onupdate"] as string;
		t.updateTarget = h["onupdatetarget"] as GameObject ?? target;
		t.updateParams = h["onupdateparams"];
		if (kind == Kind.Value)
		{
			t.from = new Vector3(Num(h, "from", 0f), 0f, 0f);
			t.to = new Vector3(Num(h, "to", 0f), 0f, 0f);
			t.prepared = t.ax = true;
			return t;
		}
		object whole = h[kind == Kind.Move ? "position" : kind == Kind.Scale ? "scale" : "rotation"];
		Transform wt = whole as Transform;
		if (wt != null) whole = kind == Kind.Move ? (t.isLocal ? wt.localPosition : wt.position) : kind == Kind.Scale ? wt.localScale : (t.isLocal ? wt.localEulerAngles : wt.eulerAngles);
		if (whole is Quaternion) whole = ((Quaternion)whole).eulerAngles;
		if (whole is Vector3) { t.given = (Vector3)whole; t.ax = t.ay = t.az = true; }
		if (h.ContainsKey("x")) { t.given.x = Num(h, "x", 0f); t.ax = true; }
		if (h.ContainsKey("y")) { t.given.y = Num(h, "y", 0f); t.ay = true; }
		if (h.ContainsKey("z")) { t.given.z = Num(h, "z", 0f); t.az = true; }
		if (reverse)
		{
			t.to = t.Read();
			t.from = t.Mix(t.to, t.given);
			t.Write(t.from);
			t.prepared = true;
		}
		return t;
	}

	static float Num(Hashtable h, string key, float def)
	{
		object o = h[key];
		return o == null ? def : Convert.ToSingle(o, CultureInfo.InvariantCulture);
	}

	static bool Flag(Hashtable h, string key) { return h[key] is bool && (bool)h[key]; }

	static T Pick<T>(object o, T def) where T : struct
	{
		if (o is T) return (T)o;
		T v;
		return o is string && Enum.TryParse((string)o, true, out v) ? v : def;
	}

	Vector3 Read()
	{
		Transform tr = transform;
		if (kind == Kind.Move) return isLocal ? tr.localPosition : tr.position;
		if (kind == Kind.Scale) return tr.localScale;
		return isLocal ? tr.localEulerAngles : tr.eulerAngles;
	}

	Vector3 Mix(Vector3 v, Vector3 w)
	{
		return new Vector3(ax ? w.x : v.x, ay ? w.y : v.y, az ? w.z : v.z);
	}

	void Write(Vector3 v)
	{
		Transform tr = transform;
		v = Mix(Read(), v);
		if (kind == Kind.Move) { if (isLocal) tr.localPosition = v; else tr.position = v; }
		else if (kind == Kind.Scale) tr.localScale = v;
		else if (isLocal) tr.localEulerAngles = v;
		else tr.eulerAngles = v;
	}

	static float Turn(float a, float b)
	{
		float d = (b - a) % 360f;
		return a + (d > 180f ? d - 360f : d < -180f ? d + 360f : d);
	}

	void Begin()
	{
		if (!prepared) { from = Read(); to = Mix(from, given); }
		if (kind == Kind.Rotate) to = new Vector3(Turn(from.x, to.x), Turn(from.y, to.y), Turn(from.z, to.z));
		if (speed > 0f) time = (to - from).magnitude / speed;
		running = true;
	}

	void Update()
	{
		if (done) return;
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0f)
		{
			delay -= dt;
			if (delay > 0f) return;
			dt = -delay;
			delay = 0f;
		}
		if (!running) Begin();
		elapsed += dt;
		float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(back ? 1f - p : p);
		if (p < 1f) return;
		if (loop == LoopType.none)
		{
			done = true;
			Destroy(this);
			if (!string.IsNullOrEmpty(onComplete) && completeTarget != null) Send(completeTarget, onComplete, completeParams);
			return;
		}
		elapsed = 0f;
		if (loop == LoopType.pingPong) back = !back;
	}

	void Apply(float p)
	{
		Vector3 v = from + (to - from) * Ease(ease, p);
		if (kind != Kind.Value) Write(v);
		if (!string.IsNullOrEmpty(onUpdate) && updateTarget != null) Send(updateTarget, onUpdate, kind == Kind.Value ? (object)v.x : updateParams);
	}

	static void Send(GameObject go, string method, object arg)
	{
		if (arg == null) go.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}

	static float Ease(EaseType type, float p)
	{
		float q = 1f - p;
		switch (type)
		{
			case EaseType.easeInQuad: return p * p;
			case EaseType.easeOutQuad: return 1f - q * q;
			case EaseType.easeInOutQuad: return p < 0.5f ? 2f * p * p : 1f - 2f * q * q;
			case EaseType.easeInCubic: return p * p * p;
			case EaseType.easeOutCubic: return 1f - q * q * q;
			case EaseType.easeInOutCubic: return p < 0.5f ? 4f * p * p * p : 1f - 4f * q * q * q;
			default: return p;
		}
	}
}
