// Stand-in for the Unity engine (components and assets): Camera, renderers, lights, particles, GUI elements, animation, audio, NavMeshAgent, blank art.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum LightType { Spot, Directional, Point, Area }
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Rect pixelRect { get { var r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); } set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); } }
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }
		float? aspectSet;
		public float aspect { get { var p = pixelRect; return aspectSet ?? (p.height > 0 ? p.width / p.height : 1f); } set { aspectSet = value; } }

		public static Camera main
		{
			get
			{
				foreach (var go in Host.objects.ToArray())
					if (go.CompareTag("MainCamera") && go.activeInHierarchy)
						foreach (var c in go.comps) if (c is Camera cam && cam.en && !cam.destroyed) return cam;
				return null;
			}
		}
		public static Camera[] allCameras
		{
			get
			{
				var l = new List<Camera>();
				foreach (var go in Host.objects.ToArray()) if (go.activeInHierarchy) foreach (var c in go.comps) if (c is Camera cam && cam.en) l.Add(cam);
				return l.ToArray();
			}
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		// camera-local point for a viewport point at depth z
		Vector3 ViewLocal(Vector3 v)
		{
			float sx = (2 * v.x - 1), sy = (2 * v.y - 1);
			if (orthographic) return new Vector3(sx * orthographicSize * aspect, sy * orthographicSize, v.z);
			return new Vector3(sx * TanHalf * aspect * v.z, sy * TanHalf * v.z, v.z);
		}
		public Ray ViewportPointToRay(Vector3 position)
		{
			var t = transform;
			if (orthographic)
			{
				var l = ViewLocal(new Vector3(position.x, position.y, nearClipPlane));
				return new Ray(t.position + t.rotation * l, t.forward);
			}
			var near = ViewLocal(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(t.position + t.rotation * near, t.rotation * near);
		}
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
		public Vector3 ViewportToWorldPoint(Vector3 position) { return transform.position + transform.rotation * ViewLocal(position); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (orthographic) return new Vector3((l.x / (orthographicSize * aspect) + 1) / 2, (l.y / orthographicSize + 1) / 2, l.z);
			float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
			return new Vector3((l.x / (z * TanHalf * aspect) + 1) / 2, (l.y / (z * TanHalf) + 1) / 2, l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { var r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; objName = shader != null ? shader.name : ""; }
		public Material(Material source) { shader = source.shader; objName = source.objName; foreach (var kv in source.props) props[kv.Key] = kv.Value; }
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public bool HasProperty(string name) { return props.ContainsKey(name); }
		public void SetColor(string name, Color c) { props[name] = c; }
		public Color GetColor(string name) { return props.TryGetValue(name, out var v) ? (Color)v : Color.white; }
		public void SetFloat(string name, float f) { props[name] = f; }
		public float GetFloat(string name) { return props.TryGetValue(name, out var v) ? (float)v : 0f; }
		public void SetTexture(string name, Texture t) { props[name] = t; }
		public Texture GetTexture(string name) { return props.TryGetValue(name, out var v) ? v as Texture : null; }
	}
	public class Shader : Object { public static Shader Find(string name) { return new Shader { objName = name }; } }
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Sprite : Object { public Rect rect { get; set; } public Texture2D texture { get; set; } }
	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
	}
	public class AudioClip : Object
	{
		public float length { get; set; }
		public int samples { get; set; }
		public int channels { get; set; } = 1;
		public int frequency { get; set; } = 44100;
	}

	public class Renderer : Component
	{
		internal bool en = true;
		Material[] mats = new Material[0];
		public bool enabled { get { return en; } set { en = value; } }
		public bool isVisible { get { return en && go.activeInHierarchy; } }
		public Material material { get { if (mats.Length == 0) mats = new[] { new Material((Shader)null) }; return mats[0]; } set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return mats; } set { mats = value ?? new Material[0]; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		Vector3[] pts = new Vector3[2];
		public bool useWorldSpace { get; set; } = true;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public int positionCount { get { return pts.Length; } set { Array.Resize(ref pts, value); } }
		public void SetVertexCount(int count) { positionCount = count; }
		public void SetPosition(int index, Vector3 position) { pts[index] = position; }
		public Vector3 GetPosition(int index) { return pts[index]; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
	}

	public class ParticleSystem : Component
	{
		double startedAt = double.NaN;
		bool paused;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float duration { get; set; } = 5f;
		public float startLifetime { get; set; } = 5f;
		public float startSpeed { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public float emissionRate { get; set; } = 10f;
		public int particleCount { get; private set; }
		public bool enableEmission { get; set; } = true;
		public float time { get { return double.IsNaN(startedAt) ? 0 : (float)(Time.t - startedAt); } }
		public bool isPlaying { get { return !double.IsNaN(startedAt) && !paused && (loop || time < duration + startLifetime); } }
		public bool isStopped { get { return !isPlaying && !paused; } }
		public bool isPaused { get { return paused; } }
		public bool IsAlive() { return isPlaying || particleCount > 0; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { if (!isPlaying) startedAt = Time.t; paused = false; if (withChildren) foreach (var p in Kids()) p.Play(false); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { startedAt = double.NaN; paused = false; particleCount = 0; if (withChildren) foreach (var p in Kids()) p.Stop(false); }
		public void Pause() { paused = true; }
		public void Clear() { particleCount = 0; }
		public void Emit(int count) { particleCount += count; }
		IEnumerable<ParticleSystem> Kids() { foreach (var p in go.GetComponentsInChildren<ParticleSystem>(true)) if (!ReferenceEquals(p, this)) yield return p; }
	}

	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
		public virtual Rect GetScreenRect() { return new Rect(); }
	}
	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
		public override Rect GetScreenRect() { var p = transform.position; var r = pixelInset; return new Rect(p.x * Screen.width + r.x, p.y * Screen.height + r.y, r.width, r.height); }
	}

	public class AnimationState
	{
		internal double startedAt = double.NaN;
		float spd = 1f;
		public string name { get; set; }
		public AnimationClip clip { get; set; }
		public bool enabled { get { return !double.IsNaN(startedAt); } set { if (value && !enabled) startedAt = Time.t; else if (!value) startedAt = double.NaN; } }
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip != null ? clip.length : 1f; } }
		public float speed { get { return spd; } set { float t = time; spd = value; if (enabled) time = t; } }
		public float time
		{
			get { return enabled ? (float)((Time.t - startedAt) * spd) : 0f; }
			set { startedAt = spd != 0 ? Time.t - value / spd : Time.t; }
		}
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
		internal bool Playing { get { return enabled && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || time < length); } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public AnimationState this[string name] { get { return State(name, false); } }
		AnimationState State(string name, bool create)
		{
			foreach (var s in states) if (s.name == name) return s;
			if (!create) return null;
			var st = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : new AnimationClip { objName = name }, wrapMode = wrapMode };
			states.Add(st);
			return st;
		}
		public void AddClip(AnimationClip clip, string newName) { var s = State(newName, true); s.clip = clip; s.wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode; }
		public AnimationClip GetClip(string name) { return State(name, false)?.clip; }
		public bool isPlaying { get { foreach (var s in states) if (s.Playing) return true; return false; } }
		public bool IsPlaying(string name) { var s = State(name, false); return s != null && s.Playing; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			foreach (var s in states) s.enabled = false;
			var st = State(animation, true);
			st.time = 0;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
		public void Blend(string animation) { State(animation, true).enabled = true; }
		public void Stop() { foreach (var s in states) s.enabled = false; }
		public void Stop(string name) { var s = State(name, false); if (s != null) s.enabled = false; }
		public void Rewind() { foreach (var s in states) if (s.enabled) s.time = 0; }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
	}


	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		int stateHash;
		double stateStart;
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public static int StringToHash(string name) { unchecked { int h = 23; foreach (var c in name ?? "") h = h * 31 + c; return h; } }
		T Get<T>(int id) { return parameters.TryGetValue(id, out var v) && v is T t ? t : default(T); }
		public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
		public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
		public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
		public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
		public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
		public int GetInteger(string name) { return Get<int>(StringToHash(name)); }
		public void SetTrigger(string name) { parameters[StringToHash(name)] = true; }
		public void ResetTrigger(string name) { parameters[StringToHash(name)] = false; }
		public void Play(string stateName) { Play(StringToHash(stateName)); }
		public void Play(string stateName, int layer, float normalizedTime = 0f) { Play(StringToHash(stateName)); }
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f) { stateHash = stateNameHash; stateStart = Time.t; }
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName); }
	}

	public class AudioSource : Behaviour
	{
		double startedAt;
		bool playing, pausedFlag;
		public readonly List<AudioClip> played = new List<AudioClip>();
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get { return playing ? (float)(Time.rt - startedAt) : 0f; } set { startedAt = Time.rt - value; } }
		public bool isPlaying
		{
			get { return playing && !pausedFlag && (loop || clip == null || clip.length <= 0 || (Time.rt - startedAt) * Math.Abs(pitch) < clip.length); }
		}
		public void Play() { playing = true; pausedFlag = false; startedAt = Time.rt; played.Add(clip); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(clip); }
		public void Stop() { playing = false; pausedFlag = false; }
		public void Pause() { pausedFlag = true; }
		public void UnPause() { pausedFlag = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}
	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }
	public class NavMeshAgent : Behaviour
	{
		Vector3 dest;
		bool path, stopped;
		public float speed { get; set; } = 3.5f;
		public float angularSpeed { get; set; } = 120f;
		public float stoppingDistance { get; set; }
		public bool autoBraking { get; set; } = true;
		public bool updatePosition { get; set; } = true;
		public bool updateRotation { get; set; } = true;
		public Vector3 velocity { get; set; }
		public Vector3 desiredVelocity { get { return velocity; } }
		public Vector3 destination { get { return path ? dest : transform.position; } set { SetDestination(value); } }
		public bool hasPath { get { return path; } }
		public bool pathPending { get { return false; } }
		public bool isOnNavMesh { get { return true; } }
		public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
		public bool isStopped { get { return stopped; } set { stopped = value; if (value) velocity = Vector3.zero; } }
		public float remainingDistance { get { return path ? Vector3.Distance(transform.position, dest) : 0f; } }
		public bool SetDestination(Vector3 target) { dest = target; path = true; return true; }
		public void ResetPath() { path = false; velocity = Vector3.zero; }
		public void Stop() { isStopped = true; }
		public void Resume() { stopped = false; }
		public bool Warp(Vector3 newPosition) { transform.position = newPosition; return true; }
		internal void Step(float dt)
		{
			if (!path || stopped || dt <= 0) { velocity = Vector3.zero; return; }
			var pos = transform.position;
			var to = dest - pos;
			float dist = to.magnitude, left = dist - stoppingDistance;
			if (left <= 1e-4f) { velocity = Vector3.zero; return; }
			var dir = to / dist;
			if (updatePosition) transform.position = pos + dir * Math.Min(speed * dt, left);
			velocity = dir * speed;
			var flat = new Vector3(dir.x, 0, dir.z);
			if (updateRotation && flat.sqrMagnitude > 1e-8f)
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * dt);
		}
	}
}
