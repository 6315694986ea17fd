// Stand-in for iTween: MoveTo/ScaleTo/ValueTo/PunchScale as a component on the target, eased over time, callbacks by SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only three ease types exist here; the real iTween defines many more, and any other type
	/// falls back to linear.
	/// </summary>
	public enum EaseType { easeInQuad, linear, easeOutElastic }

	string type;
	Hashtable args;
	float time, elapsed, lastReal;
	bool realTime, started, stopped;
	Vector3 from, to;

	public static Hashtable Hash(params object[] pairs)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) {
			hash[pairs[i]] = pairs[i + 1];
		}
		return hash;
	}

	/// <summary>
	/// The target must be a Vector3 under "position". The real iTween also accepts a Transform
	/// there, or "x"/"y"/"z" keys, and a Transform here fails the cast.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args, (Vector3)args["position"]); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args, (Vector3)args["scale"]); }

	public static void ValueTo(GameObject target, Hashtable args)
	{
		var tween = Launch(target, "value", args, AsVector(args["to"]));
		tween.from = AsVector(args["from"]);
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Launch(target, "punchscale", Hash("time", time), amount);
	}

	public static void Stop(GameObject target) { Stop(target, ""); }

	/// Removes the target's tweens whose type starts with `type` ("move", "scale", "value", "punchscale"), without callbacks.
	public static void Stop(GameObject target, string type)
	{
		foreach (var tween in target.GetComponents<iTween>()) {
			if (!tween.stopped && tween.type.StartsWith(type)) {
				tween.stopped = true;
				Destroy(tween);
			}
		}
	}

	static iTween Launch(GameObject target, string type, Hashtable args, Vector3 to)
	{
		var tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = args;
		tween.to = to;
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.elapsed = args.Contains("delay") ? -Convert.ToSingle(args["delay"]) : 0f;
		tween.realTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.lastReal = Time.realtimeSinceStartup;
		return tween;
	}

	static Vector3 AsVector(object value) { return value is Vector3 ? (Vector3)value : new Vector3(Convert.ToSingle(value), 0f, 0f); }

	bool isLocal { get { return args.Contains("islocal") && (bool)args["islocal"]; } }

	void Update()
	{
		if (stopped) {
			return;
		}
		elapsed += realTime ? Time.realtimeSinceStartup - lastReal : Time.deltaTime;
		lastReal = Time.realtimeSinceStartup;
		if (elapsed < 0f) {
			return;
		}
		if (!started) {
			started = true;
			if (type == "move") {
				from = isLocal ? transform.localPosition : transform.position;
			} else if (type != "value") {
				from = transform.localScale;
			}
			Callback("onstart", args["onstartparams"]);
		}
		float t = time > 0f ? Math.Min(elapsed / time, 1f) : 1f;
		var value = from + (to - from) * Ease(t);
		if (type == "move" && isLocal) {
			transform.localPosition = value;
		} else if (type == "move") {
			transform.position = value;
		} else if (type == "scale") {
			transform.localScale = value;
		} else if (type == "punchscale") {
			transform.localScale = from + to * (t >= 1f ? 0f : (float)(Math.Pow(2, -10 * t) * Math.Sin(t * 2 * Math.PI / 0.3)));
		} else {
			Callback("onupdate", args["from"] is Vector3 ? (object)value : value.x);
		}
		if (t >= 1f) {
			stopped = true;
			Callback("oncomplete", args["oncompleteparams"]);
			Destroy(this);
		}
	}

	float Ease(float t)
	{
		var ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		switch (ease) {
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeOutElastic: return t >= 1f ? 1f : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3) + 1);
		default: return t;
		}
	}

	void Callback(string key, object param)
	{
		if (!args.Contains(key)) {
			return;
		}
		var receiver = args[key + "target"] as GameObject ?? gameObject;
		receiver.SendMessage((string)args[key], param, SendMessageOptions.DontRequireReceiver);
	}
}
