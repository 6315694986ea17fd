using System;
using UnityEngine;

/// <summary>
/// Dialog asking for a store review. Rate opens the store page.
/// </summary>
public class ReviewRequestWindow : AppDialog {
	/// <summary>
	/// The default value, None, means no answer was given.
	/// </summary>
	public enum UserResponse {
		None,
		Confirmed,
		Remind,
		Never
	}

	public UILabel titleLabel;
	public UILabel messageLabel;
	public UILabel rateLabel;
	public UILabel remindLabel;
	public UILabel declineLabel;

	public event Action<UserResponse> onClose = delegate {};

	public void Initialize(ReviewRequestContext context) {
		titleLabel.text = context.title;
		messageLabel.text = context.message;
		rateLabel.text = context.rate;
		remindLabel.text = context.remind;
		declineLabel.text = context.decline;
	}

	public void Rate() {
		Application.OpenURL(Constants.Sns.applicationUrl);
		Select(UserResponse.Confirmed);
	}

	public void Remind() {
		Select(UserResponse.Remind);
	}

	public void Decline() {
		Select(UserResponse.Never);
	}

	void Select(UserResponse response) {
		Dismiss();
		onClose(response);
	}
}
