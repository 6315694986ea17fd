/*
 * Keeps an object that survives scene loads and sets isActive once the remote ad setting answers
 * active. Each later active answer, or each app resume, runs PluginUpdate again, which acts only
 * after such an answer.
 */
using UnityEngine;

public class ZucksAds : MonoBehaviour {
	private bool _isRemoteActive;
	private bool _isInitialized;
	public bool isActive { get { return _isInitialized; } }

	private void Start() {
		gameObject.name = "ZucksMeasure";
		DontDestroyOnLoad(gameObject);
		var setting = Linker.Get<WebSetting>();
		setting.onRequested += Enable;
		setting.AdSettingRequest();
	}

	private void Enable(object sender, WebSetting.RequestedEventArgs args) {
		if (gameObject.activeInHierarchy == false) {
			return;
		}
		if (args.type != WebSetting.type.ad) {
			return;
		}
		if (args.active == false) {
			return;
		}
		_isRemoteActive = true;
		PluginUpdate();
	}

	private void OnDestroy () {
		var setting = Linker.Get<WebSetting>();
		if (setting) {
			setting.onRequested -= Enable;
		}
	}
	

	private void OnApplicationPause(bool pause) {
		if (!pause) {
			PluginUpdate();	
		}
	}
	
	/// <summary>
	/// Before an active ad answer arrives, this returns without change.
	/// </summary>
	private void PluginUpdate() {
		if (_isRemoteActive == false) {
			return;
		}
		_isInitialized = true;
	}
}
