using System.Collections;
using UnityEngine;

/// <summary>
/// Registered with Linker. A white flash over the screen that fades out on real time. Callers turn
/// flashImage off while a capture is taken, so the flash is not in the picture.
/// </summary>
public class ScreenFlashEffect : MonoBehaviour {
	public UIWidget flashImage;
	public float duration = 0.5f;

	void Awake() {
		flashImage.alpha = 0f;
	}

	public void Flash() {
		StopAllCoroutines();
		StartCoroutine(FadeOut());
	}

	IEnumerator FadeOut() {
		float start = Time.realtimeSinceStartup;
		float t = 0f;
		while (t < 1f) {
			t = Mathf.Min((Time.realtimeSinceStartup - start) / duration, 1f);
			flashImage.alpha = 1f - t;
			yield return null;
		}
	}
}
