/*
 * Runs one Tapjoy video ad on a throwaway GameObject made by Create. Start hooks the controller's
 * events and registers. A successful registration shows the video, completion or a failed
 * registration closes, and game audio is muted while the ad is on screen. Close unhooks, raises
 * onClose with the collected result and destroys the object, so each request is single use.
 */
using System;
using UnityEngine;

public class TapjoyRequest : MonoBehaviour {
	public TapjoyVideoController video;
	public event EventHandler<CloseEventArgs> onClose = delegate {};
	CloseEventArgs _closeEventArgs;

	public static TapjoyRequest Create() {
		var go = new GameObject("Tapjoy Request");
		var component = go.AddComponent<TapjoyRequest>();
		component.video = go.AddComponent<TapjoyVideoController>();
		return component;
	}

	private void Start() {
		_closeEventArgs = new CloseEventArgs();
		video.RegistSucceeded += HandleRegistSucceeded;
		video.Completed += HandleCompleted;
		video.RegistFailed += HandleRegistFailed;
		video.Appear += HandleAppear;
		video.Disappear += HandleDisappear;
		video.Regist();
	}

	void HandleRegistSucceeded (object sender, EventArgs e)
	{
		video.Show();
	}

	void HandleCompleted (object sender, EventArgs e)
	{
		_closeEventArgs.isCompleted = true;
		Close();
	}

	void HandleRegistFailed (object sender, EventArgs e)
	{
		_closeEventArgs.error = "Failed";
		Close();
	}
	void HandleAppear (object sender, EventArgs e)
	{
		// Audios.isMute also saves the flag to PlayerPrefs and sets the listener volume.
		Audios.isMute = true;
	}

	void HandleDisappear (object sender, EventArgs e)
	{
		Audios.isMute = false;
	}
	void Close() {
		video.RegistSucceeded -= HandleRegistSucceeded;
		video.Completed -= HandleCompleted;
		video.RegistFailed -= HandleRegistFailed;
		video.Appear -= HandleAppear;
		video.Disappear -= HandleDisappear;
		onClose(this, _closeEventArgs);
		Destroy(gameObject);
	}

	public class CloseEventArgs : EventArgs {
		public bool isCompleted;
		public string error;
	}
}
