using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows dialog prefabs from Resources/Dialogs as children of this transform, each named after its
/// prefab. A dialog leaves the count as soon as it closes; its object goes at the end of the frame.
/// </summary>
public class AppDialogsRoot : MonoBehaviour {
	List<Transform> _dialogs = new List<Transform>();

	public int dialogCount {
		get { return _dialogs.Count; }
	}

	public Transform Show(string name) {
		var prefab = Resources.Load<GameObject>("Dialogs/" + name);
		var dialog = Instantiate(prefab) as GameObject;
		dialog.name = name;

		var t = dialog.transform;
		t.parent = transform;
		t.localPosition = Vector3.zero;
		t.localScale = Vector3.one;

		_dialogs.Add(t);
		return t;
	}

	/// <summary>
	/// With closeOthers, the dialogs already open are cleared first; otherwise the new one stacks on
	/// top of them.
	/// </summary>
	public T Show<T>(string name, bool closeOthers = false) where T : Component {
		if (closeOthers) {
			Clear();
		}
		return Show(name).GetComponent<T>();
	}

	/// <summary>
	/// The open dialog with that prefab name, or null.
	/// </summary>
	public Transform Get(string name) {
		return _dialogs.Find(dialog => dialog.name == name);
	}

	/// <summary>
	/// Destroys every open dialog without raising its close events.
	/// </summary>
	public void Clear() {
		foreach (var dialog in _dialogs) {
			Destroy(dialog.gameObject);
		}
		_dialogs.Clear();
	}

	public void Remove(Transform dialog) {
		_dialogs.Remove(dialog);
	}
}
