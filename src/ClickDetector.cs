/*
 * Passes NGUI click, double-click and press notifications on to target with SendMessage. It does
 * nothing when target is this object, since sending to itself would call the same handler again.
 */
using UnityEngine;

// colliderのついた子供がいるオブジェクトに貼りつけて使う
public class ClickDetector : MonoBehaviour {
	public GameObject target;

	// NGUIのイベントかフックしてブロードキャストする
	void OnClick() {
		if (target == gameObject) return;
		target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
	void OnDoubleClick() {
		if (target == gameObject) return;
		target.SendMessage("OnDoubleClick", SendMessageOptions.DontRequireReceiver);
	}
	void OnPress(bool pressed) {
		if (target == gameObject) return;
		target.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
	}

}
