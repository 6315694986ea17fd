/*
 * Connects to Tapjoy once the remote ad setting answers active, then forwards app pause and resume
 * to the plugin. Start subscribes to WebSetting and asks for the ad setting. Enable ignores other
 * setting types, inactive answers and an inactive GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using Tapjoy;

public class Tapjoys : MonoBehaviour {
	private const string ENABLE_LOGGING_IOS = "TJC_OPTION_ENABLE_LOGGING";
	private const string ENABLE_LOGGING_ANDROID = "enable_logging";
	protected bool shouldTransition;
	private bool _isInitialized;
	public bool isActive { get { return _isInitialized; } }

	private void Start() {
		var setting = Linker.Get<WebSetting>();
		setting.onRequested += Enable;
		setting.AdSettingRequest();
	}
	private void Enable (object sender, WebSetting.RequestedEventArgs args) {
		if (gameObject.activeInHierarchy == false) {
			return;
		}
		if (args.type != WebSetting.type.ad) {
			return;
		}
		// Connected once: a later (cached) ad answer asked by another object doesn't connect again.
		if (args.active == false || isActive) {
			return;
		}
		TapjoyStart();
	}
	private void OnDestroy () {
		var setting = Linker.Get<WebSetting>();
		if (setting) {
			setting.onRequested -= Enable;
		}
	}

	void TapjoyStart() {
		if (Debug.isDebugBuild) { Debug.Log("C#: Tapjoy Start"); }
		// Invalid settings stop here with isActive still false, so pause handling stays off.
		if (TapjoySettings.Instance.IsValid == false) {
			Debug.LogError("Invalid TapJoySetting");
			return;
		}
		var flags = new Dictionary<string, object>();
		// Only Android and iOS call the plugin, but on any platform isActive becomes true once the
		// settings are valid.
		if (Application.platform == RuntimePlatform.Android) {
			// Attaches this thread to the Java VM before the plugin makes JNI calls.
			AndroidJNI.AttachCurrentThread();
			flags.Add(ENABLE_LOGGING_ANDROID, true);
			TapjoyPlugin.RequestTapjoyConnect(
				TapjoySettings.Instance.AppId,
				TapjoySettings.Instance.AppSecretKey,
				flags);
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			flags.Add(ENABLE_LOGGING_IOS, true);
			flags.Add("TJC_OPTION_COLLECT_MAC_ADDRESS", "1");
			TapjoyPlugin.RequestTapjoyConnect(
				TapjoySettings.Instance.AppId,
				TapjoySettings.Instance.AppSecretKey,
				flags);
		}
		_isInitialized = true;
	}
	
	private void OnApplicationPause(bool pause) {
		if (!isActive) { return; }
		if (Debug.isDebugBuild) { Debug.Log("C#: Application Pause: " + pause + " expected transition: " + shouldTransition); }
		// While shouldTransition is true, pause and resume aren't passed to the plugin.
		if (shouldTransition == false) {
			if (pause) {
				TapjoyPlugin.AppPause();
			} else {
				TapjoyPlugin.AppResume();
			}
		}
	}
}
