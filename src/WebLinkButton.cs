using UnityEngine;

/// <summary>
/// Opens url when the button is clicked.
/// </summary>
public class WebLinkButton : MonoBehaviour {
	public string url;

	void OnClick() {
		Application.OpenURL(url);
	}
}
