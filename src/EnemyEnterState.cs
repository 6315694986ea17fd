/*
 * Walks an enemy into its movable area by chasing a random point in the area, at a speed scaled by
 * ViewHelper.scaleRate. It sends entering once the enemy's absolute world x first falls within the
 * area's half width, and sends complete_enter on arrival.
 */
using UnityEngine;
using System.Collections;

public class EnemyEnterState : MonoBehaviour, IState {
  Enemy _enemy;
  Transform _enemyTransform;

  bool _isMessagedEnter;

  Bounds _movableAreaBounds;

  float _speed = 8f;

  public void OnEnter(Hashtable parameters) {
    _isMessagedEnter = false;
    _enemy = parameters["enemy"] as Enemy;
    _enemyTransform = _enemy.transform;

    _movableAreaBounds = _enemy.movableArea.collider.bounds;

    _enemy.chaser.onReachedWithTarget += OnReachTarget;
    _enemy.chaser.speed = _speed * ViewHelper.scaleRate;

    // The target is a random area point, 5 units in front of the area in z, taken in the area's
    // space.
    var point = _enemy.movableArea.GetRandomPoint(
        _enemy.movableArea.transform.TransformPoint(new Vector3(0f, 0f, -5f)).z);
    _enemy.chaser.Chase(point);

    _enemy.PlayAnimation("Walk");
  }

  void Update() {
    float posX = Mathf.Abs(_enemyTransform.position.x);
    if (! _isMessagedEnter) {
      // Only extents are compared, so the test treats the area as spanning -extents.x to
      // +extents.x in world x.
      if (posX <= _movableAreaBounds.extents.x) {
        _enemy.CharacterMessage("entering");
        _isMessagedEnter = true;
      }
    }
  }

  void OnReachTarget(IChasable chasable) {
    _enemy.CharacterMessage("complete_enter");
  }

  public void OnExit() {
    // OnEnter subscribes again on every entry, so the handler must be removed here.
    _enemy.chaser.onReachedWithTarget -= OnReachTarget;
    _enemy.chaser.Abort();
  }
}
