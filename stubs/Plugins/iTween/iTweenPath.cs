// Stand-in for the iTween plug-in's iTweenPath: a component holding a named list of path nodes (world
// positions) that iTweenPath.GetPath(name) returns.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	static readonly List<iTweenPath> _paths = new List<iTweenPath>();

	void Awake()
	{
		_paths.Add(this);
	}

	void OnDestroy()
	{
		_paths.Remove(this);
	}

	/// <summary>The nodes of the live path named <paramref name="requestedName"/> (any case), or null.</summary>
	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path = Find(requestedName);
		if (path == null) {
			Debug.Log("iTweenPath: no path named " + requestedName);
			return null;
		}
		return path.nodes.ToArray();
	}

	/// <summary>The nodes of the named path, last first, or null.</summary>
	public static Vector3[] GetPathReversed(string requestedName)
	{
		Vector3[] points = GetPath(requestedName);
		if (points != null) Array.Reverse(points);
		return points;
	}

	static iTweenPath Find(string requestedName)
	{
		for (int i = _paths.Count - 1; i >= 0; i--) {
			iTweenPath path = _paths[i];
			if (path != null && string.Equals(path.pathName, requestedName, StringComparison.OrdinalIgnoreCase)) return path;
		}
		return null;
	}
}
