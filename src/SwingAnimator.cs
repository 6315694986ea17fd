using UnityEngine;

/// <summary>
/// One short wobble of the scale, e.g. the bin when litter lands in it. A new Swing restarts from
/// the resting scale.
/// </summary>
public class SwingAnimator : MonoBehaviour {
	public Vector3 amount = new Vector3(0.1f, -0.1f, 0f);
	public float duration = 0.5f;

	Vector3 _scale;

	void Awake() {
		_scale = transform.localScale;
	}

	public void Swing() {
		iTween.Stop(gameObject, "punchscale");
		transform.localScale = _scale;
		iTween.PunchScale(gameObject, amount, duration);
	}
}
