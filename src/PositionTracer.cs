using UnityEngine;

/// <summary>
/// Moves this transform to target's world position after every frame's movement. With constraintY
/// the y stays where it is, e.g. a shadow left on the ground while its character is kicked up.
/// </summary>
public class PositionTracer : MonoBehaviour {
	public Transform target;
	public bool constraintY;

	void LateUpdate() {
		if (target == null) {
			return;
		}
		var position = target.position;
		if (constraintY) {
			position.y = transform.position.y;
		}
		transform.position = position;
	}
}
