/*
 * Moves its object toward a target, given either as a live Transform or as a fixed position, and
 * raises reach events when close enough. Chase sets the target and enables the component. Update
 * steps toward the target each frame and disables the component once the target is cleared.
 */
using UnityEngine;

public class TransformChasable : IChasable {
    public readonly Transform transform;

    public TransformChasable(Transform transform) {
        this.transform = transform;
    }

    /// <summary>
    /// Reads the transform on each call, so a moving target is followed.
    /// </summary>
    public Vector3 chasePosition {
        get {
            return transform.position;
        }
    }
}


public class PositionChasable : IChasable {
    public readonly Vector3 position;

    public PositionChasable(Vector3 position) {
        this.position = position;
    }

    public Vector3 chasePosition {
        get {
            return position;
        }
    }
}

/// <summary>
/// Chaser.
/// requiredDistance 0 means 0.05f.
/// </summary>
public class Chaser : MonoBehaviour {

    public float speed = 50f;
    public IChasable chasable;
    public bool freezeZ = true;
    public float requiredDistance;

    Transform _cachedTransform;

    public event System.Action onReached = delegate { };
    public event System.Action<IChasable> onReachedWithTarget = delegate { };

    public event System.Action onActivate = delegate { };
    public event System.Action onDeactivate = delegate { };

    void Awake() {
        // Stays disabled until Chase or Activate, so no frames run without a target.
        enabled = false;
        _cachedTransform = transform;
    }

    public void Chase(Transform target) {
        Chase(new TransformChasable(target));
    }

    public void Chase(Vector3 position) {
        Chase(new PositionChasable(position));
    }
    
    public void Chase(IChasable chasable) {
        this.chasable = chasable;
        Activate();
    }
    
    public void Activate() {
        enabled = true;
        onActivate();
    }

    public void Deactivate() {
        enabled = false;
        onDeactivate();
    }

    public void Abort() {
        chasable = null;
    }

    void OnDestroy() {
        Abort();
    }

    void Update() {
        if(chasable == null) {
            // A target cleared by Abort, OnDestroy or a user is noticed here, which turns Update
            // off and raises onDeactivate.
            Deactivate();
            return;
        }

        Vector3 targetPosition = chasable.chasePosition;


        float distance = 0f;
        // With freezeZ, the z gap is ignored, as the movement below keeps z fixed. Without freezeZ,
        // the distance includes it.
        if(freezeZ) {
            distance = Vector3.Distance(_cachedTransform.position, targetPosition.SetZ(_cachedTransform.position.z));
        }
        else {
            distance = Vector3.Distance(_cachedTransform.position, targetPosition);
        }

        if(IsReach(distance, requiredDistance)) {
            // The target is not cleared on reach, so both events fire on every frame the object
            // stays in range, until someone clears or replaces the target.
            onReached();
            onReachedWithTarget(chasable);
            return;
        }

        Vector3 direction = Vector3.zero;
        if(freezeZ) {
            // z is zeroed before normalizing, so a z gap doesn't shorten the x/y step.
            direction = Vector3.Normalize((targetPosition - _cachedTransform.position).SetZ(0f));
        }
        else {
            direction = Vector3.Normalize(targetPosition - _cachedTransform.position);
        }


        // The factor 50 scales the per-second speed. With speed 1 and a 0.02 second frame, the
        // step is 1 unit.
        float v = (speed * Time.deltaTime) * 50;

        // When the remaining distance is no longer than one step, the object lands exactly on the
        // target instead of overshooting.
        if(distance > v) {
            _cachedTransform.position = _cachedTransform.position + direction * v;
        }
        else {
            _cachedTransform.position = targetPosition;
        }
    }

    bool IsReach(float distance, float required) {
        // The comparison is strict: with required 2, a distance of exactly 2 does not yet count as
        // reached.
        if(required == 0) {
            return distance < 0.05f;
        }

        return distance < required;
    }
}
