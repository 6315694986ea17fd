using UnityEngine;
using System;

public class Audios : MonoBehaviour {
	private GameObject _bgm;

	public static GameObject Play(string path) {
		var original = Resources.Load("Audio/" + path);
		if (original == null) {
			return null;
		}
		return Instantiate(original) as GameObject;
	}
	public static GameObject PlayBGM(string path) {
		// An instantiated clone is named with the path followed by "(Clone)".
		if (instance._bgm != null && instance._bgm.name == path + "(Clone)") {
			return instance._bgm;
		}
		var go = Play(path);
		if (go == null) {
			return null;
		}
		// The old BGM is destroyed only after the new one has loaded, so a failed load leaves the
		// current music playing.
		if (instance._bgm != null) {
			Destroy(instance._bgm);
		}
		instance._bgm = go;
		return go;
	}	
	public static GameObject PlayHomeBGM(int order) {
		var bgm = PlayBGM("BGM Home " + order);
		if (bgm == null) {
			var lowerOrder = order;
			// Steps down through lower orders until one loads; for example, order 3 tries 3, then
			// 2, then 1, and gives null after 1.
			while (bgm == null && lowerOrder > 1) {
				lowerOrder--;
				bgm = PlayBGM("BGM Home " + lowerOrder);
			}
		}
		return bgm;
	}

	public static void Initialize() {
		// Writing the saved value back applies it to AudioListener.volume at startup.
		isMute = isMute;
	}
	public static bool isMute {
		// The "mute" preference is stored as 1 for muted and 0 otherwise, and defaults to 0.
		get { return PlayerPrefs.GetInt("mute", 0) == 1; }
		set {
			PlayerPrefs.SetInt("mute", value ? 1 : 0);
			AudioListener.volume = value ? 0f : 1f;
		}
	}
	public static Audios instance {
		get {
			return Linker.Get<Audios>();
		}
	}
}
