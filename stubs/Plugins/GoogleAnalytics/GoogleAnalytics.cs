// Stand-in for the Google Analytics Unity plug-in: the component that sends screen views. Nothing is sent
// here.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	/// <summary>The live analytics component, or null (a destroyed one equals null).</summary>
	public static GoogleAnalytics instance;

	void Awake()
	{
		if (instance == null) instance = this;
	}

	public void LogScreen(string title)
	{
	}
}
