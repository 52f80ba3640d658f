using UnityEngine;
using System.Collections.Generic;

public static class F {

	// random order
	public static void Shuffle<T>(ref List<T> iList) {
		for (int i = iList.Count - 1; i > 0; i--) {
			int _j = Random.Range(0, i + 1);
			T _tmp = iList[i];
			iList[i] = iList[_j];
			iList[_j] = _tmp;
		}
	}

	// quadratic Bezier curve from a to c, pulled towards b
	public static Vector3 AS_BezierCurve(Vector3 a, Vector3 b, Vector3 c, float t) {
		float _u = 1f - t;
		return a * (_u * _u) + b * (2f * _u * t) + c * (t * t);
	}
}
