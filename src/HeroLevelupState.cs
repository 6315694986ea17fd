/*
 * Level-up state that locks the hero's state and walks it to the local origin. On arrival it plays
 * the appeal animation, attaches a level-up popup above the hero, and after one second unlocks the
 * state and sends levelup_complete.
 */
using System.Collections;
using UnityEngine;

public class HeroLevelupState : MonoBehaviour, IState {
    Hero   _hero;
    CountDownTimer _timer;

    void Awake () {
        _hero = GetComponentInParent<Hero>();
    }

    public void OnEnter (Hashtable parameters) {
        // A null timer keeps Update idle until the hero reaches the origin.
        _timer = null;
        _hero.lockState = true;

        _hero.chaser.speed = 30f * ViewHelper.scaleRate;
        _hero.chaser.onReachedWithTarget += OnReach;
        _hero.chaser.Chase(new Vector3(0f, 0f, 0f));

        _hero.PlayAnimation("Walk");
    }

    public void OnExit () {
        _hero.chaser.onReachedWithTarget -= OnReach;
        _hero.chaser.chasable = null;
    }

    void OnReach (IChasable chasable) {
        _hero.PlayAnimation("Appeal");
        var prefab = Resources.Load<GameObject>("Home/Levelup Popup");
        var popup = Instantiate(prefab) as GameObject;
        popup.transform.parent = _hero.transform;
        popup.transform.localScale = Vector3.one * 1.2f;
        popup.transform.localPosition = new Vector3(0f, 400, 0f);

        _timer = CountDownTimer.StartNew(1f, () => Time.time);
        _hero.chaser.Abort();
    }

    private void Update () {
        if (_timer != null && _timer.isZero) {
            _hero.lockState = false;
            _hero.CharacterMessage("levelup_complete");
            // Clearing the timer makes the unlock and the message happen once.
            _timer = null;
        }
    }
}
