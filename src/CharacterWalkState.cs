/*
 * Walk state of a character. It drives the body through a Chaser to a random point in the
 * character's movable area while playing Walk, and sends walk_complete on arrival.
 */
using UnityEngine;
using System.Collections;

public class CharacterWalkState : MonoBehaviour, IState {
    public Chaser _bodyChaser;
    Character _character;
    IAnimatable _animatable;

    [SerializeField] float _defaultSpeed = 1f;

    void Awake() {
        _character = transform.GetComponentInParent<Character>();
        _animatable = _character as IAnimatable;
    }

    public void OnEnter(Hashtable parameter) {
        _bodyChaser.onReached += OnReached;
        // Speed is multiplied by ViewHelper.scaleRate, so the walking pace follows the view's
        // scale.
        _bodyChaser.speed = _defaultSpeed * ViewHelper.scaleRate;

        var point = _character.movableArea.GetRandomPoint();
        _bodyChaser.Chase(point);

        if(_animatable != null) {
            _animatable.PlayAnimation("Walk");
        }
    }

    void OnReached() {
        _character.CharacterMessage("walk_complete");
    }

    public void OnExit() {
        _bodyChaser.onReached -= OnReached;
        // Clearing the target lets the Chaser deactivate itself on its next Update.
        _bodyChaser.chasable = null;
    }
}
