/*
 * Keeps this widget's depth at the target's depth plus addition every frame. With target depth 10
 * and addition 1, it draws at 11.
 */
using UnityEngine;

/// <summary>
/// Depth tracer.
/// </summary>
public class DepthTracer : MonoBehaviour {
    UIWidget _widget;
    public UIWidget target;

    public int addition;

    void Start() {
        _widget = this.GetComponent<UIWidget>();
    }

    void Update() {
        _widget.depth = target.depth + addition;
    }
}
