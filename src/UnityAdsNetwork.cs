/*
 * Initializes Unity Ads in Awake from the serialized settings, and throws when ads aren't
 * supported or the settings are missing or have no game id.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsNetwork : MonoBehaviour {
	public Settings iosSettings;
	public Settings androidSettings;

	[Header ("Common")]
	public bool isDebug;

	public Settings currentSettings {
		get {
			// Gives androidSettings whatever the platform.
			return androidSettings;
		}
	}

    void Awake() {
		if (!Advertisement.isSupported) {
			throw new Exception("Not Supported" + Application.platform);
		}
		if (currentSettings == null) {
			throw new Exception("Not Exists:" + Application.platform);
		}
		if (currentSettings.isValid == false) {
			throw new Exception("Invalid Settings: " + Application.platform);
		}
		Advertisement.allowPrecache = true;
		Advertisement.Initialize(currentSettings.gameId, isDebug);
    }

    void Start() {
		EnsureNotExistsGameObjectWithNameUnityAds();
	}

	/// <summary>
	/// Only logs an error when a GameObject named UnityAds exists; it doesn't remove it.
	/// </summary>
	void EnsureNotExistsGameObjectWithNameUnityAds() {
		var unityAdsGameObject = GameObject.Find("UnityAds");
		if (unityAdsGameObject) {
			Debug.LogError("Should be deleted the 'UnityAds' GameObject!", unityAdsGameObject);
		}
	}

	[Serializable]
	public class Settings {
		public string gameId;
		
		public Settings() {

		}

		public bool isValid {
			get {
				return string.IsNullOrEmpty(gameId) == false;
			}
		}
	}
}
