/*
 * Front end to the sibling StateManager, where each state is a screen. ChangeScreen forwards a
 * name and optional parameters. TryChangeScreen skips a change to the screen already shown, and
 * debug builds log every state change.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(StateManager))]
public class ScreenRoot : MonoBehaviour
{
    private StateManager _stateManager;
    public StateManager stateManager {
        get {
            // Resolved on first use, so calls made before Awake still find the component.
            if (_stateManager == null) { _stateManager = GetComponent<StateManager>(); }
            return _stateManager;
        }
    }

    void Awake() 
    {
        stateManager.stateChanged += OnStateChanged;
    }

    public GameObject TryChangeScreen(string screenName, Hashtable parameters = null)
    {
        // Returns null rather than re-entering the current screen, which ChangeScreen alone would
        // do.
        if (stateManager.currentStateName == screenName) {
            if (Debug.isDebugBuild) { Debug.Log("now " + screenName); }
            return null;
        }

        return ChangeScreen(screenName, parameters);
    }
    public GameObject ChangeScreen(string screenName, Hashtable parameters = null)
    {
        return stateManager.ChangeState(screenName, parameters);
    }

    private void OnStateChanged(object sender, StateChangedEventArgs a)
    {
        if (Debug.isDebugBuild) {
        Debug.Log(string.Format("{0}->{1}\n", a.from, a.to));
        }
    }
}
