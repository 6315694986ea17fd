/*
 * Turns an NGUI click on this object into a touched event that carries the pointer position in
 * world space.
 */
using UnityEngine;

using System;

public class MovableAreaTouchDetector : MonoBehaviour
{
	public event EventHandler<MovableAreaTouchedEventArgs> touched;
	protected virtual void OnTouched (MovableAreaTouchedEventArgs e)
	{
		if (touched != null) {
			touched(this, e);
		}
	}
	
	void OnClick ()
	{
		var target =
			UICamera.list[0].camera.ScreenPointToRay(Input.mousePosition).origin;
		// Depth is dropped so the target lies on the z = 0 plane.
		target.z = 0f;
		OnTouched(new MovableAreaTouchedEventArgs(target));
	}
}
