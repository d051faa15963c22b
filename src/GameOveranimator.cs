/*
 * Plays a 51-frame completion animation on the attached GUI texture and then passes control back
 * to the minigame controller. Start loads the frames from Resources, starts the frame coroutine
 * and plays a success sound if a GameGlobals SoundManager exists. Each coroutine pass waits 0.04
 * seconds, shows one frame and restarts itself until the last frame. After that, it calls skipGame
 * or onGameWin depending on setIsGameSkipped.
 */
using UnityEngine;
using System.Collections;

public class GameOveranimator : MonoBehaviour {

	public Texture[] anim;
	float delay ;
	int currentFrame;

	private bool _is_game_skipped;
	SoundManager _sound_manager;

	void Start () {
		delay = 0.04f;
		anim = new Texture2D[51];
		// Frames 1 to 51 go to index iterator-1, padded to three digits, so 7 loads _007 and 12
		// loads _012.
		for (int iterator=1; iterator<52; iterator++) {
			if(iterator<10)
			{
				anim[iterator-1]=Resources.Load("Mini Game Complete Animation/MinigameComplete_00"+ iterator) as Texture2D;
			}
			else
			{
				anim[iterator-1]=Resources.Load("Mini Game Complete Animation/MinigameComplete_0"+ iterator) as Texture2D;
			}
		}

		StartCoroutine("PlayAnimation");

		if (GameObject.Find ("GameGlobals") != null) {
			_sound_manager = GameObject.Find ("GameGlobals").GetComponent<SoundManager> ();
		}

		if (_sound_manager != null) {
			_sound_manager.playSound("mg_success", false, null );
		}
	}

	IEnumerator PlayAnimation ()
	{
		yield return new WaitForSeconds(delay);
		guiTexture.texture= anim[currentFrame];
		
		currentFrame++;
		if (currentFrame < anim.Length)
		{
			StartCoroutine("PlayAnimation");
		}
		else
		{
			minigameEndAnimationComplete();
		}
	}

	public void setIsGameSkipped(bool status)
	{
		_is_game_skipped = status;
	}

	private void minigameEndAnimationComplete()
	{
		if (_is_game_skipped) {
			GameObject.FindGameObjectWithTag("MINIGAME_MAIN").GetComponent<MiniGameController> ().skipGame ();
		} else {
			GameObject.FindGameObjectWithTag("MINIGAME_MAIN").GetComponent<MiniGameController> ().onGameWin ();
		}
	}
}
