/*
 * On enable, plays the Appeal animation and throws a new gomi item from 250 units above the enemy
 * onto a point just in front of it. When the shot finishes, the item switches to its ground state.
 * Two seconds after enabling, Update sends appeal_complete once, and Enemy handles it by going
 * back to Idle.
 */
using UnityEngine;

public class EnemyAppealState : MonoBehaviour {
  Enemy _enemy;
  CountDownTimer _appealFinishTimer;

  void Awake() {
    _enemy = GetComponentInParent<Enemy>();
  }

  void OnEnable() {
    _enemy.PlayAnimation("Appeal");

    var item = Linker.Get<FieldItems>().NewGomi(_enemy.transform.parent);
    item.cache.position = _enemy.transform.TransformPoint(new Vector3(0f, 0f, -5f));
    _enemy.shooter.onFinish += OnFinishShoot;

    item.transform.position = _enemy.transform.TransformPoint(new Vector3(0f, 250f, -5f));
    Hopper hopper = _enemy.shooter.Shoot(item.gameObject, item.cache.position, 0.2f);
    hopper.duration = 1f;
    item.StateHopping();

    _appealFinishTimer = CountDownTimer.StartNew(2f, () => Time.time);
  }

  void OnDisable() {
    _enemy.shooter.onFinish -= OnFinishShoot;
  }

  void OnFinishShoot(object sender, Shooter.ShootEventArgs args) {
    var gomi = args.target.GetComponent<FieldItemGomi>();
    gomi.StateGround();
  }

  void Update() {
    if (_appealFinishTimer != null && _appealFinishTimer.isZero) {
      _appealFinishTimer = null;
      _enemy.CharacterMessage("appeal_complete");
    }
  }
}
