using System;
using UnityEngine;

public class MessageDialog : AppDialog {
	public UILabel titleLabel;
	public UILabel bodyLabel;

	public event Action onClose = delegate {};

	public string title {
		set { titleLabel.text = value; }
	}

	public string body {
		set { bodyLabel.text = value; }
	}

	/// <summary>
	/// Wired to the OK button. Listeners run after the dialog has left the root, so they may show
	/// the next dialog.
	/// </summary>
	public override void Close() {
		Dismiss();
		onClose();
	}
}
