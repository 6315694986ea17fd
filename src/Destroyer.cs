/*
 * Destroys its GameObject on the first frame at least delay seconds after Start. With delay 1 and
 * Start at time 5, this happens at time 6 or later.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour {
    public float delay = 1f;

    float _startTime;

    void Start() {
        _startTime = Time.time;
    }

    void Update() {
        if((_startTime + delay) > Time.time) {
            return;
        }

        Destroy(this.gameObject);
    }
}
