// Stands in for NGUI's layout components UIGrid and UITable.
using UnityEngine;

// Places the active children at Start and at the LateUpdate after repositionNow is set.
public abstract class UILayout : MonoBehaviour
{
	public bool repositionNow;

	void Start() { Reposition(); }

	void LateUpdate()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public abstract void Reposition();
}

// Places the active children in a row, cellWidth apart.
public class UIGrid : UILayout
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public override void Reposition()
	{
		int i = 0;
		foreach (Transform t in NGUITools.Children(transform))
			t.localPosition = new Vector3(cellWidth * i++, 0f, t.localPosition.z);
	}
}

// Places the active children one under another by the size of their widgets.
public class UITable : UILayout
{
	public override void Reposition()
	{
		float y = 0f;
		foreach (Transform t in NGUITools.Children(transform))
		{
			Vector3 p = t.localPosition;
			Vector2 min, max;
			if (!NGUITools.Bounds(t, transform, out min, out max)) min = max = new Vector2(p.x, p.y);
			t.localPosition = new Vector3(p.x - min.x, y + p.y - max.y, p.z);
			y -= max.y - min.y;
		}
	}
}
