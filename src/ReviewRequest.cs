using System;
using UnityEngine;

/// <summary>
/// One review prompt. It builds its own GameObject, opens the window in Start (context is set
/// after Create), calls onClose once with the answer and destroys itself.
/// </summary>
public class ReviewRequest : MonoBehaviour {
	Action<ReviewRequest> _onClose;

	public string key { get; private set; }
	public ReviewRequestContext context { get; set; }
	public ReviewRequestWindow.UserResponse response { get; private set; }

	public static ReviewRequest Create(string key, Action<ReviewRequest> onClose) {
		var go = new GameObject("Review Request");
		var request = go.AddComponent<ReviewRequest>();
		request.key = key;
		request._onClose = onClose;
		return request;
	}

	void Start() {
		var window = Linker.Get<AppDialogs>().root.Show<ReviewRequestWindow>("Review Request Window");
		window.Initialize(context);
		window.onClose += OnCloseWindow;
	}

	void OnCloseWindow(ReviewRequestWindow.UserResponse response) {
		this.response = response;
		_onClose(this);
		Destroy(gameObject);
	}
}
