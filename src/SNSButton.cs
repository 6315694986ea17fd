using System;
using UnityEngine;

/// <summary>
/// Share button. On click, onPosting listeners fill texture and message; the message is then
/// posted, with the texture when there is one, and the result is reported by OnPostSucceeded or
/// OnPostFailed.
/// </summary>
public class SNSButton : MonoBehaviour {
	public event EventHandler onPosting = delegate {};
	public event Action OnPostSucceeded = delegate {};
	public event Action OnPostFailed = delegate {};

	public Texture2D texture { get; set; }
	public string message { get; set; }

	ISocialServiceWithImageSupport _service = new SocialShareService();

	void OnClick() {
		onPosting(this, EventArgs.Empty);

		if (texture != null) {
			_service.PostTextWithImage(message, texture, OnPosted);
		} else {
			_service.PostText(message, OnPosted);
		}
	}

	void OnPosted(bool success) {
		if (success) {
			OnPostSucceeded();
		} else {
			OnPostFailed();
		}
	}
}
