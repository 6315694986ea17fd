using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Runs each scheduled action once, in Update, when the clock reaches its time. The clock is
/// Time.time unless replaced (a frame counter makes a delay of 1 mean the next frame).
/// </summary>
public class EventScheduler : MonoBehaviour
{
	class ScheduledEvent
	{
		public float at;
		public Action action;
	}

	public Func<float> time = () => Time.time;

	List<ScheduledEvent> _events = new List<ScheduledEvent>();

	public void ScheduleEvent (Action action, float delay)
	{
		_events.Add(new ScheduledEvent { at = time() + delay, action = action });
	}

	public void CancelAllEvents ()
	{
		_events.Clear();
	}

	void Update ()
	{
		var now = time();
		var due = _events.FindAll(e => e.at <= now);
		_events.RemoveAll(e => due.Contains(e));
		foreach (var e in due) {
			e.action();
		}
	}
}
