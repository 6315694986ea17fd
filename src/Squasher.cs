/*
 * Tweens the target's scale to a squashed size and back, starting each tween through an
 * EventScheduler. Each call first stops any scale tween already running on the target. Abort also
 * cancels scheduled tweens that have not started yet.
 */
using UnityEngine;

public class Squasher : MonoBehaviour {
	
	[Header("Optional")]
	public GameObject target;
	
	public Vector3 squashedScale = Vector3.one;
	
	private EventScheduler _scheduler;

    private void Awake() {
		if (!target) {
			target = gameObject;
		}
		
		_scheduler = gameObject.AddComponent<EventScheduler>();
		// The scheduler's clock is Time.frameCount, not seconds.
		_scheduler.time = ()=>{return Time.frameCount;};
	}
	
	public void Squash() {
		iTween.Stop(target, "scale");
		_scheduler.ScheduleEvent(()=>{
			iTween.ScaleTo(
				target,
				iTween.Hash(
					"scale", squashedScale,
					"time", 0.1f,
					"easetype", iTween.EaseType.easeInQuad
				)
			);
		}, 1.0f);

	}

	public void Unsquash() {
		iTween.Stop(target, "scale");
		_scheduler.ScheduleEvent(()=>{
			iTween.ScaleTo(
				target,
				iTween.Hash(
					"scale", Vector3.one,
					"time", 0.5f,
					"easetype", iTween.EaseType.easeOutElastic
				)
			);
		}, 1.0f);
	}
	
	/// <summary>
	/// Unless resetScale is true, the scale stays wherever the stopped tween left it.
	/// </summary>
	public void Abort(bool resetScale = false) {
		iTween.Stop(target, "scale");
		_scheduler.CancelAllEvents();
		
		if (resetScale) {
			target.transform.localScale = Vector3.one;
		}
	}
}
