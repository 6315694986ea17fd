/*
 * Measures how many copies of a prefab can be spawned before the frame rate falls. Each run clears
 * earlier copies and waits a second. It then adds one copy at a random point in _area about every
 * 0.01 seconds while the FPS component reads above minFpsForInterrupt. count and state report
 * progress, and onDone fires when the rate falls.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class SpritePerformanceTester : MonoBehaviour {

    [HideInInspector]
    public string state;
    [HideInInspector]
    public int count;
    [HideInInspector]
    public FPS fps;
    [HideInInspector]
    public float minFpsForInterrupt = 30;
    public Area _area;

    public event System.Action onDone = ()=>{};

    void Awake() {
        fps = gameObject.AddComponent<FPS>();
        fps.enabled = false;
    }

    public void Interrupt() {
        StopCoroutine("_InfiniteInstantiate");
        Debug.Log(string.Format("INTERRUPT: count={0}\n", count));
    }

    public void InfiniteInstantiate(GameObject prefab) {
        if (prefab == null) {
            state = "can't start. prefab is null";
            return;
        }

        // The coroutine is started and stopped by name, so both this call and Interrupt can halt a
        // run already going.
        StopCoroutine("_InfiniteInstantiate");

        count = 0;

        var childs = transform.Cast<Transform>().ToArray();
        for (int i = childs.Length - 1; i >= 0; i--) {
            Destroy(childs[i].gameObject);
        }

        StartCoroutine("_InfiniteInstantiate", prefab);
    }

    IEnumerator _InfiniteInstantiate(GameObject prefab) {
        fps.enabled = true;

        string stateBuff = state;
        state += "please wait...";
        // The first FPS comparison comes only after the FPS component has run for a second.
        yield return new WaitForSeconds(1);
        state = stateBuff;

        while(fps.fps > minFpsForInterrupt) {
            yield return new WaitForSeconds(0.01f);
            var go = Instantiate(prefab) as GameObject;
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
            go.transform.position = _area.GetRandomPoint();
            count++;
        }

        fps.enabled = false;
        state += " Done.";

        onDone();
    }
}
