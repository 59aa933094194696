// Stand-in for the Unity engine (Transform): parent/child tree with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform par;
		internal readonly List<Transform> kids = new List<Transform>();

		internal Transform() { }

		internal void Walk(List<Transform> into) { into.Add(this); foreach (var k in kids.ToArray()) k.Walk(into); }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value.normalized; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 position
		{
			get { return par == null ? lp : par.TransformPoint(lp); }
			set { lp = par == null ? value : par.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return par == null ? lr : par.rotation * lr; }
			set { lr = (par == null ? value : Quaternion.Inverse(par.rotation) * value).normalized; }
		}
		/// <summary>
		/// World scale here is the component-wise product of local scales up the tree, ignoring any
		/// rotation in between, whereas Unity derives lossyScale from the full world matrix, so the
		/// two differ under a rotated, non-uniformly scaled parent.
		/// </summary>
		public Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = lp + lr * Vector3.Scale(ls, p);
			return par == null ? v : par.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (par != null) p = par.InverseTransformPoint(p);
			return Vector3.Scale(Quaternion.Inverse(lr) * (p - lp), Inv(ls));
		}
		static Vector3 Inv(Vector3 s) { return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public Transform parent { get { return par; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, par)) return;
			for (var t = p; t != null; t = t.par) if (ReferenceEquals(t, this)) return;
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			Host.ChangeActivity(go, () =>
			{
				if (par != null) par.kids.Remove(this);
				par = p;
				if (p != null) p.kids.Add(this);
			});
			if (worldPositionStays)
			{
				rotation = wr; position = wp;
				ls = p == null ? ws : Vector3.Scale(ws, Inv(p.lossyScale));
			}
		}
		public Transform root { get { var t = this; while (t.par != null) t = t.par; return t; } }
		public int childCount { get { return kids.Count; } }
		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
			{
				Transform next = null;
				if (part == "..") next = t.par;
				else foreach (var k in t.kids) if (k.go.objName == part) { next = k; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		/// <summary>
		/// This stub enumerates a snapshot of the children, so children added or removed during the
		/// loop don't change it, unlike Unity, which reads the live child list by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			var d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
		}
		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.Self ? TransformDirection(translation) : translation; }
		public void Translate(Vector3 translation, Transform relativeTo) { position += relativeTo != null ? relativeTo.TransformDirection(translation) : translation; }
	}
}
