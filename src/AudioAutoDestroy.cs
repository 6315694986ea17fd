using UnityEngine;

public class AudioAutoDestroy : MonoBehaviour {
	AudioSource _source;
	// Use this for initialization
	void Start () {
		_source = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if (_source.isPlaying) {
			return;
		}
		Destroy(gameObject);
	}
}
