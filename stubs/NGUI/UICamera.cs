// Stand-in for the NGUI user-interface kit: UICamera, turning a tap from the start into OnPress/OnClick on the topmost collider.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>The enabled UI cameras.</summary>
	public static List<UICamera> list = new List<UICamera>();

	void OnEnable () { list.Add(this); }
	void OnDisable () { list.Remove(this); }

	/// <summary>A touch at a screen point (= world x, y): the topmost collider under it is pressed, released and clicked.</summary>
	public static void Tap (Vector2 screenPoint)
	{
		Input.mousePosition = new Vector3(screenPoint.x, screenPoint.y, 0f);
		if (list.Count == 0) {
			return;
		}
		var ray = list[0].camera.ScreenPointToRay(Input.mousePosition);
		GameObject top = null;
		int topDepth = int.MinValue;
		float topDistance = float.MaxValue;
		foreach (var hit in Physics.RaycastAll(ray)) {
			var widget = hit.collider.GetComponent<UIWidget>();
			int depth = widget != null ? widget.depth : int.MinValue;
			if (depth > topDepth || depth == topDepth && hit.distance < topDistance) {
				top = hit.collider.gameObject;
				topDepth = depth;
				topDistance = hit.distance;
			}
		}
		if (top != null) {
			Send(top);
		}
	}

	/// <summary>A touch on the given object, at its position.</summary>
	public static void Click (GameObject go)
	{
		var position = go.transform.position;
		Input.mousePosition = new Vector3(position.x, position.y, 0f);
		Send(go);
	}

	static void Send (GameObject go)
	{
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}
