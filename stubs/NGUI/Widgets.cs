// Stands in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture), UIAtlas, UIFont, UIPanel, UIAnchor and NGUITools.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	// The value is the column (0 left, 1 centre, 2 right) plus 3 times the row (0 top, 1 middle, 2 bottom).
	public enum Pivot { Center = 4, BottomRight = 8 }

	public Color color = Color.white;
	public int depth;
	public Pivot pivot = Pivot.Center;
	public Texture mainTexture;

	public float alpha
	{
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, value); }
	}

	// Snaps the widget to whole units.
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), p.z);
	}

	// The widget's size in its own parent's space: a widget's scale is its size.
	internal virtual Vector2 Size() { Vector3 s = transform.localScale; return new Vector2(s.x, s.y); }

	// What the widget shows, one short line for the text screen.
	internal virtual string Describe() { return ""; }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow }

	public UIFont font;
	public string text = "";
	public Effect effectStyle;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = new Vector2(1f, 1f);
	public int lineWidth;

	// A label's scale is the size of one character.
	internal override Vector2 Size()
	{
		string[] lines = NGUITools.StripSymbols(text ?? "").Split('\n');
		int w = 0;
		foreach (string l in lines) w = Math.Max(w, l.Length);
		Vector3 s = transform.localScale;
		return new Vector2(s.x * w, s.y * lines.Length);
	}

	internal override string Describe() { return "\"" + (text ?? "").Replace("\n", "\\n") + "\""; }
}

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced }

	public UIAtlas atlas;
	public string spriteName = "";
	public Type type;
	public float fillAmount = 1f;

	internal override string Describe() { return "[" + spriteName + (fillAmount < 1f ? " " + fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "") + "]"; }
}

public class UITexture : UIWidget
{
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

	// Sizes the widget to its texture.
	public override void MakePixelPerfect()
	{
		if (mainTexture != null) transform.localScale = new Vector3(mainTexture.width, mainTexture.height, 1f);
		base.MakePixelPerfect();
	}

	internal override string Describe() { return "<" + (mainTexture != null ? mainTexture.name : "") + ">"; }
}

public class UIAtlas : MonoBehaviour
{
	[Serializable]
	public class Sprite
	{
		public string name;
	}

	public List<Sprite> spriteList = new List<Sprite>();

	public Sprite GetSprite(string name) { return spriteList.Find(s => s.name == name); }
}

public class UIFont : MonoBehaviour
{
	public BMFont bmFont = new BMFont();
}

[Serializable]
public class BMFont
{
	public int charSize = 16;

	// The fonts' art is not here: every character is one charSize wide.
	public BMGlyph GetGlyph(int index) { return new BMGlyph { index = index, advance = charSize }; }
}

[Serializable]
public class BMGlyph
{
	public int index;
	public int advance;
}

public class UIPanel : MonoBehaviour
{
	// Centre x, y and size x, y of the clipped area; a size of 0 shows everything.
	public Vector4 clipRange;
	public float alpha = 1f;
}

public class UIAnchor : MonoBehaviour
{
	public enum Side { Center = 8 }
}

public static class NGUITools
{
	// Drops the colour codes ([rrggbb] and [-]) from a text.
	public static string StripSymbols(string text)
	{
		if (text == null) return null;
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < text.Length; i++)
		{
			int e = text[i] == '[' ? text.IndexOf(']', i) : -1;
			if ((e == i + 2 && text[i + 1] == '-') || (e == i + 7 && int.TryParse(text.Substring(i + 1, 6), NumberStyles.HexNumber, null, out _)))
				i = e;
			else
				sb.Append(text[i]);
		}
		return sb.ToString();
	}

	// The active children of t.
	internal static List<Transform> Children(Transform t)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) list.Add(t.GetChild(i));
		return list;
	}

	// Sends functionName(arg) to receiver, or to from's own object if there is none.
	internal static void Send(MonoBehaviour from, GameObject receiver, string functionName, object arg)
	{
		(receiver != null ? receiver : from.gameObject).SendMessage(functionName, arg, SendMessageOptions.DontRequireReceiver);
	}

	// The area covered by the active widgets under t (t included, unless it is space), in the space of space.
	internal static bool Bounds(Transform t, Transform space, out Vector2 min, out Vector2 max)
	{
		min = new Vector2(float.MaxValue, float.MaxValue);
		max = new Vector2(float.MinValue, float.MinValue);
		bool any = false;
		foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>())
		{
			if (w.transform == space) continue;
			Vector2 s = w.Size();
			Vector3 p = w.transform.localPosition;
			int i = (int)w.pivot;
			float x = p.x - s.x * (i % 3) * 0.5f, y = p.y + s.y * (i / 3) * 0.5f;
			Vector2 a = new Vector2(x, y - s.y), b = new Vector2(x + s.x, y);
			for (Transform u = w.transform.parent; u != null && u != space; u = u.parent)
			{
				Vector3 k = u.localScale, o = u.localPosition;
				a = new Vector2(o.x + a.x * k.x, o.y + a.y * k.y);
				b = new Vector2(o.x + b.x * k.x, o.y + b.y * k.y);
			}
			min = new Vector2(Math.Min(min.x, Math.Min(a.x, b.x)), Math.Min(min.y, Math.Min(a.y, b.y)));
			max = new Vector2(Math.Max(max.x, Math.Max(a.x, b.x)), Math.Max(max.y, Math.Max(a.y, b.y)));
			any = true;
		}
		return any;
	}
}
