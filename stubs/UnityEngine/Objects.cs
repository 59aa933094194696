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
		public int GetInstanceID() { return id; }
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
		public static void DestroyImmediate(Object obj) { if (Alive(obj)) Host.DestroyNow(obj); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (Alive(go)) go.transform.root.gameObject.keep = true;
		}
		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation, null); }
		public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, null, null, parent); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Clone(original, position, rotation, parent); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, null, null, parent); }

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
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string tag) { return go.CompareTag(tag); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return go.GetComponents(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public T[] GetComponentsInParent<T>() { return go.GetComponentsInParent<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(methodName, value, options); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { go.SendMessageUpwards(methodName, null, options); }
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
		public bool useGUILayout { get; set; }
		public static void print(object message) { Debug.Log(message); }
		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Host.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Host.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Host.IsInvoking(this, methodName); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Messages.Find(GetType(), methodName, value == null ? 0 : 1);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return Host.StartCoroutine(this, e, methodName);
		}
		public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, c => ReferenceEquals(c.root, routine)); }
		public void StopCoroutine(Coroutine routine) { Host.StopCoroutines(this, c => ReferenceEquals(c, routine)); }
		public void StopCoroutine(string methodName) { Host.StopCoroutines(this, c => c.method == methodName); }
		public void StopAllCoroutines() { Host.StopCoroutines(this, c => true); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal Transform tr;
		internal bool self = true, template, keep;
		string tagValue = "Untagged";
		public int layer;
		public bool isStatic;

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
		public string tag { get { return tagValue; } set { tagValue = string.IsNullOrEmpty(value) ? "Untagged" : value; } }
		public bool CompareTag(string tag) { return tagValue == tag; }
		public bool activeSelf { get { return self; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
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
				foreach (var rt in new[] { r.m_Type0, r.m_Type1 }) if (rt != null && GetComponent(rt) == null) AddComponent(rt);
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
		public Component[] GetComponents(Type type)
		{
			var l = new List<Component>();
			foreach (var c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) l.Add(c);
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
		public Component GetComponentInChildren(Type type)
		{
			foreach (var c in GetComponentsInChildren<Component>()) if (type.IsInstanceOfType(c)) return c;
			return null;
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
		public T[] GetComponentsInParent<T>()
		{
			var l = new List<T>();
			for (var t = tr; t != null; t = t.par) l.AddRange(t.go.GetComponents<T>());
			return l.ToArray();
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Messages.SendTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			var all = new List<Transform>();
			tr.Walk(all);
			foreach (var t in all) any |= Messages.SendTo(t.go, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			for (var t = tr; t != null; t = t.par) any |= Messages.SendTo(t.go, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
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
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (var go in Host.objects.ToArray()) if (go.tagValue == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var l = new List<GameObject>();
			foreach (var go in Host.objects.ToArray()) if (go.tagValue == tag && go.activeInHierarchy) l.Add(go);
			return l.ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; } public Type m_Type1; public RequireComponent(Type a, Type b) { m_Type0 = a; m_Type1 = b; } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class PropertyAttribute : Attribute { }
	public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
	public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
}
