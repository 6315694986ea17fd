/*
 * Moves its transform along a curve each frame: Hop uses a parabolic arc and HopBounce a bouncing
 * curve, both starting at the current position. Update advances a progress value from 0 to 1, lets
 * onUpdating listeners adjust it and places the transform. On reaching 1 it disables itself and
 * raises onFinish.
 */
using UnityEngine;
using System;

public class Hopper : MonoBehaviour
{
	public float duration = 1f;
	public float timescale = 1f;
	public event EventHandler<UpdatingEventArgs> onUpdating = delegate {};
	public event EventHandler<FinishEventArgs> onFinish = delegate {};
	
	private Transform _cachedTransform;
	private IEvaluatable _evaluatable;
	private float _t;
	private UpdatingEventArgs _updatingEventArgs;
	
	void Awake ()
	{
		// Starts disabled so Update does nothing until Hop or HopBounce enables it.
		Stop();
	}
	
	public void Hop (Vector3 to, float height)
	{
		if (_cachedTransform == null) {
			_cachedTransform = transform;
		}
		
		_evaluatable = new ParabolicCurve(_cachedTransform.position, to, height);
		
		_updatingEventArgs = new UpdatingEventArgs();
		_updatingEventArgs.transform = _cachedTransform;
		_updatingEventArgs.hopper = this;
		
		_t = 0f;
		
		Go();
	}
	
	public void HopBounce (Vector3 to, float height, int bounceCount, float bounciness)
	{
		if (_cachedTransform == null) {
			_cachedTransform = transform;
		}
		
		_evaluatable = new BounceCurve(_cachedTransform.position, to, height, bounceCount, bounciness);
		
		_updatingEventArgs = new UpdatingEventArgs();
		_updatingEventArgs.transform = _cachedTransform;
		_updatingEventArgs.hopper = this;
		
		_t = 0f;
		
		Go();
	}
	
	void Update ()
	{
		if (_cachedTransform == null) {
			Stop();
			return;
		}
		
		// Each step is timescale times frame time over duration; with duration 0.5 and timescale 1
		// at 60 frames a second a step is about 0.033, so the hop lasts about 30 frames.
		_t += timescale * Time.deltaTime / duration;
		if (_t > 1f) {
			_t = 1f;
		}
		
		_updatingEventArgs.t = _t;
		// Listeners may change args.t; the position below uses their value while _t keeps counting
		// on its own.
		onUpdating(this, _updatingEventArgs);
		
		_cachedTransform.position = _evaluatable.Evaluate(_updatingEventArgs.t);

		// Exact equality is reliable because _t was clamped to 1 above. It is disabled before the
		// listeners run, so one that starts a new hop keeps it running.
		if (_t == 1f) {
			enabled = false;
			FinishTween();
		}
	}

	void FinishTween ()
	{
		var args = new FinishEventArgs();
		args.transform = _cachedTransform;
		onFinish(this, args);
	}
	
	public void Go ()
	{
		enabled = true;
	}
	
	public void Stop ()
	{
		enabled = false;
	}
	
	public class UpdatingEventArgs : EventArgs
	{
		public Transform transform;
		public Hopper hopper;
		public float t;
		public int phase;
	}
	
	public class FinishEventArgs : EventArgs
	{
		public Transform transform;
	}
}
