// Stand-in for the NGUI user-interface kit: UIProgressBar and UISlider holding a value from 0 to 1.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	public float value {
		get { return mValue; }
		set { mValue = System.Math.Clamp(value, 0f, 1f); }
	}
}

public class UISlider : UIProgressBar
{
}
