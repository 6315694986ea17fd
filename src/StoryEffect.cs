using UnityEngine;
using System.Collections;

/// <summary>
/// Runs a named scene effect and raises Finished when done; the story player waits on that event.
/// </summary>
public class StoryEffect : MonoBehaviour
{
    const string shakeFrontBack = "shake_front_back";

    public event System.EventHandler Finished;

    public void Play(string type)
    {
        // Stops a running shake and drops its TweenScale.
        StopAllCoroutines();
        Destroy(GetComponent<TweenScale>());
        transform.localScale = Vector3.one;
        // Raised at once for an effect with nothing to run; the shake raises it when it ends.
        if (type == shakeFrontBack) { StartCoroutine("ShakeFrontBack"); }
        else if (Finished != null) { Finished(this, System.EventArgs.Empty); }
    }

    IEnumerator ShakeFrontBack()
    {
        var scale = gameObject.AddComponent<TweenScale>();
        var finished = false;
        scale.from = new Vector3(1.0f, 1.0f, 1.0f);
        scale.to = new Vector3(1.1f, 1.1f, 1.1f);
        scale.duration = 0.1f;
        scale.AddOnFinished(() => { finished = true; });

        // Six 0.1 s halves, three out and back pulses, ending at scale 1 after about 0.6 s.
        for (int i = 0; i < 6; i++) {
            if (i % 2 == 0) {
                scale.PlayForward();
            } else {
                scale.PlayReverse();
            }
            // Reset after starting the tween; the finish callback comes in a later frame, so it is
            // not lost.
            finished = false;
            while (!finished) { yield return null; }
        }

        Destroy(scale);

        if (Finished != null) { Finished(this, System.EventArgs.Empty); }
    }
}
