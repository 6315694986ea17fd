// Stand-in for the native plugins' callbacks into Unity (UnitySendMessage): an SDK stand-in's answer arrives on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NativeCallbacks : MonoBehaviour
{
	static NativeCallbacks _driver;
	readonly List<KeyValuePair<int, Action>> _queue = new List<KeyValuePair<int, Action>>();

	// Runs the answer in the Update of a frame after this one; dropped if the scene is torn down first.
	public static void Later(Action answer)
	{
		if (_driver == null) {
			var go = new GameObject("NativeCallbacks");
			DontDestroyOnLoad(go);
			_driver = go.AddComponent<NativeCallbacks>();
		}
		_driver._queue.Add(new KeyValuePair<int, Action>(Time.frameCount, answer));
	}

	void Update()
	{
		var due = _queue.FindAll(p => p.Key < Time.frameCount);
		_queue.RemoveAll(p => p.Key < Time.frameCount);
		foreach (var p in due) p.Value();
	}
}
