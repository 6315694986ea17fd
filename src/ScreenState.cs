/*
 * On enter, loads the prefab at Screens/ plus this object's name from Resources, places it under
 * this object and passes the parameters to that screen's own IState. On exit, it forwards OnExit
 * and destroys the instance.
 */
using UnityEngine;
using System.Collections;

public class ScreenState : MonoBehaviour, IState
{
    private GameObject _screen;
    private IState _state;

    public void OnEnter (Hashtable parameters)
    {
        // 状態によって読み込む Screen プレハブを切り替える
        GameObject original = Resources.Load<GameObject>("Screens/" + name);
        // Setting parent keeps the world scale, so the prefab's local scale is saved here and
        // restored after reparenting.
        Vector3 localScale = original.transform.localScale;
        _screen = Instantiate(original) as GameObject;
        _screen.transform.parent = transform;
        _screen.transform.localPosition = Vector3.zero;
        _screen.transform.localScale = localScale;

        // 新しい Screen が持つ IState に、状態の引継ぎ作業を任せる
        _state = _screen.GetComponent(typeof(IState)) as IState;
        if (_state != null) _state.OnEnter(parameters);
    }

    public void OnExit ()
    {
        if (_state != null) _state.OnExit();

        Destroy(_screen);
    }
}
