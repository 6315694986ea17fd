// Stand-in for GoKit: Go runs its tweens from a hidden "GoKit" object, stepping them by Time.deltaTime each Update.
using System.Collections.Generic;
using UnityEngine;

public enum GoEaseType { Linear }

public class Go : MonoBehaviour
{
	static Go _instance;
	static readonly List<AbstractGoTween> _tweens = new List<AbstractGoTween>();

	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		if (!_instance) {
			_tweens.Clear();
			_instance = new GameObject("GoKit").AddComponent<Go>();
		}
		var tween = new GoTween(target, duration, config);
		_tweens.Add(tween);
		return tween;
	}

	public static void removeTween(AbstractGoTween tween)
	{
		tween.finished = true;
		_tweens.Remove(tween);
	}

	void Update()
	{
		foreach (var tween in _tweens.ToArray()) {
			if (!tween.finished) {
				tween.update(Time.deltaTime);
			}
			if (tween.finished) {
				_tweens.Remove(tween);
			}
		}
	}
}
