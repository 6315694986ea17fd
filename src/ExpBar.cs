/*
 * Shows LevelUpManager.expRate on a progress bar: set instantly at Awake, then animated or snapped
 * on request.
 */
using UnityEngine;

public class ExpBar : MonoBehaviour {

  public ProgressBarAnimator animator;

  void Awake() {
    animator.InstantUpdate(LevelUpManager.expRate);
  }

  public void AnimateUpdate() {
    animator.AnimateUpdate(animator.progressBar.value, LevelUpManager.expRate);
  }

  public void InstantUpdate() {
    animator.InstantUpdate(LevelUpManager.expRate);
  }
}
