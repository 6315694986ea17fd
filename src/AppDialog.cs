using UnityEngine;

/// <summary>
/// Base of the dialogs shown by AppDialogsRoot. The buttons of a dialog prefab call the public
/// handlers (Close, Yes, No...). Closing takes the dialog off the root at once, so dialogCount and
/// Get no longer see it while its close listeners run, and destroys it at the end of the frame.
/// </summary>
public class AppDialog : MonoBehaviour {

	public virtual void Close() {
		Dismiss();
	}

	protected void Dismiss() {
		var root = GetComponentInParent<AppDialogsRoot>();
		if (root) {
			root.Remove(transform);
		}
		Destroy(gameObject);
	}
}
