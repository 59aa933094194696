// Stand-in for the Unity engine (object model): Object with fake null, Component, Behaviour, MonoBehaviour, GameObject.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		internal string objName = "";
		public virtual string name { get { return objName; } set { objName = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !Alive(this); }
		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !Alive(a), bn = !Alive(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (Alive(obj)) Host.QueueDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (Alive(go)) go.transform.root.gameObject.keep = true;
		}
		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation, null); }

		public static Object FindObjectOfType(Type type) { var a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in Host.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (var c in go.comps) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			var arr = (Object[])Array.CreateInstance(type, found.Count);
			for (int i = 0; i < arr.Length; i++) arr[i] = found[i];
			return arr;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.tr; } }
		public override string name { get { return go != null ? go.name : objName; } set { if (go != null) go.name = value; else objName = value; } }
		public string tag { get { return go.tag; } }
		public bool CompareTag(string tag) { return go.CompareTag(tag); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool en = true;
		public bool enabled { get { return en; } set { if (en == value) return; en = value; Host.EnabledChanged(this); } }
		public bool isActiveAndEnabled { get { return en && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableSent;
		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Host.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, c => ReferenceEquals(c.root, routine)); }
		public void StopAllCoroutines() { Host.StopCoroutines(this, c => true); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal Transform tr;
		internal bool self = true, template, keep;
		string tagValue = "Untagged";
		/// <summary>
		/// Any int is stored in this stub, unlike Unity, which rejects layers outside 0 to 31 with
		/// an error.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			objName = name;
			template = Host.Building;
			tr = new Transform();
			tr.go = this;
			comps.Add(tr);
			if (!template) Host.objects.Add(this);
			foreach (var t in components) AddComponent(t);
		}
		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any non-empty string is accepted as a tag, because this stub keeps no list of defined
		/// tags; Unity throws for a tag that is not defined.
		/// </summary>
		public string tag { get { return tagValue; } set { tagValue = string.IsNullOrEmpty(value) ? "Untagged" : value; } }
		public bool CompareTag(string tag) { return tagValue == tag; }
		public bool activeSelf { get { return self; } }
		internal bool ActiveChain { get { return self && (tr.par == null || tr.par.go.ActiveChain); } }
		public bool activeInHierarchy { get { return !template && !destroyed && ActiveChain; } }
		public void SetActive(bool value)
		{
			if (self == value || destroyed) return;
			Host.ChangeActivity(this, () => self = value);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return tr;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			if (activeInHierarchy) Host.ActivateComponent(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in comps) if (c is T t && !c.destroyed) return t;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (var c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (var c in comps) if ((c.GetType().Name == type || c.GetType().FullName == type) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var l = new List<T>();
			foreach (var c in comps) if (c is T t && !c.destroyed) l.Add(t);
			return l.ToArray();
		}
		internal void Collect<T>(List<T> into, bool inactive, bool first)
		{
			if (!inactive && !ActiveChain) return;
			foreach (var c in comps) if (c is T t && !c.destroyed) { into.Add(t); if (first) return; }
			foreach (var k in tr.kids.ToArray()) { k.go.Collect(into, inactive, first); if (first && into.Count > 0) return; }
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var l = new List<T>();
			Collect(l, includeInactive, true);
			return l.Count > 0 ? l[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var l = new List<T>();
			Collect(l, includeInactive, false);
			return l.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (var t = tr; t != null; t = t.par)
				if (t.go.ActiveChain) { var c = t.go.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Messages.SendTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains("/"))
			{
				var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (var go in Host.objects.ToArray())
					if (go.tr.par == null && go.name == parts[0] && go.activeInHierarchy)
					{
						var t = parts.Length > 1 ? go.tr.Find(parts[1]) : go.tr;
						if (t != null && t.go.activeInHierarchy) return t.go;
					}
				return null;
			}
			foreach (var go in Host.objects.ToArray()) if (go.objName == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (var go in Host.objects.ToArray()) if (go.tagValue == tag && go.activeInHierarchy) return go;
			return null;
		}
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var l = new List<GameObject>();
			foreach (var go in Host.objects.ToArray()) if (go.tagValue == tag && go.activeInHierarchy) l.Add(go);
			return l.ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; } }
}
