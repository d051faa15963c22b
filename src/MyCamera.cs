using UnityEngine;
using Scaleform;

/// <summary>
/// The Scaleform camera of the game (object "MyCamera"): creates the SORT_UI movie, the Flash UI of the
/// menus and HUD, in Awake, so that other components can read _sort_ui in their own Awake or Start.
/// SFCamera drives the movie's frame updates.
/// </summary>
public class MyCamera : SFCamera
{
	/// <summary>
	/// The Flash UI movie; read by the managers through GameObject.Find("MyCamera").
	/// </summary>
	public SORT_UI _sort_ui;

	void Awake()
	{
		_sort_ui = new SORT_UI(this, GetSFManager(), new SFMovieCreationParams("SORT_UI.swf"));
	}
}
