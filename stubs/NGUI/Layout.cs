// Stands in for NGUI's layout components UIGrid and UITable.
using System;
using UnityEngine;

// Places the active children in cells, one line after another.
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	public bool repositionNow;

	void Start() { Reposition(); }

	void LateUpdate()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in NGUITools.Children(transform, sorted))
		{
			int a = maxPerLine > 0 ? i % maxPerLine : i, b = maxPerLine > 0 ? i / maxPerLine : 0;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * a, -cellHeight * b, z) : new Vector3(cellWidth * b, -cellHeight * a, z);
			i++;
		}
	}
}

// Places the active children by the size of their widgets, downwards, in rows of columns (0: one a row).
public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding;
	public bool sorted;
	public bool repositionNow;

	void Start() { Reposition(); }

	void LateUpdate()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition()
	{
		float x = 0f, y = 0f, rowHeight = 0f;
		int col = 0;
		foreach (Transform t in NGUITools.Children(transform, sorted))
		{
			Vector3 p = t.localPosition;
			Vector2 min, max;
			if (!NGUITools.Bounds(t, transform, out min, out max)) min = max = new Vector2(p.x, p.y);
			t.localPosition = new Vector3(x + padding.x + p.x - min.x, y - padding.y + p.y - max.y, p.z);
			x += max.x - min.x + padding.x * 2f;
			rowHeight = Math.Max(rowHeight, max.y - min.y + padding.y * 2f);
			if (columns <= 0 || ++col >= columns)
			{
				x = 0f;
				y -= rowHeight;
				rowHeight = 0f;
				col = 0;
			}
		}
	}
}
