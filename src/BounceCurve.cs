/*
 * Moves from the start point to the end point as a chain of parabolic hops, each shorter and lower
 * than the last by the factor bounciness. For t from 0 to 1 it picks the hop and hands the local
 * progress to ParabolicCurve.
 */
using UnityEngine;

public class BounceCurve : IEvaluatable {
	Vector3 _startPoint;
	Vector3 _endPoint;

	float _height;

	int _bounceCount;
	float _bounciness;

	public BounceCurve(Vector3 startPoint, Vector3 endPoint, float height, int bounceCount, float bounciness) {
		_startPoint = startPoint;
		_endPoint = endPoint;
		_height = height;
		_bounceCount = bounceCount;
		_bounciness = bounciness;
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

	public int bounceCount {
		get { return _bounceCount; }
		set { _bounceCount = value; }
	}

	public float bounciness {
		get { return _bounciness; }
		set { _bounciness = value; }
	}

	public static Vector3 CurveFunction(Vector3 startPoint, Vector3 endPoint, float height, int bounceCount, float bounciness, float t) {
		// This is the geometric series 1 + b + … + b^(n-1). Hop i covers b^i/sum of the distance,
		// so for b=0.5 and n=3 the sum is 1.75 and the hops cover about 0.571, 0.286 and 0.143.
		float sum = (Mathf.Pow(bounciness, bounceCount) - 1) / (bounciness - 1);

		float posStart = 0.0f;
		float timeEnd = 0.0f;
		float posEnd = 0.0f;
		float timeStart = 0.0f;
		// Every hop gets an equal 1/n of the time. With n=3 and t=0.5, the point falls in hop 1
		// (from 1/3 to 2/3) with ratio 0.5.
		for (int i = 0; i < bounceCount; ++i) {
			float h = Mathf.Pow(bounciness, i);
			timeStart = timeEnd;
			timeEnd += 1.0f / bounceCount;
			posStart = posEnd;
			posEnd += (h / sum);

			if (t <= timeEnd) {
				Vector3 startP = Vector3.Lerp(startPoint, endPoint, posStart);
				Vector3 endP = Vector3.Lerp(startPoint, endPoint, posEnd);

				if (i <= 0) {	// 最初のバウンド時は終了地点の高さに調整する
					// The first hop keeps the start point's height. Every later hop starts and
					// ends at the end point's height.
					endP.y = endPoint.y;
				} else {
					startP.y = endPoint.y;
					endP.y = endPoint.y;
				}

				float ratio = (t - timeStart) / (1.0f / bounceCount);
				// The peak height shrinks by b^i for each hop.
				return ParabolicCurve.CurveFunction(startP, endP, height * h, ratio);
			}
		}
		// Reached only when t lies past the last hop's end time, and then returns the zero vector.
		return new Vector3();
	}

	public Vector3 Evaluate(float t) {
		return CurveFunction(_startPoint, _endPoint, _height, _bounceCount, _bounciness, t);
	}
}
