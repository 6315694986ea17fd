using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Registered with Linker. Capture reads what captureCamera drew at the end of the frame into a
/// new texture and passes it to didCapture.
/// </summary>
public class ScreenCapture : MonoBehaviour {
	public Camera captureCamera;

	public event Action<Texture2D> didCapture = delegate {};

	public void Capture() {
		StartCoroutine(CaptureAtEndOfFrame());
	}

	IEnumerator CaptureAtEndOfFrame() {
		yield return new WaitForEndOfFrame();

		var width = captureCamera.pixelWidth;
		var height = captureCamera.pixelHeight;
		var texture = new Texture2D(width, height);
		texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		texture.Apply();

		didCapture(texture);
	}
}
