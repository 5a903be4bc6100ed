// Stands in for NGUI's input side: UICamera, UIEventListener, UIButtonMessage, UIImageButton, UICheckbox, UISlider, UIInput, UIPopupList.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// What NGUI's camera does when the player touches the screen, one object at a time.
public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;
	internal static GameObject selectedObject;

	// A click on go (at x right of and y below its position): OnPress(true), OnPress(false) and OnClick to its
	// scripts. False if go can't be clicked (inactive, collider off, button disabled).
	public static bool Click(GameObject go, float x = 0f, float y = 0f)
	{
		if (!Touchable(go)) return false;
		UIImageButton b = go.GetComponent<UIImageButton>();
		if (b != null && !b.isEnabled) return false;
		lastHit = new RaycastHit { collider = go.collider != null ? go.collider : go.AddComponent<BoxCollider>(), point = go.transform.position + new Vector3(x, -y, 0f) };
		selectedObject = go;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	// A finger's drag on go, x to the right and y down: OnPress(true), OnDrag and OnPress(false) to its scripts.
	// False if go can't be touched (inactive, collider off).
	public static bool Drag(GameObject go, float x, float y)
	{
		if (!Touchable(go)) return false;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnDrag", new Vector2(x, -y), SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	// Whether a finger reaches go: active, its collider (if any) on.
	static bool Touchable(GameObject go) { return go != null && go.activeInHierarchy && (go.collider == null || go.collider.enabled); }

	// Typing into go: an UIInput gets the text and submits it, an UISlider takes it as its value, an
	// UIPopupList as its selection. False if go has none of them.
	public static bool Type(GameObject go, string text)
	{
		UIInput i = go.GetComponent<UIInput>();
		if (i != null)
		{
			selectedObject = go;
			i.Submit(i.maxChars > 0 && text.Length > i.maxChars ? text.Substring(0, i.maxChars) : text);
			selectedObject = null;
			return true;
		}
		UISlider s = go.GetComponent<UISlider>();
		if (s != null) s.sliderValue = float.Parse(text, CultureInfo.InvariantCulture);
		UIPopupList p = go.GetComponent<UIPopupList>();
		if (p != null) p.selection = text;
		return s != null || p != null;
	}

	// What go's NGUI components show, for the text screen ("" if nothing).
	public static string Describe(GameObject go)
	{
		List<string> parts = new List<string>();
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null) parts.Add(w.Describe());
		UIInput i = go.GetComponent<UIInput>();
		if (i != null) parts.Add("input \"" + i.text + "\"");
		UICheckbox c = go.GetComponent<UICheckbox>();
		if (c != null) parts.Add(c.isChecked ? "(x)" : "( )");
		UISlider s = go.GetComponent<UISlider>();
		if (s != null) parts.Add("slider " + s.sliderValue.ToString("0.##", CultureInfo.InvariantCulture));
		UIPopupList p = go.GetComponent<UIPopupList>();
		if (p != null) parts.Add("popup \"" + p.selection + "\"");
		UIImageButton b = go.GetComponent<UIImageButton>();
		if (b != null && !b.isEnabled) parts.Add("disabled");
		parts.RemoveAll(string.IsNullOrEmpty);
		return string.Join(" ", parts);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick() { if (onClick != null) onClick(gameObject); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}
}

// Sends functionName(this object) to target (or to its own object) on a click.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick() { if (!string.IsNullOrEmpty(functionName)) NGUITools.Send(this, target, functionName, gameObject); }
}

// A button that shows its state by the sprite of target; disabled, it takes no clicks.
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
	bool mDisabled;

	public bool isEnabled
	{
		get { return !mDisabled; }
		set
		{
			mDisabled = !value;
			if (collider != null) collider.enabled = value;
			Show(value ? normalSprite : disabledSprite);
		}
	}

	void OnPress(bool down) { if (!mDisabled) Show(down ? pressedSprite : normalSprite); }

	void Show(string sprite) { if (target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite; }
}

// A click toggles it. Checking one of a radio group (the checkboxes under radioButtonRoot) unchecks the
// others; a checked radio box is unchecked by a click only if optionCanBeNone. Each change, and a checked
// state at Start, sends functionName(state) to eventReceiver (or to its own object).
public class UICheckbox : MonoBehaviour
{
	public bool startsChecked;
	public Transform radioButtonRoot;
	public bool optionCanBeNone;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool mStarted;

	public bool isChecked
	{
		get { return startsChecked; }
		set { Change(value); }
	}

	void Start()
	{
		mStarted = true;
		if (startsChecked) Notify();
	}

	void OnClick() { if (radioButtonRoot == null || optionCanBeNone || !startsChecked) isChecked = !startsChecked; }

	void Change(bool state)
	{
		if (state == startsChecked) return;
		startsChecked = state;
		if (state && radioButtonRoot != null)
			foreach (UICheckbox c in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (c != this) c.Change(false);
		if (mStarted) Notify();
	}

	void Notify() { NGUITools.Send(this, eventReceiver, functionName, startsChecked); }
}

// Each change of sliderValue (0..1) sends functionName(value) to eventReceiver (or to its own object).
public class UISlider : MonoBehaviour
{
	float rawValue = 1f;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	public float sliderValue
	{
		get { return rawValue; }
		set
		{
			float v = Mathf.Clamp(value, 0f, 1f);
			if (v == rawValue) return;
			rawValue = v;
			NGUITools.Send(this, eventReceiver, functionName, v);
		}
	}
}

// A text field: label shows text, or defaultText while empty. Typed text goes out first (functionName(text) to
// eventReceiver, or to its own object) while the label still shows the old text, so that a receiver can tell a new
// text from the one shown; then the label shows the text, as when the field loses the focus.
public class UIInput : MonoBehaviour
{
	public enum KeyboardType { Default }

	public UILabel label;
	public string defaultText = "";
	public int maxChars;
	public KeyboardType type;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";
	string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			mText = value;
			if (label != null) label.text = string.IsNullOrEmpty(value) ? defaultText : value;
		}
	}

	public bool selected { get { return UICamera.selectedObject == gameObject; } }

	internal void Submit(string typed)
	{
		mText = typed;
		NGUITools.Send(this, eventReceiver, functionName, mText);
		text = mText;
	}
}

// A choice among items: textLabel shows the selection; a change sends functionName(selection) to
// eventReceiver (or to its own object).
public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public UILabel textLabel;
	public Color textColor = Color.white;
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	string mSelection = "";

	public string selection
	{
		get { return mSelection; }
		set
		{
			if (mSelection == value) return;
			mSelection = value;
			if (textLabel != null) textLabel.text = value;
			NGUITools.Send(this, eventReceiver, functionName, value);
		}
	}
}
