// Stands in for NGUI's scrolling and list parts: UIScrollBar, UIDraggablePanel, UIDragPanelContents, UICenterOnChild,
// UIDragObject, UITextList.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public enum Direction { Horizontal, Vertical }

	public float scrollValue;
	public Direction direction;
}

// The scrolled content of the UIPanel on its object.
public class UIDraggablePanel : MonoBehaviour
{
	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;
	public Vector3 currentMomentum;

	// Whether the content is wider (taller) than the panel's clipped area.
	public bool shouldMoveHorizontally { get { return Overflows(true); } }
	public bool shouldMoveVertically { get { return Overflows(false); } }

	// The end of a drag: the content stops.
	public void Press(bool pressed) { if (!pressed) currentMomentum = Vector3.zero; }

	// A drag by delta moves the content with the finger: the panel's object by delta, its clipped area the other way.
	internal void Drag(Vector2 delta)
	{
		transform.localPosition += new Vector3(delta.x, delta.y, 0f);
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.clipRange = new Vector4(p.clipRange.x - delta.x, p.clipRange.y - delta.y, p.clipRange.z, p.clipRange.w);
	}

	bool Overflows(bool horizontal)
	{
		UIPanel p = GetComponent<UIPanel>();
		Vector2 min, max;
		if (p == null || !NGUITools.Bounds(transform, transform, out min, out max)) return false;
		return horizontal ? max.x - min.x > p.clipRange.z : max.y - min.y > p.clipRange.w;
	}
}

// On a widget of a scrolled list: a finger's press and drag on it go to the UIDraggablePanel above it.
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void Start()
	{
		for (Transform t = transform; draggablePanel == null && t != null; t = t.parent) draggablePanel = t.GetComponent<UIDraggablePanel>();
	}

	void OnPress(bool pressed) { if (draggablePanel != null) draggablePanel.Press(pressed); }

	void OnDrag(Vector2 delta) { if (draggablePanel != null) draggablePanel.Drag(delta); }
}

// Keeps the child nearest to the panel's centre in the centre: when none is centred (at first, or once the
// centred one is gone), it scrolls the panel to the nearest one and calls onFinished.
public class UICenterOnChild : MonoBehaviour
{
	public Action onFinished;
	public GameObject centeredObject;

	void LateUpdate()
	{
		if (centeredObject == null || !centeredObject.activeInHierarchy) Recenter();
	}

	void Recenter()
	{
		Transform panel = transform.parent;
		while (panel != null && panel.GetComponent<UIPanel>() == null) panel = panel.parent;
		if (panel == null) return;
		UIPanel p = panel.GetComponent<UIPanel>();
		Vector3 centre = new Vector3(p.clipRange.x, p.clipRange.y, 0f), best = Vector3.zero;
		Transform nearest = null;
		foreach (Transform t in NGUITools.Children(transform))
		{
			Vector3 pos = t.localPosition;
			for (Transform u = transform; u != panel; u = u.parent) pos = u.localPosition + Vector3.Scale(u.localScale, pos);
			if (nearest == null || Vector3.Distance(pos, centre) < Vector3.Distance(best, centre)) { nearest = t; best = pos; }
		}
		if (nearest == null) return;
		Vector3 d = centre - best;
		panel.localPosition += new Vector3(d.x, d.y, 0f);
		p.clipRange = new Vector4(p.clipRange.x - d.x, p.clipRange.y - d.y, p.clipRange.z, p.clipRange.w);
		centeredObject = nearest.gameObject;
		if (onFinished != null) onFinished();
	}
}

public class UIDragObject : MonoBehaviour
{
	public Transform target;
}

// The last 50 lines added, shown one a line by the label on its own object.
public class UITextList : MonoBehaviour
{
	List<string> mLines = new List<string>();

	public void Add(string text)
	{
		mLines.Add(text);
		if (mLines.Count > 50) mLines.RemoveAt(0);
		Show();
	}

	public void Clear()
	{
		mLines.Clear();
		Show();
	}

	void Show()
	{
		UILabel l = GetComponent<UILabel>();
		if (l != null) l.text = string.Join("\n", mLines);
	}
}
