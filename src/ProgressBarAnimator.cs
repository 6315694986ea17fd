using UnityEngine;
using System.Collections;

/// <summary>
/// Sets a progress bar's 0..1 value at once, or tweens it with iTween.
/// </summary>
public class ProgressBarAnimator : MonoBehaviour {
	public UIProgressBar progressBar;
	public float duration = 0.5f;
	public bool ignoreTimeScale = true;

	public void AnimateUpdate(float from, float to) {
		// Stops any running tween so two tweens never write the bar.
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, new Hashtable {
			{ "from",            from },
			{ "to",              to },
			{ "time",            duration },
			{ "onupdate",        "UpdateTween" },
			{ "ignoretimescale", ignoreTimeScale },
		});
	}

	public void InstantUpdate(float to) {
		iTween.Stop(gameObject);
		UpdateTween(to);
	}

	void UpdateTween(float value) {
		progressBar.value = value;
	}
}
