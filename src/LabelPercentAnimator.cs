/*
 * Shows a rate from 0 to 1 as a whole-number percentage in a label, either tweened by iTween or
 * set at once.
 */
using UnityEngine;
using System.Collections;
using System;

public class LabelPercentAnimator : MonoBehaviour
{
	public UILabel label;
	[Header("Parameters")]
	public float duration = 1;
	public bool ignoreTimeScale = true;
	public string prefix = string.Empty;
	public string suffix = string.Empty;
	
	public event Action onUpdate = delegate {};
	public event Action onFinish = delegate {};
	
	float _value;

	/// <summary>
	/// Any running tween on this object is stopped first; iTween then calls UpdateTween by name
	/// each step and CompleteTween at the end.
	/// </summary>
	public void AnimateUpdate (float from, float to)
	{
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, new Hashtable {
			{ "from",            from },
			{ "to",              to },
			{ "time",            duration },
			{ "onupdate",        "UpdateTween" },
			{ "oncomplete",      "CompleteTween" },
			{ "ignoretimescale", ignoreTimeScale },
			{ "name",            "LabelPercentAnimator+"+name },
		});
	}
	
	public void InstantUpdate (float to)
	{
		iTween.Stop(gameObject);
		UpdateTween(to);
	}
	
	void UpdateTween (float rate)
	{
		_value = rate;
		onUpdate();
		// Truncates: a rate of 0.456 shows as 45 between prefix and suffix.
		label.text = prefix + Mathf.FloorToInt(rate * 100) + suffix;
	}
	
	void CompleteTween ()
	{
		onFinish();
	}
	
	public float value { get { return _value; } }
}
