using UnityEngine;

/// <summary>
/// Frame rate measured over each interval of real time while enabled.
/// </summary>
public class FPS : MonoBehaviour {
	public float interval = 0.5f;

	public float fps { get; private set; }

	int _frames;
	float _startTime;

	void OnEnable() {
		_frames = 0;
		_startTime = Time.realtimeSinceStartup;
	}

	void Update() {
		_frames++;
		var elapsed = Time.realtimeSinceStartup - _startTime;
		if (elapsed < interval) {
			return;
		}
		fps = _frames / elapsed;
		_frames = 0;
		_startTime = Time.realtimeSinceStartup;
	}
}
