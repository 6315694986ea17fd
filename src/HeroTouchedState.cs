/*
 * Touch reaction state that plays the appeal animation and, once a one-second timer has run out,
 * sends touched_complete from Update on every frame until the state is left.
 */
using System.Collections;
using UnityEngine;


public class HeroTouchedState : MonoBehaviour, IState {

    private Hero _hero;
	void Awake () {
        _hero = GetComponentInParent<Hero>();
	}

    CountDownTimer _timer;
    public void OnEnter (Hashtable parameter) {
        _hero.PlayAnimation("Appeal");
        _timer = new CountDownTimer(() => Time.time);
        _timer.Start(1f);
    }

    public void OnExit () {
        _timer.Stop();
    }

    private void Update () {
        if (_timer.isZero) {
            _hero.CharacterMessage("touched_complete");
        }
    }
} 
