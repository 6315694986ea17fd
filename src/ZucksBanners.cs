/*
 * Shows banners by switching a StateManager to a named state; Hide restores the default and
 * returns the previous current.
 */
using UnityEngine;

public class ZucksBanners : MonoBehaviour {

	[SerializeField]
	private StateManager _stateManager;

	public GameObject Show(string name) {
		return _stateManager.ChangeState(name, null);
	}

	public GameObject Hide() {
		var current = _stateManager.current;
		_stateManager.ChangeState(_stateManager.defaultState, null);
		return current;
	}
}
