/*
 * While the enemy is aimed, this state shows a reticle effect 170 units above the enemy that
 * chases it, and plays the Stand animation. Leaving the state destroys the reticle.
 */
using UnityEngine;
using System.Collections;

public class EnemyAimedState : MonoBehaviour, IState {
  Enemy _enemy;
  GameObject _reticle; 

  void Awake() {
    _enemy = GetComponentInParent<Enemy>();
  }

  public void OnEnter(Hashtable parameter) {    
    _reticle = Effects.Create("Reticle Effect");
    _reticle.transform.parent = transform.parent;
    _reticle.transform.localScale = Vector3.one;
    // The offset is in the enemy's local space, matching the chase offset below.
    _reticle.transform.position = _enemy.transform.TransformPoint(new Vector3(0f, 170f, 0f));

    // 敵に従って移動する
    var chaser = _reticle.GetComponent<Chaser>();
    chaser.Chase(
      new TransformNearPointChasable(
        _enemy.transform,
        _reticle.transform,
        new Vector3(0f, 170f, 0f)
    ));

    _enemy.PlayAnimation("Stand");
  }

  public void OnExit() {
    if (_reticle) {
      Destroy(_reticle);
      _reticle = null;
    }
  }
}
