using System;
using UnityEngine;

/// <summary>
/// Shows one opinion of the hero, picked at random from the lines of the text asset at textPath.
/// </summary>
public class CockyOpinionDialog : AppDialog {
	public UILabel bodyLabel;
	public string textPath = "Home/Cocky Opinions";

	public event Action onClose = delegate {};

	void Awake() {
		bodyLabel.text = new CockyOpinions(textPath).SelectRandom();
	}

	public override void Close() {
		Dismiss();
		onClose();
	}
}
