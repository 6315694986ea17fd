using UnityEngine;

public class SensitivityPopup : MonoBehaviour {
	public UILabel valueLabel;

	public float sensitivity {
		set {
			// Shown as "+" + value, e.g. 10 reads "+10".
			valueLabel.text = "+" + value;
		}
	}
}
