using UnityEngine;

/// <summary>
/// The game's button. target is its sprite and name its label (coloured too while isUseName).
/// Disabled, its collider is off, so it takes no click, and it shows disabledColor; a press shows
/// pressedColor and, while isUseScale, shrinks the button until it is released.
/// </summary>
public class ImageButton : MonoBehaviour
{
	public static Color normalColor = Color.white;
	public static Color pressedColor = new Color(0.75f, 0.75f, 0.75f);
	public static Color disabledColor = new Color(0.5f, 0.5f, 0.5f);

	public UISprite target;
	public new UILabel name;
	public bool isUseName = true;
	public bool isUseScale = true;
	private Vector3 mScale;
	private bool mPressed;

	/// <summary>
	/// The state is the collider's: a button without one is enabled, and disabling it gives it one
	/// to switch off.
	/// </summary>
	public bool isEnabled
	{
		get { return collider == null || collider.enabled; }
		set
		{
			Collider c = collider;
			if (c == null)
			{
				c = gameObject.AddComponent<BoxCollider>();
			}
			c.enabled = value;
			SetColor(value ? normalColor : disabledColor);
		}
	}

	void OnPress(bool isPressed)
	{
		if (!isEnabled)
		{
			return;
		}
		SetColor(isPressed ? pressedColor : normalColor);
		if (isUseScale && isPressed != mPressed)
		{
			if (isPressed)
			{
				mScale = transform.localScale;
			}
			transform.localScale = isPressed ? mScale * 0.9f : mScale;
			mPressed = isPressed;
		}
	}

	void SetColor(Color c)
	{
		if (target != null)
		{
			target.color = c;
		}
		if (isUseName && name != null)
		{
			name.color = c;
		}
	}
}
