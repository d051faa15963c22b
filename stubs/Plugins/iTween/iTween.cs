// Stand-in for the iTween animation plug-in (class iTween): MoveTo, PutOnPath, Hash and DrawPath.
// A MoveTo tween is this component on the target, moving it each Update by Time.deltaTime over "time" seconds
// to "position" or along "path", at an even speed along the polyline of the path's points.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3[] _path;
	float _time;
	float _elapsed;

	/// <summary>True while a MoveTo is under way on this object.</summary>
	public bool isRunning { get; private set; }

	/// <summary>A Hashtable of name/value pairs: Hash("path", points, "time", 5.0f).</summary>
	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0) throw new ArgumentException("iTween.Hash needs name/value pairs.");
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>
	/// Moves <paramref name="target"/> over args["time"] seconds (1 when absent) to args["position"]
	/// (Vector3 or Transform) or along args["path"] (Vector3[] or Transform[]). A new MoveTo replaces the
	/// object's running one.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3[] path;
		if (args.Contains("path")) {
			path = ToPoints(args["path"]);
		} else if (args.Contains("position")) {
			object p = args["position"];
			Vector3 end = p is Transform ? ((Transform)p).position : (Vector3)p;
			path = new Vector3[] { target.transform.position, end };
		} else {
			throw new ArgumentException("iTween.MoveTo needs a \"position\" or a \"path\".");
		}
		if (path == null || path.Length == 0) throw new ArgumentException("iTween.MoveTo was given an empty path.");

		iTween tween = target.GetComponent<iTween>();
		if (tween == null) tween = target.AddComponent<iTween>();
		tween._path = path;
		tween._time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween._elapsed = 0f;
		tween.isRunning = true;
	}

	/// <summary>Places <paramref name="target"/> at <paramref name="percent"/> (0..1) of the path's length.</summary>
	public static void PutOnPath(GameObject target, Transform[] path, float percent)
	{
		target.transform.position = PointOnPath(ToPoints(path), percent);
	}

	/// <summary>Draws the path in the editor's scene view; nothing is drawn here.</summary>
	public static void DrawPath(Transform[] path)
	{
	}

	void Update()
	{
		if (!isRunning) return;
		_elapsed += Time.deltaTime;
		float t = _time <= 0f ? 1f : Mathf.Clamp01(_elapsed / _time);
		transform.position = PointOnPath(_path, t);
		if (t >= 1f) isRunning = false;
	}

	static Vector3[] ToPoints(object path)
	{
		if (path is Vector3[]) return (Vector3[])((Vector3[])path).Clone();
		Transform[] nodes = path as Transform[];
		if (nodes == null) throw new ArgumentException("An iTween path is a Vector3[] or a Transform[].");
		Vector3[] points = new Vector3[nodes.Length];
		for (int i = 0; i < nodes.Length; i++) points[i] = nodes[i].position;
		return points;
	}

	/// <summary>The point at fraction <paramref name="percent"/> of the polyline's length.</summary>
	static Vector3 PointOnPath(Vector3[] points, float percent)
	{
		percent = Mathf.Clamp01(percent);
		float total = 0f;
		for (int i = 0; i + 1 < points.Length; i++) total += Vector3.Distance(points[i], points[i + 1]);
		if (total <= 0f) return points[points.Length - 1];
		float left = total * percent;
		for (int i = 0; i + 1 < points.Length; i++) {
			float length = Vector3.Distance(points[i], points[i + 1]);
			if (left <= length && length > 0f) return points[i] + (points[i + 1] - points[i]) * (left / length);
			left -= length;
		}
		return points[points.Length - 1];
	}
}
