/*
 * Walks the hero to the Vector3 in the "to" parameter and, on arrival, runs an optional on_reach
 * action, stops the chaser and sends walk_complete. Entering again while the state is active goes
 * through OnSelfEnter, which retargets the chase without subscribing a second time.
 */
using System.Collections;
using UnityEngine;


public class HeroWalkToState : MonoBehaviour, IState, ISelfEnterState {
    private Hero _hero;
    float _speed = 5f;

    System.Action _onReach;

    void Awake () {
        _hero = GetComponentInParent<Hero>();
    }

    public void OnEnter (Hashtable parameters) {
        _hero.chaser.onReachedWithTarget += OnReachTarget;
        Enter(parameters);
    }

    public void OnSelfEnter (Hashtable parameters) {
        Enter(parameters);
    }

    void Enter (Hashtable parameters) {
        _hero.chaser.speed = _speed * ViewHelper.scaleRate;

        var destination = (Vector3)parameters["to"];
        // Without on_reach, any earlier action stays set; only OnExit clears it.
        if (parameters.Contains("on_reach")) {
            _onReach = (System.Action)parameters["on_reach"];
        }

        _hero.chaser.Chase(destination);

        _hero.PlayAnimation("Walk");
    }

    void OnReachTarget (IChasable chasable) {
        if (_onReach != null) {
            _onReach();
        }
        _hero.chaser.Abort();
        _hero.CharacterMessage("walk_complete");
    }

    public void OnExit () {
        _hero.chaser.Abort();
        _hero.chaser.onReachedWithTarget -= OnReachTarget;
        _onReach = null;
    }
}
