using UnityEngine;

/// <summary>
/// Fires the end animation once the score reaches seven.
/// </summary>
public class LeavesGUI : LeavesGemMovement 
{
	public static int score = new int();
	
	public static bool GameOver;
	
	public GameObject _minigame_end_animation_prefab;
	
	/// <summary>
	/// The score, the game-over flag and the last gem's number are statics, so each visit starts them
	/// afresh.
	/// </summary>
	void  Start (){
		score = 0;
		GameOver = false;
		GemNumber = null;
	}

	void  Update (){
		
	    if(score == 7 && !GameOver)
		{
			GameObject animation = Instantiate(_minigame_end_animation_prefab, new Vector3(0,0,-30),Quaternion.identity) as GameObject;
			// Scales the end animation to a 1024 by 768 screen.
			animation.transform.localScale = new Vector3(1024,768,1);
			GameOver = true;
		}
	}
}
