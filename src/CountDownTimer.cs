using UnityEngine;
using System;

/// <summary>
/// Counts down on the given clock. A timer never started, stopped at zero or run out reads as zero.
/// </summary>
public class CountDownTimer
{
	Func<float> _time;
	bool _running;
	float _end;
	float _remaining;

	public CountDownTimer (Func<float> time)
	{
		_time = time;
	}

	public static CountDownTimer StartNew (float seconds, Func<float> time)
	{
		var timer = new CountDownTimer(time);
		timer.Start(seconds);
		return timer;
	}

	/// <summary>
	/// Seconds left, never below 0.
	/// </summary>
	public float current
	{
		get { return Mathf.Max(0f, _running ? _end - _time() : _remaining); }
	}

	public bool isZero
	{
		get { return current <= 0f; }
	}

	public void Start (float seconds)
	{
		_end = _time() + seconds;
		_running = true;
	}

	/// <summary>
	/// Holds the time left until the next Start.
	/// </summary>
	public void Stop ()
	{
		_remaining = current;
		_running = false;
	}

	public void Reset ()
	{
		_remaining = 0f;
		_running = false;
	}

	public void Restart (float seconds)
	{
		Reset();
		Start(seconds);
	}
}
