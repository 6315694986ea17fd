using System;
using UnityEngine;

/// <summary>
/// Raises onShake when the device's acceleration goes over threshold (in g), once per shake: it
/// has to drop back under the threshold before the next one counts.
/// </summary>
public class DoOnShake : MonoBehaviour {
	public float threshold = 2f;

	public event Action onShake = delegate {};

	bool _shaking;

	void Update() {
		var shaking = Input.acceleration.magnitude > threshold;
		if (shaking && !_shaking) {
			onShake();
		}
		_shaking = shaking;
	}
}
