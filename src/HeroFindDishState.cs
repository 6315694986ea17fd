/*
 * Hero state that walks the hero to the stand position for a dish and eats from it until the dish
 * table reports it empty. OnEnter subscribes to the chaser's events and starts the chase.
 * OnReachSeat starts the eat animation and a looping squash tween, and the tween's per-frame
 * update calls DishTable.Eat once per interval. Update sends eat_complete once the hero is
 * sitting, the dish is empty and the animation has stopped. OnExit unsubscribes, stops the tween
 * and timer, restores the hero's scale and destroys the dish move sound.
 */
using System.Collections;
using UnityEngine;

public class HeroFindDishState : MonoBehaviour, IState {
    private Hero _hero;
    private HomeField _field;
    private Dish _dish;
    bool isSitting;
    GoTween _tween;
    bool _isDishEmpty;
    float EAT_TOTAL_DURATION= 0.7f;
    float _eatInterval;
    GameObject _dishMoveSoundObject;

    CountDownTimer _eatIntervalTimer = new CountDownTimer(() => Time.time);    // dish consuming from HERO

	void Awake () {
        _hero = GetComponentInParent<Hero>();
        _field = GetComponentInParent<HomeField>();
	}
    public void OnEnter (Hashtable parameter) {
        isSitting = false;
        _hero.chaser.onActivate += OnChaserActivate;
        _hero.chaser.onReachedWithTarget += OnReachSeat;
        _dish = parameter["dish"] as Dish;
        var destination = _field.dishTable.GetStandPosition(_dish);
        _hero.chaser.Chase(destination);
        _hero.chaser.speed = 20f * ViewHelper.scaleRate;
        _isDishEmpty = false;
    }

    public void OnExit () {
        StopAllCoroutines();
        _hero.chaser.onActivate -= OnChaserActivate;
        _hero.chaser.onReachedWithTarget -= OnReachSeat;
        _hero.chaser.Abort();

        isSitting = false;
        _dish = null;

        EnsureStopTween();
        // The scale is reset because the tween may be removed mid-squash, which can leave y
        // anywhere between 0.9 and 1.
        _hero.transform.localScale = Vector3.one;
        _eatIntervalTimer.Stop();
        if (_dishMoveSoundObject) {
            Destroy(_dishMoveSoundObject);
            _dishMoveSoundObject = null;
        }
    }

    void OnChaserActivate () {
        _hero.PlayAnimation("Walk");
    }

    void OnReachSeat (IChasable t) {
        _hero.chaser.Abort();
        _hero.PlayAnimation("Eat");
        Audios.Play("SE Eat");
        isSitting = true;

        EnsureStopTween();
        // The 0.7 second total is split by rank, so higher ranks eat faster; for example, rank 2
        // gives a 0.35 second interval.
        _eatInterval = EAT_TOTAL_DURATION / _dish.cache.rank;
        _eatIntervalTimer.Reset();

        var cfg = new GoTweenConfig();
        cfg
        .scale(new Vector3(1f, 0.9f, 1f), false)
        .setIterations(-1, GoLoopType.PingPong)
        .setEaseType(GoEaseType.Linear)
        .onUpdate(OnUpdate);

        // The tween ping-pongs the scale every 0.2 seconds with no end (iterations -1), and its
        // onUpdate drives eating, so eating stops once EnsureStopTween removes it.
        _tween = Go.to( _hero.transform, 0.2f, cfg);

        _dishMoveSoundObject = Audios.Play("SE Dish Move");
    }

    void OnUpdate (AbstractGoTween agt) {
        if (_isDishEmpty) {
            return;
        }

        if (_eatIntervalTimer.isZero) {
            // Eat returns false once nothing is left; the flag then blocks further eating and lets
            // Update finish the state.
            _isDishEmpty = !_field.dishTable.Eat(_dish);
            _eatIntervalTimer.Restart(_eatInterval);
            // The eat animation and sound are replayed only after the previous animation ends, so
            // they repeat while eating continues.
            if (_hero.animator.isPlaying == false) {
                _hero.PlayAnimation("Eat");
                Audios.Play("SE Eat");
            }
        }
    }

    void EnsureStopTween () {
        if (_tween != null) {
            Go.removeTween(_tween);
            _tween = null;
        }
    }

    private void Update () {
        // Completion waits for the last eat animation to finish, and the message is sent on every
        // frame while these conditions hold.
        if (isSitting && _isDishEmpty && !_hero.animator.isPlaying) {
            _hero.CharacterMessage("eat_complete");
        }
    }
}
