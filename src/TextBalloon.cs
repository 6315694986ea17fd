using UnityEngine;

/// <summary>
/// Speech balloon of a character: hidden when closed, shown again by SetText.
/// </summary>
public class TextBalloon : MonoBehaviour {
	public UIWidget background;
	public UILabel label;

	/// <summary>
	/// The text draws one depth above the balloon.
	/// </summary>
	public int depth {
		set {
			background.depth = value;
			label.depth = value + 1;
		}
	}

	public void SetText(string text) {
		label.text = text;
		gameObject.SetActive(true);
	}

	public void Close() {
		gameObject.SetActive(false);
	}
}
