// Stands in for NGUI's tweens: UITweener and TweenAlpha, TweenPosition, TweenScale, TweenColor.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a value from `from` to `to` over `duration` seconds of the frame clock while enabled. A Once
/// tween stops at its end, disables itself and runs onFinished (with `current` set to it).
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	/// <summary>The tween whose onFinished is running.</summary>
	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor, mDirection = 1f, mWait;
	bool mStarted;

	/// <summary>Progress from 0 (from) to 1 (to).</summary>
	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

	protected void Update()
	{
		float dt = Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mWait = delay;
		}
		if (mWait > 0f)
		{
			mWait -= dt;
			return;
		}
		mFactor += duration > 0f ? mDirection * dt / duration : mDirection;
		if (style == Style.Loop && mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mDirection = -mDirection;
		}
		if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			finished();
		}
		else Sample(mFactor, false);
	}

	/// <summary>
	/// Runs the list on its own: callbacks added meanwhile stay for next time, and each kept
	/// delegate is kept once.
	/// </summary>
	void finished()
	{
		UITweener before = current;
		current = this;
		List<EventDelegate> run = onFinished;
		onFinished = new List<EventDelegate>();
		EventDelegate.Execute(run);
		foreach (EventDelegate d in run) EventDelegate.Add(onFinished, d);
		current = before;
	}

	public void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor);
		if (method == Method.EaseIn) f = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f));
		else if (method == Method.EaseOut) f = Mathf.Sin(0.5f * Mathf.PI * f);
		else if (method == Method.EaseInOut) f = f - Mathf.Sin(2f * Mathf.PI * f) / (2f * Mathf.PI);
		OnUpdate(f, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	/// <summary>Runs towards `to` (forward) or `from`, from where it is now.</summary>
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		if (!enabled)
		{
			enabled = true;
			mStarted = false;
		}
	}

	public void Toggle()
	{
		Play(mDirection < 0f);
	}

	/// <summary>Back to the start of the current direction, and samples it.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

	public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

	/// <summary>Adds (or reuses) a T on go, set to run for duration from its current value.</summary>
	protected static T begin<T>(GameObject go, float duration) where T : UITweener
	{
		T t = NGUITools.find<T>(go) ?? go.AddComponent<T>();
		t.duration = duration;
		t.mFactor = 0f;
		t.mDirection = 1f;
		t.mStarted = false;
		t.style = Style.Once;
		t.enabled = true;
		return t;
	}
}

/// <summary>Fades the UIRect on its object or, if none, the first one below.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float mAlpha = 1f;

	UIRect rect
	{
		get
		{
			UIRect r = NGUITools.find<UIRect>(gameObject);
			if (r != null) return r;
			UIRect[] below = GetComponentsInChildren<UIRect>(true);
			return below.Length > 0 ? below[0] : null;
		}
	}

	public float value
	{
		get { UIRect r = rect; return r != null ? r.alpha : mAlpha; }
		set { UIRect r = rect; if (r != null) r.alpha = value; else mAlpha = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha t = begin<TweenAlpha>(go, duration);
		t.from = t.value;
		t.to = alpha;
		return t;
	}
}

/// <summary>Moves its object's local position.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition t = begin<TweenPosition>(go, duration);
		t.from = t.value;
		t.to = pos;
		return t;
	}
}

/// <summary>Scales its object.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale t = begin<TweenScale>(go, duration);
		t.from = t.value;
		t.to = scale;
		return t;
	}
}

/// <summary>Tints the widget on its object or, if none, the first one below.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	Color mColor = Color.white;

	UIWidget widget
	{
		get
		{
			UIWidget w = NGUITools.find<UIWidget>(gameObject);
			if (w != null) return w;
			UIWidget[] below = GetComponentsInChildren<UIWidget>(true);
			return below.Length > 0 ? below[0] : null;
		}
	}

	public Color value
	{
		get { UIWidget w = widget; return w != null ? w.color : mColor; }
		set { UIWidget w = widget; if (w != null) w.color = value; else mColor = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor t = begin<TweenColor>(go, duration);
		t.from = t.value;
		t.to = color;
		return t;
	}
}
