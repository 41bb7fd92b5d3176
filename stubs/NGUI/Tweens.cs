// Stands in for NGUI's tweens: UITweener and TweenAlpha, TweenPosition, TweenScale, TweenColor.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Moves a value from `from` to `to` over `duration` seconds of the frame clock while enabled,
/// linearly. It stops at its end, disables itself and runs onFinished.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor, mDirection = 1f;

	/// <summary>Where the tween stands, 0 at `from` and 1 at `to`; setting it samples nothing.</summary>
	public float tweenFactor { set { mFactor = Mathf.Clamp01(value); } }

	protected void Update()
	{
		mFactor += mDirection * Time.deltaTime / duration;
		if (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor);
			enabled = false;
			finished();
		}
		else OnUpdate(mFactor);
	}

	/// <summary>
	/// Runs the list on its own: callbacks added meanwhile stay for next time, and each kept
	/// delegate is kept once.
	/// </summary>
	void finished()
	{
		List<EventDelegate> run = onFinished;
		onFinished = new List<EventDelegate>();
		EventDelegate.Execute(run);
		foreach (EventDelegate d in run) EventDelegate.Add(onFinished, d);
	}

	protected abstract void OnUpdate(float factor);

	public void PlayForward() { play(true); }

	public void PlayReverse() { play(false); }

	/// <summary>Runs towards `to` (forward) or `from`, from where it is now.</summary>
	void play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction, and samples it.</summary>
	public void ResetToBeginning()
	{
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor);
	}
}

/// <summary>Fades the UIRect on its object or, if none, the first one below.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float mAlpha = 1f;

	UIRect rect { get { return GetComponentsInChildren<UIRect>(true).FirstOrDefault(); } }

	public float value
	{
		get { UIRect r = rect; return r != null ? r.alpha : mAlpha; }
		set { UIRect r = rect; if (r != null) r.alpha = value; else mAlpha = value; }
	}

	protected override void OnUpdate(float factor) { value = Mathf.Lerp(from, to, factor); }
}

/// <summary>Moves its object's local position.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float factor) { value = from * (1f - factor) + to * factor; }
}

/// <summary>Scales its object.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { set { transform.localScale = value; } }

	protected override void OnUpdate(float factor) { value = from * (1f - factor) + to * factor; }
}

/// <summary>Tints the widget on its object or, if none, the first one below.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget widget { get { return GetComponentsInChildren<UIWidget>(true).FirstOrDefault(); } }

	public Color value { set { UIWidget w = widget; if (w != null) w.color = value; } }

	protected override void OnUpdate(float factor) { value = Color.Lerp(from, to, factor); }
}
