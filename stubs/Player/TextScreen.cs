// Stands in for the Unity player's screen: finds objects by path and prints the active objects as text, one a
// line, indented, with what their widgets show and whether they take clicks; things in the world with a collider,
// where they stand (x, z).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class TextScreen
{
	// The active root objects of the scene (prefab templates are never active).
	internal static IEnumerable<GameObject> Roots()
	{
		return Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>().Where(g => g.transform.parent == null && g.activeInHierarchy);
	}

	static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

	// The object whose path from its root is path or ends with "/" + path, an active one first.
	internal static GameObject Find(string path)
	{
		GameObject found = null;
		foreach (GameObject g in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
		{
			if (!g.transform.root.gameObject.activeInHierarchy) continue;
			string p = PathOf(g.transform);
			if (p != path && !p.EndsWith("/" + path)) continue;
			if (g.activeInHierarchy) return g;
			if (found == null) found = g;
		}
		return found;
	}

	// Prints the object at path, or the UI root (every active root before there is one), and what is active under it.
	internal static void Show(string path)
	{
		Transform ui = UIManager.UIMainCamera != null ? UIManager.UIMainCamera.root : null;
		GameObject g = path != null ? Find(path) : ui != null ? ui.gameObject : null;
		if (path != null && g == null) Console.WriteLine("not found: " + path);
		else if (g != null && !g.activeInHierarchy) Console.WriteLine(path + " is not active");
		else foreach (GameObject r in g != null ? new[] { g } : Roots()) Print(r.transform, 0);
	}

	static void Print(Transform t, int depth)
	{
		if (!t.gameObject.activeInHierarchy) return;
		string d = UICamera.Describe(t.gameObject) + Button(t.gameObject);
		if (t.GetComponent<Collider>() != null && (UIManager.UIMainCamera == null || t.root != UIManager.UIMainCamera.root))
			d += FormattableString.Invariant($" at ({t.position.x:0.#}, {t.position.z:0.#})");
		Console.WriteLine(new string(' ', 2 * depth) + t.name + (d.Length > 0 ? "  " + d.Trim() : ""));
		foreach (Transform k in t) Print(k, depth + 1);
	}

	// " disabled" when an isEnabled flag of a script on g is false (NGUI's buttons say so themselves), and
	// " button" when a script on g answers OnClick.
	static string Button(GameObject g)
	{
		bool click = false, off = false;
		foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>())
		{
			Type t = m.GetType();
			click |= t.GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;
			if (!(m is UIImageButton)) off |= (t.GetProperty("isEnabled")?.GetValue(m) ?? t.GetField("isEnabled")?.GetValue(m)) is false;
		}
		return (off ? " disabled" : "") + (click ? " button" : "");
	}
}
