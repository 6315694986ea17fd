/*
 * Carries the world position of a movable-area touch, fixed at construction.
 */
using UnityEngine;
using System;

public class MovableAreaTouchedEventArgs : EventArgs
{
	Vector3 _targetPosition;
	
	public MovableAreaTouchedEventArgs (Vector3 targetPosition)
	{
		_targetPosition = targetPosition;
	}
	
	public Vector3 targetPosition {
		get {
			return _targetPosition;
		}
	}
}
