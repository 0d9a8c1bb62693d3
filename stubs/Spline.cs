// Replacement for the Spline add-on: moves along a path of points at up to maxSpeed units per
// second. The path is followed point to point; Linear is the only easing the game names.
using UnityEngine;

public enum EasingType { Linear }

public static class Spline
{
	// t is the fraction of the path's length reached so far; it stops at 1, the path's end.
	public static Vector3 MoveOnPath(Vector3[] points, Vector3 current, ref float t, float maxSpeed, float smoothness,
		EasingType easing, bool easeIn, bool easeOut)
	{
		float length = 0;
		for (int i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1], points[i]);
		if (length <= 0) return points.Length > 0 ? Vector3.MoveTowards(current, points[0], maxSpeed * Time.deltaTime) : current;
		t = Mathf.Clamp01(t + maxSpeed * Time.deltaTime / length);
		Vector3 goal = points[points.Length - 1];
		float left = t * length;
		for (int i = 1; i < points.Length; i++)
		{
			float section = Vector3.Distance(points[i - 1], points[i]);
			if (left <= section) { goal = Vector3.Lerp(points[i - 1], points[i], section > 0 ? left / section : 1); break; }
			left -= section;
		}
		return Vector3.MoveTowards(current, goal, maxSpeed * Time.deltaTime);
	}
}
