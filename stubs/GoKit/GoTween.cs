// Stand-in for GoKit: a tween moving the target's Vector3 properties (set by reflection) over its duration and iterations.
using UnityEngine;

public abstract class AbstractGoTween
{
	internal bool finished;

	internal abstract void update(float deltaTime);
}

public class GoTween : AbstractGoTween
{
	readonly object target;
	readonly float duration;
	readonly GoTweenConfig _config;
	Vector3[] _starts, _ends;
	float _elapsed;

	public GoTween(object target, float duration, GoTweenConfig config)
	{
		this.target = target;
		this.duration = duration;
		_config = config;
	}

	internal override void update(float deltaTime)
	{
		if (target is Object && !(Object)target) {
			finished = true;
			return;
		}
		var props = _config.properties;
		if (_starts == null) {
			_starts = new Vector3[props.Count];
			_ends = new Vector3[props.Count];
			for (int i = 0; i < props.Count; i++) {
				_starts[i] = (Vector3)Get(props[i].name);
				_ends[i] = props[i].relative ? _starts[i] + props[i].value : props[i].value;
			}
		}
		_elapsed += deltaTime;
		bool done = _config.iterations >= 0 && _elapsed >= duration * _config.iterations;
		float cycles = (done ? duration * _config.iterations : _elapsed) / duration;
		int n = (int)cycles;
		float t = cycles - n;
		if (done && n > 0 && t == 0f) {
			n--;
			t = 1f;
		}
		if (_config.pingPong && n % 2 == 1) {
			t = 1f - t;
		}
		for (int i = 0; i < props.Count; i++) {
			// Progress t is applied linearly whatever ease type the config holds, whereas GoKit
			// passes t through the configured ease function before setting the properties.
			Set(props[i].name, _starts[i] + (_ends[i] - _starts[i]) * t);
		}
		if (_config.onUpdateAction != null) {
			_config.onUpdateAction(this);
		}
		if (done) {
			finished = true;
		}
	}

	object Get(string name)
	{
		var property = target.GetType().GetProperty(name);
		return property != null ? property.GetValue(target) : target.GetType().GetField(name).GetValue(target);
	}

	void Set(string name, object value)
	{
		var property = target.GetType().GetProperty(name);
		if (property != null) {
			property.SetValue(target, value);
		} else {
			target.GetType().GetField(name).SetValue(target, value);
		}
	}
}
