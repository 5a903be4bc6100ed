// Stands in for NGUI's tweens: UITweener and TweenPosition, TweenScale, TweenRotation, TweenAlpha.
using UnityEngine;

// Moves a value from "from" to "to" over duration seconds, after delay, while enabled.
// Once: stops at the end, disables itself and calls eventReceiver's callWhenFinished(this);
// enabling it again plays it again. Loop: starts over. PingPong: goes back and forth.
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style;
	public float duration = 1f;
	public float delay;
	public GameObject eventReceiver;
	public string callWhenFinished;

	bool mStarted;
	float mStartTime, mFactor;

	public void Reset()
	{
		mStarted = false;
		mFactor = 0f;
	}

	void Update()
	{
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = Time.time + delay;
		}
		if (Time.time < mStartTime) return;
		mFactor += duration > 0f ? Time.deltaTime / duration : 1f;
		if (style == Style.Once && mFactor >= 1f)
		{
			Sample(1f);
			Reset();
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			return;
		}
		mFactor %= style == Style.PingPong ? 2f : 1f;
		Sample(mFactor > 1f ? 2f - mFactor : mFactor);
	}

	// Sets the value at factor f (0 = from, 1 = to).
	protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localEulerAngles = Vector3.Lerp(from, to, f); }
}

// Fades the widget or the panel on its object.
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set
		{
			mAlpha = value;
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.alpha = value;
			UIPanel p = GetComponent<UIPanel>();
			if (p != null) p.alpha = value;
		}
	}

	protected override void Sample(float f) { alpha = Mathf.Lerp(from, to, f); }
}
