/*
 * A click switches the nearest ancestor StateManager to the state named after the target
 * GameObject, and the lookup of that manager is cached after its first use.
 */
using UnityEngine;

public class ChangeStateButton : MonoBehaviour
{
	public GameObject to;

	StateManager _parentStateManager;
	StateManager parentStateManager
	{
		get {
			if (_parentStateManager == null) {
				_parentStateManager = GetComponentInParent<StateManager>();
			}
			return _parentStateManager;
		}
	}
	
	void OnClick()
	{
		parentStateManager.ChangeState(to.name);
	}
}
