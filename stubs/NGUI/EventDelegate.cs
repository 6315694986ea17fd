// Stand-in for the NGUI user-interface kit: EventDelegate, a method named on a target (called by reflection) or a callback.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback ();

	public MonoBehaviour target;
	public string methodName;
	Callback mCallback;

	public EventDelegate (MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public EventDelegate (Callback callback)
	{
		mCallback = callback;
	}

	/// <summary>Calls the callback, or the target's parameterless method of that name whatever its access.</summary>
	public void Execute ()
	{
		if (mCallback != null) {
			mCallback();
			return;
		}
		if (target == null || string.IsNullOrEmpty(methodName)) {
			return;
		}
		for (var type = target.GetType(); type != null; type = type.BaseType) {
			var method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (method != null) {
				method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
				return;
			}
		}
		Debug.LogWarning("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
	}

	public static void Execute (List<EventDelegate> list)
	{
		for (int i = 0; i < list.Count; i++) {
			list[i].Execute();
		}
	}
}
