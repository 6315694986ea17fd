/*
 * Entering Damage disables the enemy's flip component and plays the Damage animation.
 */
using UnityEngine;
using System.Collections;

public class EnemyDamageState : MonoBehaviour, IState {
  public void OnEnter(Hashtable parameter) {
    var enemy = GetComponentInParent<Enemy>();

    enemy.flip.enabled = false;
    enemy.PlayAnimation("Damage");
  }

  public void OnExit() {
  }
}
