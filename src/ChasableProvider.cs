/*
 * Queues targets and hands them to a Chaser one at a time. Whenever the chaser has no target,
 * Update passes it the first queued one and raises onProvide. Freeze pauses this by disabling
 * Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ChasableProvider : MonoBehaviour {
    public Chaser chaser;

    public event System.Action onProvide = delegate { };
    public List<IChasable> list = new List<IChasable>();

    public IChasable AddTarget(Transform t) {
        return AddTarget(new TransformChasable(t));
    }

    public IChasable AddTarget(Vector3 position) {
        return AddTarget(new PositionChasable(position));
    }

    public IChasable AddTarget(IChasable t) {
        list.Add(t);
        return t;
    }

    void Update() {
        // The chaser keeps its target after reaching it, so the next one is handed over only once
        // something clears chaser.chasable.
        if(list.Count == 0 || chaser.chasable != null) {
            return;
        }

        ProvideTarget();

        onProvide();
    }

    public void ProvideTarget() {
        // Throws on an empty list, which is why Update checks the count first.
        var t = list[0];
        list.Remove(t);
        chaser.Chase(t);
    }

    public void Freeze(bool frozen) {
        enabled = !frozen;
    }

    public IEnumerable<IChasable> ReadChasables() {
        if(chaser.chasable != null) {
            yield return chaser.chasable;
        }

        foreach(var chasable in list) {
            yield return chasable;
        }
    }
}
