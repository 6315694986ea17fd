using UnityEngine;
using System;

public class PrologueScreen : MonoBehaviour {
	public event Action onFinish = delegate {};

	public LabelTypewriter labelTypewriter;

	bool _typewriterFinish;

	/// <summary>
	/// Subscribes on enable and unsubscribes on disable, so an enabled-again screen never handles
	/// the event twice.
	/// </summary>
	void OnEnable() {
		labelTypewriter.onFinish += OnFinish;
		_typewriterFinish = false;
	}

	void OnDisable() {
		labelTypewriter.onFinish -= OnFinish;
	}

	void OnFinish(object sender, EventArgs args) {
		_typewriterFinish = true;
	}

	/// <summary>
	/// Wired to the screen's button. Does nothing until the typewriter has finished.
	/// </summary>
	public void Close() {
		if (!_typewriterFinish) {
			return;
		}

		onFinish();
	}
}
