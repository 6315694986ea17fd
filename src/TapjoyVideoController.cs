/*
 * Wraps a Tapjoy event for a preloaded video placement and turns plugin callbacks into plain C#
 * events. Regist sends the event. The ITapjoyEvent callbacks then raise RegistSucceeded when
 * content is ready, or RegistFailed when sending fails or finds no content. Appear, Disappear and
 * Completed follow the ad's display. In the editor nothing reaches the plugin: registration fails
 * after one second and Show reports false.
 */
using Tapjoy;
using System;
using UnityEngine;

public class TapjoyVideoController : MonoBehaviour, ITapjoyEvent {
	public event EventHandler Completed;
	public event EventHandler RegistSucceeded;
	public event EventHandler RegistFailed;
	public event EventHandler Appear;
	public event EventHandler Disappear;

	TapjoyEvent directPlayEvent;

	void Start() {
		if (Application.isEditor) { return; }
		TapjoyPlugin.videoAdStarted += () => {
			if (Debug.isDebugBuild) { Debug.Log("VideoAdStarted"); }
		};
		// Completion comes from the static plugin callback, not from the event object.
		TapjoyPlugin.videoAdCompleted += () => {
			if (Debug.isDebugBuild) { Debug.Log("VideoAdCompleted"); }
			if (Completed != null) {
				Completed(this, EventArgs.Empty);
			}
		};
	}
	void EditorRegistFailed() {
		if (RegistFailed != null) {
			RegistFailed(this, EventArgs.Empty);
		}
	}
	public void Regist() {
		if (Application.isEditor) {
			// Invoke finds the method by name, so renaming EditorRegistFailed breaks the editor
			// path.
			Invoke("EditorRegistFailed", 1f);
			return;
		}
		directPlayEvent = new TapjoyEvent("video_unit", "1", this);
		directPlayEvent.EnablePreload(true);
		directPlayEvent.Send();
	}
	/// <summary>
	/// Outside the editor, Regist must have run first, since directPlayEvent is only assigned
	/// there; returns false when the content isn't ready yet.
	/// </summary>
	public bool Show() {
		if (Application.isEditor) {
			return false;
		}
		if (directPlayEvent.IsContentReady()) {
			directPlayEvent.Show();
			if (Debug.isDebugBuild) { Debug.Log("TapjoyVideoController ShowVideo Success"); }
			return true;
		}
		if (Debug.isDebugBuild) { Debug.Log("TapjoyVideoControlle ShowVideo Failed"); }
		return false;
	}
	public bool IsContentReady {
		get {
			if (Application.isEditor) {
				return false;
			}
			return directPlayEvent.IsContentReady();
		}
	}


	#region ITapjoyEvent implementation
	/// <summary>
	/// A success with no content counts as a failed registration; a success with content waits for
	/// ContentIsReady to raise RegistSucceeded.
	/// </summary>
	public void SendEventSucceeded (TapjoyEvent tapjoyEvent, bool contentIsAvailable) {
		if (Debug.isDebugBuild) { Debug.Log("TapjoyVideoControlle SendEventSucceeded " + contentIsAvailable); }
		if (contentIsAvailable == false && RegistFailed != null) {
			RegistFailed(this, EventArgs.Empty);
		}
	}
	public void SendEventFailed (TapjoyEvent tapjoyEvent, string error) {
		if (Debug.isDebugBuild) { Debug.Log("TapjoyVideoControlle SendEventFailed " + error); }
		if (RegistFailed != null) {
			RegistFailed(this, EventArgs.Empty);
		}
	}
	public void ContentIsReady (TapjoyEvent tapjoyEvent, int status) {
		if (Debug.isDebugBuild) { Debug.Log("TapjoyVideoControlle ContentIsReady " + status); }
		if (RegistSucceeded != null) {
			RegistSucceeded(this, EventArgs.Empty);
		}
	}
	public void ContentDidAppear (TapjoyEvent tapjoyEvent) {
		if (Debug.isDebugBuild) { Debug.Log("TapjoyVideoControlle ContentDidAppear"); }
		if (Appear != null) {
			Appear(this, EventArgs.Empty);
		}
	}
	public void ContentDidDisappear (TapjoyEvent tapjoyEvent) {
		if (Debug.isDebugBuild) { Debug.Log("TapjoyVideoControlle ContentDidDisappear"); }
		if (Disappear != null) {
			Disappear(this, EventArgs.Empty);
		}
	}
	/// <summary>
	/// Only logs; no event is raised.
	/// </summary>
	public void DidRequestAction (TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest) {
		if (Debug.isDebugBuild) { Debug.Log("TapjoyVideoControlle DidRequestAction " + tapjoyEventRequest.identifier + " " + tapjoyEventRequest.quantity); }
	}
	#endregion
}
