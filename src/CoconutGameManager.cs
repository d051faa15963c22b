using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Coconut mini-game state, on "Revolving_stone_position detect". A coconut broken while the stone
/// rests at one of the snapAngle yaws fills waterLevels[previousT]; DragCoconut then parents that
/// level to "Revolving_stone" (a filled level is one with a parent) and calls CheckEndGame. The game
/// is won when every level is filled.
/// </summary>
public class CoconutGameManager : MonoBehaviour
{
	public GameObject[] waterLevels;
	public int previousT;
	public List<float> snapAngle = new List<float>();
	/// <summary>
	/// True while the stone turns; DragCoconut refuses a pickup meanwhile.
	/// </summary>
	public bool rotating;

	private bool _is_game_over;

	/// <summary>
	/// Ends the game once every level is filled; otherwise previousT moves to the first level still
	/// empty.
	/// </summary>
	public void CheckEndGame()
	{
		for (int i = 0; i < waterLevels.Length; i++)
		{
			if (waterLevels[i].transform.parent == null)
			{
				previousT = i;
				return;
			}
		}
		gameOver();
	}

	/// <summary>
	/// The solved state shown on a skip: every level filled and turning with the stone.
	/// </summary>
	public void showFinalStateOFMiniGame()
	{
		_is_game_over = true;
		Transform stone = GameObject.Find("Revolving_stone").transform;
		foreach (GameObject water_level in waterLevels)
		{
			if (water_level.transform.parent == null)
			{
				water_level.animation.Play("Take 001");
				water_level.transform.parent = stone;
			}
		}
	}

	/// <summary>
	/// Shows the mini-game end animation where MiniGameController's skip does; at its end the
	/// animation tells the controller the game is won.
	/// </summary>
	private void gameOver()
	{
		if (_is_game_over)
		{
			return;
		}
		_is_game_over = true;
		MiniGameController controller = GameObject.FindGameObjectWithTag(Config.MINIGAME_GAME_OBJECT_TAG).GetComponent<MiniGameController>();
		GameObject end_anim = (GameObject)Instantiate(controller._mini_game_end_animation, new Vector3(-0.08f, 0.1153774f, 0.06074278f), Quaternion.Euler(45.10715f, 272.026f, 0.5823364f));
		end_anim.transform.localScale = new Vector3(0.3f, 0.0001f, 0.2f);
	}
}
