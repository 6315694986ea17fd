using UnityEngine;

using UnityUtility;

/// <summary>
/// Tapjoy application id and secret key, kept in the Resources asset "TapjoySettings".
/// </summary>
public class TapjoySettings : SingletonScriptableObject<TapjoySettings> {
	[SerializeField]
	string appId = string.Empty;
	[SerializeField]
	string appSecretKey = string.Empty;

	public string AppId { get { return appId; } }
	public string AppSecretKey { get { return appSecretKey; } }

	public bool IsValid {
		get { return !string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(appSecretKey); }
	}
}
