/*
 * Plays the level-up sounds and brings its labels in one after another each time it is enabled.
 */
using UnityEngine;

public class LevelupPopup : MonoBehaviour
{
	public UIGrid grid;
	public UILabel[] labels;
	public float moveDuration = 0.05f;
	public float moveDelay = 0.1f;
	public int depth;
	public iTween.EaseType moveEase;
	
	void OnEnable ()
	{
		Audios.Play("SE Levelup 1");
		Audios.Play("SE Levelup 2");
		
		foreach (var item in labels) {
			item.depth = depth;
			item.alpha = 0f;
		}
		
		// Each label starts hidden 100 units up and drops to the local origin. Label i starts
		// after i times moveDelay, so the third starts at 0.2 s with the default 0.1. It appears
		// when its move begins and punches in scale when it lands.
		var startY = 100f;
		var index = 0;
		foreach (var label in labels) {
			label.transform.localPosition = new Vector3(0f, startY, 0f);
			iTween.MoveTo(label.gameObject, iTween.Hash(
				"position", Vector3.zero,
				"time", moveDuration,
				"islocal", true,
				"delay", index * moveDelay,
				"onstart", "OnStartMove",
				"onstartparams", label,
				"onstarttarget", gameObject,
				"oncomplete", "OnCompleteMove",
				"oncompleteparams", label.gameObject,
				"oncompletetarget", gameObject,
				"easetype", moveEase
			));
			++index;
		}
	}
	
	void OnStartMove (UILabel label)
	{
		label.alpha = 1f;
	}
	
	void OnCompleteMove (GameObject target)
	{
		iTween.PunchScale(target, Vector3.one * 2f, 1f);
	}
}
