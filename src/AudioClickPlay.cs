/*
 * On a click, plays the Resources audio whose name matches audioPrefab's name.
 */
using UnityEngine;

public class AudioClickPlay : MonoBehaviour {
	public GameObject audioPrefab;
	void OnClick() {
		Audios.Play(audioPrefab.name);
	}
}
