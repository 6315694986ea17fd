// Stand-in for the NGUI user-interface kit: UITweener with TweenAlpha, TweenColor and TweenScale, run in Update and calling back when done.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	/// <summary>True: runs on real time, so it also plays while Time.timeScale is 0.</summary>
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	float mDirection = 1f;
	bool mStarted;
	float mWait;

	protected virtual void Update ()
	{
		float delta = ignoreTimeScale ? Engine.step : Time.deltaTime;
		if (!mStarted) {
			mStarted = true;
			mWait = delay;
		}
		if (mWait > 0f) {
			mWait -= delta;
			return;
		}
		mFactor += duration > 0f ? mDirection * delta / duration : mDirection;
		if (style == Style.Loop && (mFactor > 1f || mFactor < 0f)) {
			mFactor -= (float)System.Math.Floor(mFactor);
		} else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f)) {
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mDirection = -mDirection;
		} else if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)) {
			mFactor = mDirection > 0f ? 1f : 0f;
			Sample(mFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
			return;
		}
		Sample(mFactor);
	}

	/// <summary>Sets the tweened value for a factor from 0 (from) to 1 (to).</summary>
	protected abstract void Sample (float factor);

	public void Play (bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward () { Play(true); }
	public void PlayReverse () { Play(false); }

	/// <summary>Back to the start of the current direction, waiting for the delay again.</summary>
	public void ResetToBeginning ()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor);
	}

	public void AddOnFinished (EventDelegate.Callback callback)
	{
		onFinished.Add(new EventDelegate(callback));
	}
}

/// <summary>Fades the UIWidget or UIPanel on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample (float factor)
	{
		var rect = GetComponent<UIRect>();
		if (rect != null) {
			rect.alpha = from + (to - from) * factor;
		}
	}
}

/// <summary>Tints the UIWidget on its object.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample (float factor)
	{
		var widget = GetComponent<UIWidget>();
		if (widget != null) {
			widget.color = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor,
				from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
		}
	}
}

/// <summary>Scales its transform.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample (float factor)
	{
		transform.localScale = from + (to - from) * factor;
	}
}
