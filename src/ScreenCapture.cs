using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Registered with Linker. Capture tells willCapture the picture's name, then reads what
/// captureCamera drew at the end of the frame into a new texture of that name and passes it to
/// didCapture; a read that fails goes to didFail instead.
/// </summary>
public class ScreenCapture : MonoBehaviour {
	public Camera captureCamera;

	const string pictureName = "Screen Capture";

	public event Action<string> willCapture = delegate {};
	public event Action<Texture2D> didCapture = delegate {};
	public event Action<Exception> didFail = delegate {};

	public void Capture() {
		willCapture(pictureName);
		StartCoroutine(CaptureAtEndOfFrame());
	}

	IEnumerator CaptureAtEndOfFrame() {
		yield return new WaitForEndOfFrame();

		Texture2D texture;
		try {
			var width = captureCamera.pixelWidth;
			var height = captureCamera.pixelHeight;
			texture = new Texture2D(width, height);
			texture.name = pictureName;
			texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
			texture.Apply();
		} catch (Exception e) {
			didFail(e);
			yield break;
		}

		didCapture(texture);
	}
}
