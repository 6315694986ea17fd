/*
 * On Awake, instantiates every prefab in the given Resources folder as a child of this object, at
 * local origin and unit scale.
 */
using UnityEngine;

public class ResourcesDirectoryInstantiator : MonoBehaviour {

    public string directory;

    void Awake()
    {
        var folder = Resources.LoadAll<GameObject>(directory);
        foreach(var m in folder)
        {
            var obj = Instantiate(m) as GameObject;
            obj.transform.parent = transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
        }
    }
}
