/*
 * State that wraps a prefab. Entering instantiates it as a child at the local origin with unit
 * scale and forwards OnEnter to an IState on the instance's root object. Exiting forwards OnExit
 * and destroys the instance, so each entry gets a fresh copy.
 */
using UnityEngine;
using System.Collections;

public class CreateInstanceState : MonoBehaviour, IState {
    public GameObject prefab;

    GameObject _instance;
    IState _state;

    public void OnEnter(Hashtable parameters) {
        _instance = Instantiate(prefab) as GameObject;

        _instance.transform.parent = transform;
        _instance.transform.localPosition = Vector3.zero;
        _instance.transform.localScale = Vector3.one;

        _state = _instance.GetComponent(typeof(IState)) as IState;
        if(_state != null) {
            _state.OnEnter(parameters);
        }
    }

    public void OnExit() {
        if(_state != null) {
            _state.OnExit();
        }

        Destroy(_instance);
    }
}
