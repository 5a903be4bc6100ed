// Stands in for the Unity engine: the player loop (messages, coroutines, invokes, destroys), Time, Input and Debug.
//
// Frame driver, for the program that plays the part of the Unity player:
//   Engine.Step(float deltaTime)  runs one frame: time advances, queued calls (Engine.Later), pending Start,
//                                 Update, trigger entries, coroutines, invokes, LateUpdate, a pending Application.LoadLevel*,
//                                 then the destroys that are due.
//   Engine.Reset()                forgets every object, coroutine, invoke, key and the time (for tests).
//   Engine.QuitRequested          set by Application.Quit().
//   Input.PressKey(KeyCode)       the key is down (and held) during the next frame; Input.mousePosition is settable.
//   Application.persistentDataPath / streamingAssetsPath / SceneBuilders: see Application.cs.
//   Resources.Root: the folder Resources.Load reads (see PrefabLoader.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

		internal static List<GameObject> all = new List<GameObject>();
		internal static List<MonoBehaviour> behs = new List<MonoBehaviour>();
		internal static List<Coroutine> cos = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static List<Action> later = new List<Action>();
		internal static Action pendingLoad;
		public static bool QuitRequested;

		internal static void Later(Action action) { later.Add(action); }

		public static void Reset()
		{
			foreach (GameObject g in all.ToArray()) g.destroyed = true;
			all.Clear(); behs.Clear(); touching.Clear(); cos.Clear(); invokes.Clear(); destroyQueue.Clear(); later.Clear();
			pendingLoad = null; QuitRequested = false; Application.loadedLevelName = null;
			Time.Reset();
			Input.Reset();
			Resources.cache.Clear();
		}

		public static void Step(float deltaTime)
		{
			Time.Advance(deltaTime);
			Input.NextFrame();
			Action[] now = later.ToArray();
			later.Clear();
			foreach (Action a in now) Guard(a);
			MonoBehaviour[] list = behs.ToArray();
			foreach (MonoBehaviour mb in list)
				if (!mb.started && Runs(mb)) { mb.started = true; Call(mb, "Start", null, false); }
			foreach (MonoBehaviour mb in list) if (mb.started && Runs(mb)) Call(mb, "Update", null, false);
			// Trigger entries come here, after Update; Unity sends them from its physics step,
			// which runs before Update, and also sends OnTriggerStay and OnTriggerExit, which this
			// stub never sends.
			Triggers();
			RunCoroutines();
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.at > Time.time || !invokes.Contains(i)) continue;
				if (i.rate > 0f) i.at += i.rate; else invokes.Remove(i);
				if (!i.owner.destroyed) Call(i.owner, i.method, null, false);
			}
			foreach (MonoBehaviour mb in list) if (mb.started && Runs(mb)) Call(mb, "LateUpdate", null, false);
			if (pendingLoad != null) { Action a = pendingLoad; pendingLoad = null; Guard(a); }
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
				if (d.Value <= Time.time) { destroyQueue.Remove(d); if (!d.Key.destroyed) Kill(d.Key); }
		}

		// A character controller that comes within reach of a trigger collider (their radii apart on the ground, scaled
		// with their objects) sends OnTriggerEnter(that collider) to its object's scripts, and the trigger's object
		// gets OnTriggerEnter(the controller); once, until they part.
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static void Triggers()
		{
			List<Collider> on = all.Where(g => !g.destroyed && g.activeInHierarchy).Select(g => g.GetComponent<Collider>()).Where(c => c != null && c.enabled).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider c in on.Where(c => c is CharacterController))
				foreach (Collider t in on.Where(t => t.isTrigger))
				{
					Vector3 a = c.transform.position, b = t.transform.position;
					float reach = 0.5f * c.transform.lossyScale.x + (t is SphereCollider s ? s.radius : 0.5f) * t.transform.lossyScale.x;
					// Only x and z are compared, so height never keeps two objects apart, and each
					// collider counts as a circle; Unity tests the real collider shapes in three
					// dimensions.
					if ((a.x - b.x) * (a.x - b.x) + (a.z - b.z) * (a.z - b.z) > reach * reach) continue;
					now.Add((c, t));
					if (touching.Contains((c, t))) continue;
					c.gameObject.SendMessage("OnTriggerEnter", t, SendMessageOptions.DontRequireReceiver);
					t.gameObject.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
				}
			touching = now;
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.on && mb.go.activeInHierarchy; }
		static void Guard(Action a) { try { a(); } catch (Exception e) { Debug.LogError(e); } }

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				methods[key] = m;
			}
			return m;
		}

		// Calls a message on a script by name, at any access level; an exception is printed and the frame goes on.
		internal static bool Call(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return false;
			if (hasArg && m.GetParameters().Length == 0 && arg != null)
				m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 1) ?? m;
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator e && (name == "Start" || name == "OnLevelWasLoaded")) StartCo(mb, e, null);
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			catch (ArgumentException e) { Debug.LogError(name + ": " + e.Message); }
			return true;
		}

		internal static void Walk(GameObject g, Action<GameObject> action)
		{
			action(g);
			foreach (Transform t in g.transform.kids.ToArray()) Walk(t.gameObject, action);
		}

		// Runs a change of the tree or of active flags, then sends Awake/OnEnable or OnDisable where activeInHierarchy changed.
		internal static void Reactivate(GameObject root, Action change)
		{
			List<GameObject> list = new List<GameObject>();
			Walk(root, list.Add);
			bool[] was = list.Select(g => g.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < list.Count; i++)
			{
				bool now = list[i].activeInHierarchy;
				if (now == was[i]) continue;
				foreach (Component c in list[i].comps.ToArray())
					if (now) Wake(c); else Sleep(c, true);
			}
		}

		internal static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null, false); }
			if (mb.on && !mb.live && !mb.destroyed && mb.go.activeInHierarchy) { mb.live = true; Call(mb, "OnEnable", null, false); }
		}

		internal static void Sleep(Component c, bool stopCoroutines)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (stopCoroutines) mb.StopAllCoroutines();
			if (mb.live) { mb.live = false; Call(mb, "OnDisable", null, false); }
		}

		internal static void Kill(Object o)
		{
			if (o is GameObject g)
			{
				List<GameObject> list = new List<GameObject>();
				Walk(g, list.Add);
				foreach (GameObject x in list) foreach (Component c in x.comps.ToArray()) Sleep(c, true);
				foreach (GameObject x in list)
				{
					foreach (Component c in x.comps.ToArray()) End(c);
					x.destroyed = true;
					all.Remove(x);
				}
				if (g.transform.par != null) g.transform.par.kids.Remove(g.transform);
			}
			else if (o is Transform) Debug.LogError("Can't destroy a Transform; destroy its game object instead.");
			else if (o is Component c)
			{
				Sleep(c, true);
				End(c);
				c.go.comps.Remove(c);
			}
			else o.destroyed = true;
		}

		static void End(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.awoken) Call(mb, "OnDestroy", null, false);
				behs.Remove(mb);
				invokes.RemoveAll(i => i.owner == mb);
			}
			c.destroyed = true;
		}

		internal static Coroutine StartCo(MonoBehaviour mb, IEnumerator e, string method)
		{
			if (e == null) return null;
			if (!mb.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = mb, routine = e, method = method };
			cos.Add(co);
			Resume(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			bool more = false;
			try { more = co.routine.MoveNext(); }
			catch (Exception x) { Debug.LogError(x); }
			if (!more) { co.done = true; cos.Remove(co); return; }
			co.wait = co.routine.Current;
			co.frame = Time.frameCount;
			if (co.wait is WaitForSeconds w) co.until = Time.time + w.seconds;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in cos.ToArray())
			{
				if (co.done || co.owner.destroyed) { co.done = true; cos.Remove(co); continue; }
				object w = co.wait;
				bool ready = w is WaitForSeconds ? Time.time >= co.until
					: w is WWW www ? www.isDone
					: w is Coroutine c ? c.done
					: w is AsyncOperation a ? a.isDone
					: Time.frameCount > co.frame;
				if (ready) Resume(co);
			}
		}

		// Instantiate: a deep copy of the object tree; references into the copied tree point at the copy.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original.Dup();
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> made = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CopyTree(src, null, map, made);
			copy.name = src.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (KeyValuePair<Component, Component> p in made)
			{
				Component s = p.Key, c = p.Value;
				// Every field of the script's own classes is copied, private unserialized fields
				// and dictionaries included; Unity's Instantiate copies only serialized fields and
				// leaves the rest at their initial values.
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(c, Remap(f.GetValue(s), map));
			}
			Walk(copy, g => { if (g.activeInHierarchy) foreach (Component c in g.comps.ToArray()) Wake(c); });
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> made)
		{
			GameObject d = new GameObject(s.name) { self = s.self, layer = s.layer, tag = s.tag };
			Transform st = s.transform, dt = d.transform;
			map[s] = d;
			map[st] = dt;
			dt.localPosition = st.localPosition;
			dt.localScale = st.localScale;
			dt.localEulerAngles = st.localEulerAngles;
			if (parent != null) { dt.par = parent; parent.kids.Add(dt); }
			foreach (Component c in s.comps.Skip(1))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (n is Behaviour b) b.on = ((Behaviour)c).on;
				d.Attach(n);
				map[c] = n;
				made.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform k in st.kids) CopyTree(k.gameObject, dt, map, made);
			return d;
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object) return map.TryGetValue(v, out object m) ? m : v;
			if (v is Array a)
			{
				Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Remap(a.GetValue(i), map), i);
				return r;
			}
			if (v is Delegate dl) return dl.Target != null && map.TryGetValue(dl.Target, out object t) ? Delegate.CreateDelegate(dl.GetType(), t, dl.Method) : dl;
			if (v is IList l && v.GetType().GetConstructor(Type.EmptyTypes) != null)
			{
				IList r = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) r.Add(Remap(x, map));
				return r;
			}
			if (v is IDictionary dic && v.GetType().GetConstructor(Type.EmptyTypes) != null)
			{
				IDictionary r = (IDictionary)Activator.CreateInstance(v.GetType());
				foreach (DictionaryEntry e in dic) r[e.Key] = Remap(e.Value, map);
				return r;
			}
			return v;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal object wait;
		internal int frame;
		internal float until;
		internal bool done;
	}
	public sealed class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

	public static class Time
	{
		static float levelTime;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeSinceLevelLoad { get { return time - levelTime; } }
		internal static void LevelLoaded() { levelTime = time; }
		/// <summary>
		/// realtimeSinceStartup grows by the given step, not by wall-clock time as in Unity, and
		/// with no time scale it always moves together with time.
		/// </summary>
		internal static void Advance(float dt) { deltaTime = dt; time += dt; realtimeSinceStartup += dt; frameCount++; }
		internal static void Reset() { deltaTime = time = realtimeSinceStartup = levelTime = 0f; frameCount = 0; }
	}

	public enum KeyCode
	{
		/// <summary>
		/// Only these five keys exist here; Unity's KeyCode has many more, with other numeric
		/// values.
		/// </summary>
		Return, Escape, Q, F12, Mouse0
	}

	public static class Input
	{
		static HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static int touchCount;
		public static void PressKey(KeyCode key) { pending.Add(key); }
		internal static void NextFrame() { up = down; down = pending; pending = new HashSet<KeyCode>(); }
		internal static void Reset() { pending.Clear(); down.Clear(); up.Clear(); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// A key reads as held for one frame only, the same as GetKeyDown; in Unity GetKey stays
		/// true on every frame the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }
		public static bool anyKeyDown { get { return down.Count > 0; } }
	}

	public static class Debug
	{
		/// <summary>
		/// Both methods only write a line to standard output, LogError with an "Error: " prefix;
		/// Unity sends them to its own log and console.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}
}
