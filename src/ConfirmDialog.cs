using System;
using UnityEngine;

public class ConfirmDialog : AppDialog {
	public UILabel titleLabel;
	public UILabel bodyLabel;
	public UILabel yesLabel;
	public UILabel noLabel;

	/// <summary>
	/// Raised once with true for the yes button and false for the no button.
	/// </summary>
	public event Action<bool> onSelect = delegate {};

	public string title {
		set { titleLabel.text = value; }
	}

	public string body {
		set { bodyLabel.text = value; }
	}

	public string yes {
		set { yesLabel.text = value; }
	}

	public string no {
		set { noLabel.text = value; }
	}

	public void Yes() {
		Select(true);
	}

	public void No() {
		Select(false);
	}

	void Select(bool yes) {
		Dismiss();
		onSelect(yes);
	}
}
