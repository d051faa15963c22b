using UnityEngine;

/// <summary>
/// The Match3 big gem ("big_gem"): each matched cube that reaches it adds one point (cubeAnimation).
/// The game is won when point reaches _points_to_win (set in the scene; 0 never ends the game).
/// </summary>
public class bigGem : MonoBehaviour
{
	public int point;
	public int _points_to_win;

	private bool _is_game_over;

	void Update()
	{
		if (!_is_game_over && _points_to_win > 0 && point >= _points_to_win)
		{
			gameOver();
		}
	}

	/// <summary>
	/// The solved state shown on a skip: the gem is full, and no win animation follows.
	/// </summary>
	public void showFinalStateOFMiniGame()
	{
		point = _points_to_win;
		_is_game_over = true;
	}

	/// <summary>
	/// Shows the mini-game end animation where MiniGameController's skip does; at its end the
	/// animation tells the controller the game is won.
	/// </summary>
	private void gameOver()
	{
		_is_game_over = true;
		MiniGameController controller = GameObject.FindGameObjectWithTag(Config.MINIGAME_GAME_OBJECT_TAG).GetComponent<MiniGameController>();
		Instantiate(controller._mini_game_end_animation, new Vector3(0f, 533f, -200f), Quaternion.identity);
	}
}
