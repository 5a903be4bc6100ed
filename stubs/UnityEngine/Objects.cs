// Stands in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World }

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public class Object
	{
		internal bool destroyed;
		string objName = "";
		public virtual string name { get { return objName; } set { objName = value; } }

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return o == null ? destroyed : (o is Object u && this == u); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		internal Object Dup() { Object o = (Object)MemberwiseClone(); o.destroyed = false; return o; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!Dead(obj)) Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyImmediate(Object obj) { if (!Dead(obj)) Engine.Kill(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, template, keep;
		public int layer;
		/// <summary>
		/// Any string is accepted; Unity throws when a tag that is not defined in its tag manager
		/// is set.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool template)
		{
			this.name = name;
			this.template = template;
			if (!template) Engine.all.Add(this);
			Attach(new Transform());
		}

		public Transform transform { get { return (Transform)comps[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy
		{
			get { Transform p = transform.parent; return self && !template && !destroyed && (p == null || p.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value)
		{
			if (self != value) Engine.Reactivate(this, () => self = value);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour mb && !template) Engine.behs.Add(mb);
		}
		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			Attach(c);
			if (activeInHierarchy) Engine.Wake(c);
			return c;
		}
		public Component GetComponent(Type type) { return comps.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component { return comps.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> list = new List<T>();
			Engine.Walk(this, g => { if (includeInactive || g.activeInHierarchy) list.AddRange(g.comps.OfType<T>()); });
			return list.ToArray();
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			if (activeInHierarchy) foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && Engine.Call(mb, methodName, value, true)) found = true;
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored and DontRequireReceiver is always used, so a missing
			// receiver is never reported; Unity logs an error for RequireReceiver when nothing
			// picks the message up.
			Engine.Walk(this, g => { if (g.activeInHierarchy) g.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver); });
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in Engine.all.ToArray())
			{
				if (g.destroyed || g.name != parts[0] || !g.activeInHierarchy || (parts.Length > 1 && g.transform.parent != null)) continue;
				if (parts.Length == 1) return g;
				Transform t = g.transform.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Camera camera { get { return go.camera; } }
		public Collider collider { get { return go.collider; } }
		public Animation animation { get { return go.animation; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (go != null && go.activeInHierarchy)
				{
					if (value) Engine.Wake(this); else Engine.Sleep(this, false);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCo(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			System.Reflection.MethodInfo m = Engine.Method(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCo(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null), methodName);
		}
		public void StopCoroutine(string methodName) { Engine.cos.ForEach(c => { if (c.owner == this && c.method == methodName) c.done = true; }); }
		/// <summary>
		/// Internal here, so scripts can't call it; Unity's StopAllCoroutines is public.
		/// </summary>
		internal void StopAllCoroutines() { Engine.cos.ForEach(c => { if (c.owner == this) c.done = true; }); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.owner == this && i.method == methodName); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform par;
		internal readonly List<Transform> kids = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return par; }
			set
			{
				if (par == value) return;
				Vector3 p = position, s = lossyScale, e = eulerAngles;
				Engine.Reactivate(go, () =>
				{
					if (par != null) par.kids.Remove(this);
					par = value;
					if (value != null) value.kids.Add(this);
				});
				position = p;
				lossyScale = s;
				eulerAngles = e;
			}
		}
		public Transform root { get { return par == null ? this : par.root; } }
		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }
		public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.kids.FirstOrDefault(k => k.go.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		internal Vector3 lossyScale
		{
			get { return par == null ? localScale : Vector3.Scale(par.lossyScale, localScale); }
			private set { Vector3 ps = par == null ? Vector3.one : par.lossyScale; localScale = new Vector3(Div(value.x, ps.x), Div(value.y, ps.y), Div(value.z, ps.z)); }
		}
		static float Div(float a, float b) { return b == 0f ? a : a / b; }
		public Vector3 position
		{
			// World position is only scaled by the parents and ignores their rotation; Unity also
			// rotates the local position by the parent's rotation.
			get { return par == null ? localPosition : par.position + Vector3.Scale(par.lossyScale, localPosition); }
			set
			{
				if (par == null) { localPosition = value; return; }
				Vector3 d = value - par.position, s = par.lossyScale;
				localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}
		public Vector3 eulerAngles
		{
			// World angles are the parent's and the local angles added component by component;
			// Unity composes the rotations as quaternions, which differs from a plain sum when
			// axes combine.
			get { return par == null ? localEulerAngles : par.eulerAngles + localEulerAngles; }
			set { localEulerAngles = par == null ? value : value - par.eulerAngles; }
		}
		public Quaternion localRotation { get { return Quaternion.Euler(localEulerAngles); } set { localEulerAngles = value.eulerAngles; } }
		public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }
		public void Rotate(Vector3 eulerAngles) { localEulerAngles += eulerAngles; }
		/// <summary>
		/// relativeTo is ignored and the angles are always added to the local ones; in Unity,
		/// Space.World rotates about the world axes.
		/// </summary>
		public void Rotate(Vector3 eulerAngles, Space relativeTo) { Rotate(eulerAngles); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			float flat = Mathf.Sqrt(d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3(-Mathf.Atan2(d.y, flat) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0f);
		}
	}
}
