/*
 * When erased, the enemy throws a new gomi item from its position to a random point in its movable
 * area with a bouncing shot and a throw sound. When the shot finishes, the handler unsubscribes
 * itself and puts the item on the ground.
 */
using UnityEngine;

public class EnemyEraseState : MonoBehaviour {
  Enemy _enemy;

  void OnEnable() {
    _enemy = GetComponentInParent<Enemy>();

    var item = Linker.Get<FieldItems>().NewGomi(_enemy.transform.parent);
    item.transform.position = _enemy.transform.position;
    item.cache.position = _enemy.movableArea.GetRandomPoint();
    _enemy.shooter.onFinish += OnFinishShoot;

    Hopper hopper = _enemy.shooter.ShootBounce(item.gameObject, item.cache.position, 0.3f, 3, 0.2f);
    hopper.duration = 1f;
    item.StateHopping();
    Audios.Play("SE Throw");
  }

  void OnFinishShoot(object sender, Shooter.ShootEventArgs args) {
    _enemy.shooter.onFinish -= OnFinishShoot;
    var gomi = args.target.GetComponent<FieldItemGomi>();
    gomi.StateGround();
  }

  void OnDisable() {
    
  }
}
