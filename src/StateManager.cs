using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Switches between its direct children, each a state named by its GameObject. Only the current
/// state is active, and its IState components hear OnEnter and OnExit.
/// </summary>
public class StateManager : MonoBehaviour
{
	/// <summary>
	/// Entered in Start when no state has been entered yet.
	/// </summary>
	public string defaultState;

	public event EventHandler<StateChangingEventArgs> stateChanging = (a, b) => {};
	public event EventHandler<StateChangedEventArgs> stateChanged = (a, b) => {};

	GameObject _current;
	string _lastStateName;

	public GameObject current
	{
		get { return _current; }
	}

	public string currentStateName
	{
		get { return _current != null ? _current.name : null; }
	}

	/// <summary>
	/// The state left by the latest change; already set while the new state's OnEnter runs.
	/// </summary>
	public string lastStateName
	{
		get { return _lastStateName; }
	}

	public IEnumerable<GameObject> states
	{
		get {
			foreach (Transform child in transform) {
				yield return child.gameObject;
			}
		}
	}

	void Awake()
	{
		// The states wait inactive until they are entered.
		foreach (var state in states) {
			if (state != _current) {
				OnSetActiveState(state, false);
			}
		}
	}

	void Start()
	{
		if (_current == null && !string.IsNullOrEmpty(defaultState)) {
			ChangeState(defaultState);
		}
	}

	/// <summary>
	/// Returns the entered state, or null when there is no such state or a stateChanging listener
	/// cancels. Asking for the current state calls OnSelfEnter on its ISelfEnterState components;
	/// a state without any is left and entered again.
	/// </summary>
	public GameObject ChangeState(string name, Hashtable parameters = null)
	{
		var next = states.FirstOrDefault(s => s.name == name);
		if (next == null) {
			return null;
		}

		var from = currentStateName;
		var changing = new StateChangingEventArgs(from, name);
		stateChanging(this, changing);
		if (changing.cancel) {
			return null;
		}

		_lastStateName = from;
		var selfEnterStates = (next == _current) ? next.GetComponents(typeof(ISelfEnterState)) : new Component[0];
		if (selfEnterStates.Length > 0) {
			foreach (ISelfEnterState state in selfEnterStates) {
				state.OnSelfEnter(parameters);
			}
		} else {
			if (_current != null) {
				foreach (IState state in _current.GetComponents(typeof(IState))) {
					state.OnExit();
				}
				OnSetActiveState(_current, false);
			}

			_current = next;
			OnSetActiveState(next, true);
			foreach (IState state in next.GetComponents(typeof(IState))) {
				state.OnEnter(parameters);
			}
		}

		stateChanged(this, new StateChangedEventArgs(from, name));
		return next;
	}

	protected virtual void OnSetActiveState(GameObject state, bool active)
	{
		state.SetActive(active);
	}
}
