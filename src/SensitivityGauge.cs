using UnityEngine;

/// <summary>
/// Registered with Linker. Shows the hero's sensitivity out of Constants.Sensitivity.max.
/// </summary>
public class SensitivityGauge : MonoBehaviour {
	public ProgressBarAnimator animator;

	float rate {
		get { return Models.Get<HeroModel>().sensitivity / Constants.Sensitivity.max; }
	}

	void Awake() {
		InstantUpdate();
	}

	public void AnimateUpdate() {
		animator.AnimateUpdate(animator.progressBar.value, rate);
	}

	public void InstantUpdate() {
		animator.InstantUpdate(rate);
	}
}
