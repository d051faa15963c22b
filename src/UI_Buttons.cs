using UnityEngine;

/// <summary>
/// State of the mini-game screen buttons that other scripts read: hintOn is true while the hint
/// panel is open, and blocks the mini-game's input.
/// </summary>
public class UI_Buttons : MonoBehaviour
{
	public static bool hintOn;
}
