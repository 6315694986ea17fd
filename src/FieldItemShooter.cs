/*
 * Launches field items on hops through one Shooter, putting gomi into its hopping state at launch
 * and back to ground state when the shot finishes. The target is written to the item's cache
 * before the shot, so the saved position is already the landing point.
 */
using UnityEngine;

public class FieldItemShooter : MonoBehaviour {
  public Shooter shooter;

  void Awake() {
    shooter.onFinish += OnFinishShoot;
  }

  public void Shoot(FieldItem item, Vector3 from, Vector3 to, float duration, float height) {
    PrepareShoot(item);
    item.transform.position = from;
    item.cache.position = to;
    Hopper hopper = shooter.Shoot(item.gameObject, item.cache.position, height);
    hopper.duration = duration;
  }

  public void ShootBounce(FieldItem item, Vector3 from, Vector3 to, float duration, float height, int bounceCount, float bounciness) {
    PrepareShoot(item);
    item.transform.position = from;
    item.cache.position = to;
    Hopper hopper = shooter.ShootBounce(item.gameObject, item.cache.position, height, bounceCount, bounciness);
    hopper.duration = duration;
  }

  private void PrepareShoot(FieldItem item) {
    if (item is FieldItemGomi) {
      FieldItemGomi gomi = item as FieldItemGomi;
      gomi.StateHopping();
    }
  }

  /// <summary>
  /// Items without a FieldItemGomi component are left as they are.
  /// </summary>
  private void OnFinishShoot(object sender, Shooter.ShootEventArgs args) {
    FieldItemGomi gomi = args.target.GetComponent<FieldItemGomi>();
    if (gomi) {
      gomi.StateGround();
    }
  }
}
