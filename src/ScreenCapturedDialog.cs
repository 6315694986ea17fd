using System;
using UnityEngine;

/// <summary>
/// Shows a captured picture. Its SNS button posts that picture with the common share message.
/// </summary>
public class ScreenCapturedDialog : AppDialog {
	public UITexture pictureTexture;
	public SNSButton snsButton;

	public event Action onClose = delegate {};

	Texture2D _picture;

	public Texture2D picture {
		set {
			_picture = value;
			pictureTexture.mainTexture = value;
		}
	}

	void Awake() {
		snsButton.onPosting += OnPosting;
	}

	void OnPosting(object sender, EventArgs args) {
		snsButton.texture = _picture;
		snsButton.message = Linker.Get<SocialNetworks>().MakeCommonShareMessage();
	}

	public override void Close() {
		Dismiss();
		onClose();
	}
}
