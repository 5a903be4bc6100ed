// Stands in for the Unity engine: Resources, and the plain-text prefabs that Resources.Load reads.
//
// Resources.Load("Panel/X") reads <Resources.Root>/Panel/X.txt (Root: settable; by default the folder named
// Resources beside Game.csproj, found by walking up from the current and the program's directory) and returns
// the prefab: an inactive template outside the scene (no Awake runs on it); Instantiate copies it. A missing
// file gives null. The same prefab object is returned on each load of a path.
// One line each ('#' starts a comment line); PATH is an object path from the root, the root's name first:
//   PATH                          an object (parents created when missing)
//   ~ PATH                        an inactive object
//   + PATH : Type                 a component, by type name (the game's script, an NGUI or an engine type)
//   = PATH : Type.field = VALUE   a field (or settable property) of that object's component of that type;
//                                 Type "GameObject" means the object itself (layer, tag)
//   = PATH : Type.field[2] = VALUE   an element of an array or list field (the array grows to fit)
// VALUE: @PATH (the object at that path: a GameObject, its Transform or its component of the field's type),
//   @PATH:Type (that component), $RESPATH (Resources.Load of that path), null, a number, true/false, an enum
//   name, numbers apart by spaces for a Vector2/3/4, Color, Rect or Quaternion, or a string (the rest of the
//   line; "quotes" keep spaces at the ends).
// Public fields of the game's scripts typed GameObject, Transform or an engine/NGUI component, not
// [HideInInspector], left unset get a child named after the field (reused if one of that name exists)
// carrying that type. Arrays stay empty; fields typed with the game's scripts stay null. An [ExecuteInEditMode]
// script's Awake has run on the prefab, as in the editor that saved it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		static string root;
		internal static Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();
		public static string Root
		{
			get
			{
				if (root != null) return root;
				foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
					for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
						if (File.Exists(Path.Combine(d.FullName, "Game.csproj")) && Directory.Exists(Path.Combine(d.FullName, "Resources")))
							return root = Path.Combine(d.FullName, "Resources");
				return root = "Resources";
			}
			set { root = value; cache.Clear(); }
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!cache.TryGetValue(path, out GameObject g))
			{
				string file = Path.Combine(Root, path + ".txt");
				if (File.Exists(file)) cache[path] = g = PrefabLoader.Read(File.ReadAllLines(file));
			}
			if (g == null)
				return systemTypeInstance == typeof(Texture2D) || systemTypeInstance == typeof(Texture) ? new Texture2D(64, 64) { name = Path.GetFileName(path) }
					: systemTypeInstance == typeof(AudioClip) ? new AudioClip { name = Path.GetFileName(path) } : null;
			return typeof(Component).IsAssignableFrom(systemTypeInstance) ? g.GetComponent(systemTypeInstance) : g;
		}

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<GameObject> all = Engine.all.Where(g => !g.destroyed).ToList();
			foreach (GameObject t in cache.Values) Engine.Walk(t, all.Add);
			return all.SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.comps.Where(type.IsInstanceOfType).ToArray<Object>()).ToArray();
		}
	}

	static class PrefabLoader
	{
		static Dictionary<string, Type> types = new Dictionary<string, Type>();
		const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static Type FindType(string name)
		{
			if (!types.TryGetValue(name, out Type t))
			{
				// The game's and NGUI's assemblies load lazily: load what the loaded ones reference first.
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					foreach (AssemblyName r in a.GetReferencedAssemblies())
						try { Assembly.Load(r); } catch (Exception) { }
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					try { t = a.GetType(name) ?? a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x)); }
					catch (ReflectionTypeLoadException) { }
					if (t != null) break;
				}
				types[name] = t;
			}
			return t;
		}

		internal static GameObject Read(string[] lines)
		{
			GameObject top = null;
			List<string> fields = new List<string>();
			Func<string, GameObject> obj = path =>
			{
				string[] parts = path.Trim().Split('/');
				if (top == null) top = new GameObject(parts[0], true);
				if (parts[0] != top.name) throw new FormatException("prefab path outside its root: " + path);
				Transform t = top.transform;
				for (int i = 1; i < parts.Length; i++)
				{
					Transform k = t.Find(parts[i]);
					if (k == null)
					{
						k = new GameObject(parts[i], true).transform;
						k.par = t;
						t.kids.Add(k);
					}
					t = k;
				}
				return t.gameObject;
			};
			foreach (string raw in lines)
			{
				string line = raw.Trim();
				if (line.Length == 0 || line[0] == '#') continue;
				if (line[0] == '=') { fields.Add(line.Substring(1)); continue; }
				if (line[0] == '~') { obj(line.Substring(1)).self = false; continue; }
				if (line[0] != '+') { obj(line); continue; }
				string[] pt = line.Substring(1).Split(new[] { " : " }, 2, StringSplitOptions.None);
				Type type = FindType(pt[1].Trim());
				if (type == null) { Debug.LogError("Prefab: no component type " + pt[1]); continue; }
				GameObject g = obj(pt[0]);
				if (type != typeof(Transform)) g.Attach((Component)Activator.CreateInstance(type, true));
			}
			foreach (string f in fields)
			{
				try { SetField(top, obj, f); }
				catch (Exception e) { Debug.LogError("Prefab line '=" + f + "': " + e.Message); }
			}
			if (top != null) Engine.Walk(top, Fill);
			// The editor ran the Awake of an [ExecuteInEditMode] script before the prefab was saved: what it built is in it.
			if (top != null) Engine.Walk(top, g =>
			{
				if (!g.template) { g.template = true; Engine.all.Remove(g); }
				foreach (Component c in g.comps.ToArray())
					if (c.GetType().IsDefined(typeof(ExecuteInEditMode), true)) c.GetType().GetMethod("Awake", Inst)?.Invoke(c, null);
			});
			return top;
		}

		static void SetField(GameObject top, Func<string, GameObject> obj, string line)
		{
			string[] pv = line.Split(new[] { " : " }, 2, StringSplitOptions.None);
			GameObject g = obj(pv[0]);
			string[] lv = pv[1].Split(new[] { " = " }, 2, StringSplitOptions.None);
			string lhs = lv[0].Trim(), value = lv.Length > 1 ? lv[1].Trim() : "";
			int index = -1, br = lhs.IndexOf('[');
			if (br > 0) { index = int.Parse(lhs.Substring(br + 1, lhs.IndexOf(']') - br - 1)); lhs = lhs.Substring(0, br); }
			int dot = lhs.LastIndexOf('.');
			string typeName = lhs.Substring(0, dot), member = lhs.Substring(dot + 1);
			object target = typeName == "GameObject" ? g : (object)g.GetComponent(FindType(typeName) ?? throw new FormatException("no type " + typeName));
			if (target == null) throw new FormatException("no " + typeName + " on " + pv[0]);
			Type tt = target.GetType();
			FieldInfo f = null;
			for (Type t = tt; t != null && f == null; t = t.BaseType) f = t.GetField(member, Inst | BindingFlags.DeclaredOnly);
			PropertyInfo p = f == null ? tt.GetProperty(member, Inst) : null;
			if (f == null && p == null) throw new FormatException("no member " + member + " on " + typeName);
			Type ft = f != null ? f.FieldType : p.PropertyType;
			object current = f != null ? f.GetValue(target) : p.GetValue(target);
			object v;
			if (index < 0) v = Parse(top, obj, value, ft);
			else if (ft.IsArray)
			{
				Array a = (Array)current ?? Array.CreateInstance(ft.GetElementType(), 0);
				if (a.Length <= index) { Array b = Array.CreateInstance(ft.GetElementType(), index + 1); Array.Copy(a, b, a.Length); a = b; }
				a.SetValue(Parse(top, obj, value, ft.GetElementType()), index);
				v = a;
			}
			else
			{
				IList l = (IList)current ?? (IList)Activator.CreateInstance(ft);
				Type et = ft.IsGenericType ? ft.GetGenericArguments()[0] : typeof(object);
				while (l.Count <= index) l.Add(et.IsValueType ? Activator.CreateInstance(et) : null);
				l[index] = Parse(top, obj, value, et);
				v = l;
			}
			if (f != null) f.SetValue(target, v); else p.SetValue(target, v);
		}

		static object Parse(GameObject top, Func<string, GameObject> obj, string s, Type t)
		{
			if (s.Length > 1 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
			else if (s == "null") return null;
			if (t == typeof(string)) return s;
			if (s.StartsWith("$")) return Resources.Load(s.Substring(1), t);
			if (s.StartsWith("@"))
			{
				string[] pt = s.Substring(1).Split(':');
				GameObject g = obj(pt[0]);
				Type ct = pt.Length > 1 ? FindType(pt[1]) : t;
				return ct == typeof(GameObject) || ct == typeof(Object) ? g : (object)g.GetComponent(ct);
			}
			if (t.IsEnum) return Enum.Parse(t, s);
			if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
			string[] nums = s.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
			ConstructorInfo c = t.GetConstructors().First(x => x.GetParameters().Length == nums.Length);
			return c.Invoke(c.GetParameters().Select((x, i) => Convert.ChangeType(nums[i], x.ParameterType, CultureInfo.InvariantCulture)).ToArray());
		}

		// Gives the game's scripts' unset inspector references a child that carries the field's type.
		static void Fill(GameObject g)
		{
			foreach (Component c in g.comps.ToArray())
			{
				if (c.GetType().Assembly.GetName().Name != "Assembly-CSharp") continue;
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Inst | BindingFlags.DeclaredOnly))
					{
						Type ft = f.FieldType;
						if (!f.IsPublic) continue;
						if (f.GetValue(c) == null && (ft.IsArray || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
						{
							f.SetValue(c, ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Activator.CreateInstance(ft));
							continue;
						}
						if (f.IsDefined(typeof(HideInInspector))
							|| !(ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && ft.Assembly.GetName().Name != "Assembly-CSharp")
							|| f.GetValue(c) is Object o && o != null) continue;
						Transform k = g.transform.Find(f.Name);
						if (k == null)
						{
							k = new GameObject(f.Name, true).transform;
							k.par = g.transform;
							g.transform.kids.Add(k);
						}
						Component have = ft == typeof(GameObject) ? null : k.gameObject.GetComponent(ft);
						if (ft != typeof(GameObject) && have == null) k.gameObject.Attach(have = (Component)Activator.CreateInstance(ft, true));
						f.SetValue(c, ft == typeof(GameObject) ? k.gameObject : (object)have);
					}
			}
		}
	}
}
