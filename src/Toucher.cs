using UnityEngine;

/// <summary>
/// While enabled, reports the collider under each tap, found by a ray through the first UI camera.
/// A tap that hits nothing is not reported.
/// </summary>
public class Toucher : MonoBehaviour {
	public delegate void TouchHandler(object sender, Collider touched);

	public event TouchHandler onTouch = delegate {};

	void Update() {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
		var ray = UICamera.list[0].camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit)) {
			onTouch(this, hit.collider);
		}
	}
}
