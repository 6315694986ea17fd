/*
 * Returns random points within the world-space bounds of the BoxCollider on X and Y, with Z chosen
 * by the caller.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Area : MonoBehaviour {
	Collider _collider;

	void Awake() {
		_collider = collider;
	}

	public Vector3 GetRandomPoint(float z = 0) {
		float x = Random.Range(_collider.bounds.min.x, _collider.bounds.max.x);
		float y = Random.Range(_collider.bounds.min.y, _collider.bounds.max.y);
		return new Vector3(x, y, z);
	}
}
