/*
 * Shows a gain as text, so 12 becomes "+12kcal".
 */
using UnityEngine;

public class ExpPopup : MonoBehaviour {
  public UILabel valueLabel;

  public float exp {
    set {
      valueLabel.text = "+" + value + "kcal";
    }
  }
}
