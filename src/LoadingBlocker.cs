using UnityEngine;

/// <summary>
/// Registered with Linker. While enabled, the blocker object covers the screen and the home screen
/// ignores touches; boot disables it once loading is done.
/// </summary>
public class LoadingBlocker : MonoBehaviour {
	public GameObject blocker;

	void OnEnable() {
		blocker.SetActive(true);
	}

	void OnDisable() {
		blocker.SetActive(false);
	}
}
