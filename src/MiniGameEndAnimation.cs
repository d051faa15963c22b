/*
 * Plays a flipbook of textures on this object's renderer and, when a non-looping run reaches its
 * end, tells the MiniGameController on the object tagged MINIGAME_MAIN whether the game was won or
 * skipped. Start fills the frames from Resources when the object is a runtime clone, derives the
 * frame delay from FPS and starts Animate. Animate shows one frame per run and then starts itself
 * again as a new coroutine until it sets Stop. setIsGameSkipped must be called before the last
 * frame for the skip path to be taken. The "mg_success" sound plays through GameGlobals'
 * SoundManager when that object exists.
 */
using UnityEngine;
using System.Collections;

public class MiniGameEndAnimation : MonoBehaviour {

    public float FPS;
    float secondsToWait; // this should be 1fps/the fps you want

    public bool Loop;
    public Texture2D[] frames;  //creating an array of sprites
    int currentFrame;
    private bool _is_game_skipped;

    private SoundManager _sound_manager;

    void Start()
    {
        // Only objects made by Instantiate carry the "(Clone)" suffix; such clones load 40 frames,
        // while instances placed in the scene keep the frames assigned in the inspector.
        if (gameObject.name == "MiniGameEndAnimation(Clone)")
        {
            frames = new Texture2D[40];

            for (int i = 1; i < 41; i++)
            {
                // Pads the number to three digits: i = 7 loads "MinigameComplete_007" and i = 23
                // loads "MinigameComplete_023".
                if (i < 10)
                {
                    frames[i - 1] = Resources.Load("Mini Game Complete Animation/MinigameComplete_00" + i) as Texture2D;
                }
                else
                {
                    frames[i - 1] = Resources.Load("Mini Game Complete Animation/MinigameComplete_0" + i) as Texture2D;
                }
            }
        }
        currentFrame = 0;
        // An FPS of 20 gives 0.05 s between frames.
        secondsToWait = 1f / FPS;
        StartCoroutine(Animate());

        if (GameObject.Find("GameGlobals") != null)
        {
            _sound_manager = GameObject.Find("GameGlobals").GetComponent<SoundManager>();
        }

        if (_sound_manager != null)
        {
            _sound_manager.playSound("mg_success", false, null);
        }
    }

    IEnumerator Animate()
    {
        bool Stop = false;

        // With 40 frames this fires when currentFrame reaches 39. A non-looping run reports
        // completion here, one delay before frames[39] is shown below, and then the chain ends.
        if (currentFrame >= frames.Length - 1)
        {
            if (Loop == false)
            {
                Stop = true;
                if (gameObject.name == "MiniGameEndAnimation(Clone)")
                {
                    miniGameEndAnimationComplete();
                }
            }

            else if (currentFrame >= frames.Length)
            {
                // Looping wraps once the last frame has been shown.
                currentFrame = 0;
            }
        }

        // Waiting before the texture swap means the first frame appears secondsToWait after Start.
        yield return new WaitForSeconds(secondsToWait);
        renderer.material.mainTexture = frames[currentFrame];
        currentFrame++;

        if (Stop == false)
        {
            StartCoroutine(Animate());
        }
    }

    /// <summary>
    /// Read only by miniGameEndAnimationComplete, which calls skipGame when this is true and
    /// onGameWin otherwise.
    /// </summary>
    public void setIsGameSkipped(bool status)
    {
        _is_game_skipped = status;
    }

    private void miniGameEndAnimationComplete()
    {
        if (_is_game_skipped)
        {
            GameObject.FindGameObjectWithTag("MINIGAME_MAIN").GetComponent<MiniGameController>().skipGame();
        }
        else
        {
            GameObject.FindGameObjectWithTag("MINIGAME_MAIN").GetComponent<MiniGameController>().onGameWin();
        }
    }
}
