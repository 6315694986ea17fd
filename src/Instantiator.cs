/*
 * On Awake, clones _target as a child of this object at local origin with unit scale.
 */
using UnityEngine;

public class Instantiator : MonoBehaviour {

    public GameObject _target; 
    void Awake() {
        
        GameObject go = Instantiate(_target) as GameObject;
        go.transform.parent     = transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
   }

}
