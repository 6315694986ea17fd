/*
 * One second after Start, calls Erase on the parent enemy once, then clears the timer.
 */
using UnityEngine;

public class EnemyGoAwayState : MonoBehaviour {
  Enemy _enemy;
  CountDownTimer _timer;

  void Start() {
    _enemy = GetComponentInParent<Enemy>();

    _timer = CountDownTimer.StartNew(1f, () => Time.time);
  }

  void Update() {
    if (_timer != null && _timer.isZero) {
      _enemy.Erase();
      _timer = null;
    }
  }
}
