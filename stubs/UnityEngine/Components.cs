// Stand-in for the Unity engine (components and assets): Camera, renderers, lights, particles, GUI elements, animation, audio, NavMeshAgent, blank art.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Rect pixelRect { get { var r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); } }
		public float aspect { get { var p = pixelRect; return p.height > 0 ? p.width / p.height : 1f; } }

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
		public Material(Shader shader) { objName = shader != null ? shader.name : ""; }
	}
	public class Shader : Object { }
	public class Texture : Object
	{
	}
	public class Sprite : Object { }
	public class AnimationClip : Object
	{
	}
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class Renderer : Component
	{
		internal bool en = true;
		public bool enabled { get { return en; } set { en = value; } }
	}
	public class MeshRenderer : Renderer { }

	public class Light : Behaviour
	{
	}

	public class ParticleSystem : Component
	{
		double startedAt = double.NaN;
		public bool loop { get; set; } = true;
		public float duration { get; set; } = 5f;
		public float startLifetime { get; set; } = 5f;
		public float time { get { return double.IsNaN(startedAt) ? 0 : (float)(Time.t - startedAt); } }
		public bool isPlaying { get { return !double.IsNaN(startedAt) && (loop || time < duration + startLifetime); } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { if (!isPlaying) startedAt = Time.t; if (withChildren) foreach (var p in Kids()) p.Play(false); }
		IEnumerable<ParticleSystem> Kids() { foreach (var p in go.GetComponentsInChildren<ParticleSystem>(true)) if (!ReferenceEquals(p, this)) yield return p; }
	}

	public class GUIElement : Behaviour
	{
	}
	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class AnimationState
	{
		internal double startedAt = double.NaN;
		public string name { get; set; }
		public bool enabled { get { return !double.IsNaN(startedAt); } set { if (value && !enabled) startedAt = Time.t; else if (!value) startedAt = double.NaN; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip { get; set; }
		AnimationState State(string name, bool create)
		{
			foreach (var s in states) if (s.name == name) return s;
			if (!create) return null;
			var st = new AnimationState { name = name };
			states.Add(st);
			return st;
		}
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		/// <summary>
		/// The mode is ignored, so every state stops whatever its layer. A name with no clip gets a
		/// new state and true, whereas Unity returns false for an animation it does not have.
		/// </summary>
		public bool Play(string animation, PlayMode mode)
		{
			foreach (var s in states) s.enabled = false;
			var st = State(animation, true);
			st.startedAt = Time.t;
			return true;
		}
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
	}


	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		public float speed { get; set; } = 1f;
		/// <summary>
		/// This is not Unity's hash, so the numbers agree only with other IDs made here; IDs copied
		/// from Unity will not match.
		/// </summary>
		public static int StringToHash(string name) { unchecked { int h = 23; foreach (var c in name ?? "") h = h * 31 + c; return h; } }
		T Get<T>(int id) { return parameters.TryGetValue(id, out var v) && v is T t ? t : default(T); }
		public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
		public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
		public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
		public void SetTrigger(string name) { parameters[StringToHash(name)] = true; }
	}

	public class AudioSource : Behaviour
	{
		double startedAt;
		bool playing;
		public readonly List<AudioClip> played = new List<AudioClip>();
		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		/// <summary>
		/// With no clip, Play leaves isPlaying true until Stop, where Unity plays nothing.
		/// </summary>
		public bool isPlaying
		{
			get { return playing && (loop || clip == null || clip.length <= 0 || (Time.rt - startedAt) * Math.Abs(pitch) < clip.length); }
		}
		public void Play() { playing = true; startedAt = Time.rt; played.Add(clip); }
		/// <summary>
		/// In Unity a one-shot sound makes isPlaying true while it plays; here it is only recorded
		/// in played.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
		public void Stop() { playing = false; }
	}

	public class NavMeshAgent : Behaviour
	{
		Vector3 dest;
		bool path;
		public float speed { get; set; } = 3.5f;
		public float angularSpeed { get; set; } = 120f;
		public float stoppingDistance { get; set; }
		public bool updatePosition { get; set; } = true;
		public bool updateRotation { get; set; } = true;
		public bool SetDestination(Vector3 target) { dest = target; path = true; return true; }
		public void ResetPath() { path = false; }
		/// <summary>
		/// Moves in a straight line at full speed towards the destination and turns only about the
		/// vertical axis, with no navmesh, obstacles or acceleration, unlike Unity's agent, which
		/// follows a computed path and accelerates.
		/// </summary>
		internal void Step(float dt)
		{
			if (!path || dt <= 0) return;
			var pos = transform.position;
			var to = dest - pos;
			float dist = to.magnitude, left = dist - stoppingDistance;
			if (left <= 1e-4f) return;
			var dir = to / dist;
			if (updatePosition) transform.position = pos + dir * Math.Min(speed * dt, left);
			var flat = new Vector3(dir.x, 0, dir.z);
			if (updateRotation && flat.sqrMagnitude > 1e-8f)
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * dt);
		}
	}
}
