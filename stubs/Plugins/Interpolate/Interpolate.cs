// Stand-in for the community script Interpolate (Unify wiki): easing functions and a Bezier curve walked
// over time. NewBezier yields one position per step of Time.deltaTime until the duration has passed, then
// the curve's end.
using System.Collections.Generic;
using UnityEngine;

public static class Interpolate
{
	public enum EaseType
	{
		Linear
	}

	/// <summary>An easing: the value at elapsed_time of a change from start by distance over duration.</summary>
	public delegate float Function(float start, float distance, float elapsed_time, float duration);

	public static Function Ease(EaseType type)
	{
		return Linear;
	}

	static float Linear(float start, float distance, float elapsed_time, float duration)
	{
		if (duration <= 0f) return start + distance;
		if (elapsed_time > duration) elapsed_time = duration;
		return start + distance * (elapsed_time / duration);
	}

	/// <summary>
	/// The points of the Bezier curve with control points <paramref name="points"/>, one per step of
	/// Time.deltaTime from 0 to <paramref name="duration"/> seconds, eased by <paramref name="ease"/>; the last is
	/// the curve's end.
	/// </summary>
	public static IEnumerable<Vector3> NewBezier(Function ease, Vector3[] points, float duration)
	{
		if (points == null || points.Length == 0) yield break;
		float elapsed = 0f;
		while (elapsed < duration) {
			yield return Bezier(points, ease(0f, 1f, elapsed, duration));
			elapsed += Time.deltaTime;
		}
		yield return Bezier(points, ease(0f, 1f, duration, duration));
	}

	/// <summary>De Casteljau: the point at t (0..1) of the curve.</summary>
	static Vector3 Bezier(Vector3[] points, float t)
	{
		Vector3[] work = (Vector3[])points.Clone();
		for (int n = work.Length - 1; n > 0; n--) {
			for (int i = 0; i < n; i++) {
				work[i] = work[i] + (work[i + 1] - work[i]) * t;
			}
		}
		return work[0];
	}
}
