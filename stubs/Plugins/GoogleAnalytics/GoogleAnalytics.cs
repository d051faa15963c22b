// Stand-in for the Google Analytics Unity plug-in: the component that sends screen views. Nothing is sent
// here; each screen name logged is recorded in LoggedScreens.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	/// <summary>The live analytics component, or null (a destroyed one equals null).</summary>
	public static GoogleAnalytics instance;

	/// <summary>Every screen name logged, oldest first.</summary>
	public static readonly List<string> LoggedScreens = new List<string>();

	void Awake()
	{
		if (instance == null) instance = this;
	}

	public void LogScreen(string title)
	{
		LoggedScreens.Add(title);
	}
}
