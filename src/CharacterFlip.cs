/*
 * Mirrors this transform horizontally to face the way the character moves. Moving toward smaller
 * or equal x keeps the initial scale, and moving toward larger x negates its x.
 */
using UnityEngine;

public class CharacterFlip: MonoBehaviour {
    public static readonly Vector3 leftVector = new Vector3(1f, 1f, 1f);
    public static readonly Vector3 rightVector = new Vector3(-1f, 1f, 1f);

    public Transform character;

    Transform _cachedTransform;
    Vector3 _initialScale;
    Vector3 _lastPosition;
    int _frameLastChanged;

    public Transform cachedTransform {
        get {
            return _cachedTransform;
        }
    }

    public void SetLeft() {
        // Scaling from the scale cached in Awake keeps the original size; only the sign of x
        // changes.
        _cachedTransform.localScale = Vector3.Scale(_initialScale, leftVector);
        _frameLastChanged = Time.frameCount;
    }

    public void SetRight() {
        _cachedTransform.localScale = Vector3.Scale(_initialScale, rightVector);
        _frameLastChanged = Time.frameCount;
    }

    void Awake() {
        _cachedTransform = transform;
        _initialScale = _cachedTransform.localScale;
    }

    void Start() {
        _lastPosition = character.transform.position;
    }

    void Update() {
        if(character.transform.position == _lastPosition) {
            return;
        }

        // A SetLeft or SetRight call made earlier in this frame wins over the movement check,
        // though _lastPosition still updates below.
        if(Time.frameCount > _frameLastChanged) {
            if(character.transform.position.x <= _lastPosition.x) {
                SetLeft();
            }
            else {
                SetRight();
            }
        }

        _lastPosition = character.transform.position;
    }
}
