/*
 * Evaluates a straight line from start to end, plus a parabolic rise in y that peaks at height
 * halfway along. BounceCurve uses it for each hop.
 */
using UnityEngine;

public class ParabolicCurve : IEvaluatable {
	Vector3 _startPoint;
	Vector3 _endPoint;

	float _height;

	public ParabolicCurve(Vector3 startPoint, Vector3 endPoint, float height) {
		_startPoint = startPoint;
		_endPoint = endPoint;
		_height = height;
	}

	public Vector3 startPoint {
		get { return _startPoint; }
		set { _startPoint = value; }
	}

	public Vector3 endPoint {
		get { return _endPoint; }
		set { _endPoint = value; }
	}

	public float height {
		get { return _height; }
		set { _height = value; }
	}


	public static Vector3 CurveFunction(Vector3 startPoint, Vector3 endPoint, float height, float t) {
		Vector3 temp = Vector3.Lerp(startPoint, endPoint, t);
		// tt maps t from 0..1 onto -1..1, so 1-tt² is 0 at both ends and 1 at t=0.5. For example,
		// t=0.25 gives tt=-0.5 and a rise of 0.75×height.
		float tt = t * 2.0f - 1.0f;
		temp.y += ((1 - tt * tt) * height);
		return temp;
	}

	public Vector3 Evaluate(float t) {
		return CurveFunction(_startPoint, _endPoint, _height, t);
	}

}
