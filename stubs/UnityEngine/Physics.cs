// Stand-in for the Unity engine (physics): world-space box/sphere/capsule colliders, raycasts, overlaps, trigger messages, plain rigidbodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public struct Bounds
	{
		public Vector3 center;
		/// <summary>
		/// The size argument is dropped in this stub, so every Bounds keeps only its center, while
		/// Unity's Bounds stores the size and its extents as well.
		/// </summary>
		public Bounds(Vector3 center, Vector3 size) { this.center = center; }
	}

	public abstract class Collider : Component
	{
		internal bool en = true;
		public bool enabled { get { return en; } set { en = value; } }
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		internal bool Live { get { return en && !destroyed && go != null && go.activeInHierarchy; } }
		// signed distance from p to the shape, in world units
		internal abstract float Distance(Vector3 p);
		internal abstract Vector3 WorldCenter { get; }
		internal abstract float Reach { get; }
		public Bounds bounds { get { float r = Reach; return new Bounds(WorldCenter, Vector3.one * (2 * r)); } }
		internal bool Cast(Vector3 o, Vector3 d, float max, out float t)
		{
			t = 0;
			if (Distance(o) <= 0) return false;
			if (Vector3.Cross(d, WorldCenter - o).magnitude > Reach + 1e-3f || Vector3.Dot(WorldCenter - o, d) < -Reach) return false;
			for (int i = 0; i < 400; i++)
			{
				float s = Distance(o + d * t);
				if (s < 1e-4f) return t <= max;
				t += s;
				if (t > max) return false;
			}
			return false;
		}
		internal static float MaxAbs(Vector3 v) { return Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z))); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal Vector3 Half { get { var s = Vector3.Scale(size, transform.lossyScale) * 0.5f; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
		internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal override float Reach { get { return Half.magnitude; } }
		internal override float Distance(Vector3 p)
		{
			var q = Quaternion.Inverse(transform.rotation) * (p - WorldCenter);
			var h = Half;
			var d = new Vector3(Math.Abs(q.x) - h.x, Math.Abs(q.y) - h.y, Math.Abs(q.z) - h.z);
			return Vector3.Max(d, Vector3.zero).magnitude + Math.Min(Math.Max(d.x, Math.Max(d.y, d.z)), 0);
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal override float Reach { get { return radius * MaxAbs(transform.lossyScale); } }
		internal override float Distance(Vector3 p) { return (p - WorldCenter).magnitude - Reach; }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
		internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal void Segment(out Vector3 a, out Vector3 b, out float r)
		{
			var s = transform.lossyScale;
			float along = Math.Abs(direction == 0 ? s.x : direction == 1 ? s.y : s.z);
			float across = direction == 0 ? Math.Max(Math.Abs(s.y), Math.Abs(s.z)) : direction == 1 ? Math.Max(Math.Abs(s.x), Math.Abs(s.z)) : Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			r = radius * across;
			float half = Math.Max(0, height * along * 0.5f - r);
			var axis = transform.rotation * (direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward);
			var c = WorldCenter;
			a = c - axis * half; b = c + axis * half;
		}
		internal override float Reach { get { Segment(out var a, out var b, out var r); return (b - a).magnitude * 0.5f + r; } }
		internal override float Distance(Vector3 p) { Segment(out var a, out var b, out var r); return Physics.SegDist(p, a, b) - r; }
	}

	public struct RaycastHit
	{
		internal Collider col;
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get { return col; } }
		public Transform transform { get { return Object.Alive(col) ? col.transform : null; } }
	}

	public class Rigidbody : Component
	{
		Vector3 accel;
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool freezeRotation { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			float m = mass > 0 ? mass : 1;
			switch (mode)
			{
				case ForceMode.Force: accel += force / m; break;
				case ForceMode.Acceleration: accel += force; break;
				case ForceMode.Impulse: velocity += force / m; break;
				default: velocity += force; break;
			}
		}
		/// <summary>
		/// The position is ignored here, so no torque results, whereas Unity also turns the body by
		/// the torque from the position's offset to the center of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(force, mode); }
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			var d = transform.position - (position - Vector3.up * upwardsModifier);
			float dist = (transform.position - position).magnitude;
			if (radius > 0 && dist > radius) return;
			float k = radius > 0 ? 1 - dist / radius : 1;
			AddForce(d.normalized * force * k, mode);
		}
		/// <summary>
		/// Bodies move by velocity alone: unlike Unity, no contact with other colliders is resolved
		/// here and no collision messages are sent, so rigidbodies pass through each other.
		/// </summary>
		internal void Integrate(float dt)
		{
			if (isKinematic) { accel = Vector3.zero; return; }
			var v = velocity + accel * dt + (useGravity ? Physics.gravity * dt : Vector3.zero);
			accel = Vector3.zero;
			if (drag > 0) v *= Math.Max(0, 1 - drag * dt);
			var c = constraints;
			if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			velocity = v;
			if (v.sqrMagnitude > 0) transform.position += v * dt;
			var w = angularVelocity;
			// Any one rotation-freeze flag stops all rotation here, whereas Unity freezes only the
			// axes that are flagged.
			if (!freezeRotation && (c & RigidbodyConstraints.FreezeRotation) == 0 && w.sqrMagnitude > 1e-10f)
				transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5, AllLayers = -1;
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		public static bool queriesHitTriggers { get; set; } = true;
		static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

		static List<Collider> All(int mask, bool? hitTriggers = null)
		{
			bool triggers = hitTriggers ?? queriesHitTriggers;
			var l = new List<Collider>();
			foreach (var go in Host.objects.ToArray())
				if (go.activeInHierarchy && (mask & (1 << go.layer)) != 0)
					foreach (var c in go.comps) if (c is Collider col && col.Live && (triggers || !col.isTrigger)) l.Add(col);
			return l;
		}

		internal static RaycastHit MakeHit(Collider c, Vector3 o, Vector3 d, float t)
		{
			return new RaycastHit { col = c, point = o + d * t, distance = t };
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			var d = direction.normalized;
			var hits = new List<RaycastHit>();
			if (d.sqrMagnitude == 0) return hits.ToArray();
			foreach (var c in All(layerMask))
				if (c.Cast(origin, d, maxDistance, out float t)) hits.Add(MakeHit(c, origin, d, t));
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			var all = RaycastAll(origin, direction, maxDistance, layerMask);
			hitInfo = all.Length > 0 ? all[0] : new RaycastHit();
			return all.Length > 0;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			return All(layerMask).Where(c => c.Distance(position) <= radius).ToArray();
		}

		internal static float SegDist(Vector3 p, Vector3 a, Vector3 b)
		{
			var ab = b - a;
			float l = ab.sqrMagnitude;
			float t = l < 1e-12f ? 0 : Mathf.Clamp01(Vector3.Dot(p - a, ab) / l);
			return (p - (a + ab * t)).magnitude;
		}

		static bool Overlap(Collider a, Collider b)
		{
			if ((a.WorldCenter - b.WorldCenter).magnitude > a.Reach + b.Reach) return false;
			if (a is BoxCollider ba && b is BoxCollider bb) return BoxBox(ba, bb);
			if (a is BoxCollider) { var t = a; a = b; b = t; }
			Vector3 p0, p1; float r;
			if (a is CapsuleCollider cap) cap.Segment(out p0, out p1, out r);
			else { p0 = p1 = a.WorldCenter; r = a.Reach; }
			float lo = 0, hi = 1;
			for (int i = 0; i < 40 && (p1 - p0).sqrMagnitude > 1e-12f; i++)
			{
				float m1 = lo + (hi - lo) / 3, m2 = hi - (hi - lo) / 3;
				if (b.Distance(Vector3.Lerp(p0, p1, m1)) < b.Distance(Vector3.Lerp(p0, p1, m2))) hi = m2; else lo = m1;
			}
			return b.Distance(Vector3.Lerp(p0, p1, (lo + hi) / 2)) <= r;
		}

		static bool BoxBox(BoxCollider a, BoxCollider b)
		{
			Quaternion ra = a.transform.rotation, rb = b.transform.rotation;
			Vector3[] A = { ra * Vector3.right, ra * Vector3.up, ra * Vector3.forward }, B = { rb * Vector3.right, rb * Vector3.up, rb * Vector3.forward };
			Vector3 ha = a.Half, hb = b.Half, d = b.WorldCenter - a.WorldCenter;
			var axes = new List<Vector3>(A.Concat(B));
			foreach (var x in A) foreach (var y in B) { var c = Vector3.Cross(x, y); if (c.sqrMagnitude > 1e-8f) axes.Add(c.normalized); }
			foreach (var ax in axes)
			{
				float pa = 0, pb = 0;
				for (int i = 0; i < 3; i++) { pa += ha[i] * Math.Abs(Vector3.Dot(A[i], ax)); pb += hb[i] * Math.Abs(Vector3.Dot(B[i], ax)); }
				if (Math.Abs(Vector3.Dot(d, ax)) > pa + pb) return false;
			}
			return true;
		}

		internal static void Step(float dt)
		{
			foreach (var go in Host.objects.ToArray())
				if (go.activeInHierarchy) foreach (var c in go.comps.ToArray()) if (c is Rigidbody rb && !rb.destroyed) rb.Integrate(dt);
			var cols = All(AllLayers, true);
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					// Pairs are tested without looking for a Rigidbody, so two static colliders
					// still exchange trigger messages here; Unity sends them only when at least
					// one of the two has a Rigidbody.
					if ((a.isTrigger || b.isTrigger) && !ReferenceEquals(a.go, b.go) && Overlap(a, b))
						now.Add(a.id < b.id ? (a, b) : (b, a));
				}
			foreach (var p in now.ToArray()) Send(p, overlaps.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in overlaps) if (!now.Contains(p) && p.Item1.Live && p.Item2.Live) Send(p, "OnTriggerExit");
			overlaps = now;
		}

		static void Send((Collider, Collider) p, string msg)
		{
			Deliver(p.Item1, p.Item2, msg);
			Deliver(p.Item2, p.Item1, msg);
		}
		static void Deliver(Collider self, Collider other, string msg)
		{
			if (!self.Live || !other.Live) return;
			Messages.SendTo(self.go, msg, other);
			var rb = self.attachedRigidbody;
			if (rb != null && !ReferenceEquals(rb.go, self.go)) Messages.SendTo(rb.go, msg, other);
		}

		internal static void Reset() { overlaps.Clear(); }
	}
}
