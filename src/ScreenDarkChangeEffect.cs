using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Registered with Linker. Darkens the screen behind the effect layers. Fades run on real time,
/// because callers stop game time while the screen is dark.
/// </summary>
public class ScreenDarkChangeEffect : MonoBehaviour {
	public UIWidget darkImage;
	public float darkAlpha = 0.7f;
	public float duration = 0.3f;

	void Awake() {
		darkImage.alpha = 0f;
		darkImage.gameObject.SetActive(false);
	}

	/// <summary>
	/// onShown (may be null) is called once the screen is fully dark.
	/// </summary>
	public void Play(Action onShown) {
		StopAllCoroutines();
		darkImage.gameObject.SetActive(true);
		StartCoroutine(Fade(darkAlpha, onShown));
	}

	public void Hide() {
		StopAllCoroutines();
		StartCoroutine(Fade(0f, () => {
			darkImage.gameObject.SetActive(false);
		}));
	}

	IEnumerator Fade(float to, Action onFinish) {
		float from = darkImage.alpha;
		float start = Time.realtimeSinceStartup;
		float t = 0f;
		while (t < 1f) {
			t = Mathf.Min((Time.realtimeSinceStartup - start) / duration, 1f);
			darkImage.alpha = from + (to - from) * t;
			if (t < 1f) {
				yield return null;
			}
		}
		if (onFinish != null) {
			onFinish();
		}
	}
}
