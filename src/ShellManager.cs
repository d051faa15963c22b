/*
 * Holds the shell scene's game-over flag and its end animation. onGameOver spawns the animation
 * only on its first call. showFinalStateOFMiniGame opens every Shells child of the "shells" object
 * and sets the flag without spawning, leaving the animation to its caller.
 */
using UnityEngine;

public class ShellManager : MonoBehaviour {

    #region Fields
    public GameObject _minigame_end_animation_prefab;
    public bool is_game_over{ get { return _is_game_over; } }
    private bool _is_game_over = false;

    #endregion

    #region Unity Event Methods
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    #endregion
    #region Functions
    public void onGameOver() {
	    // The flag turns repeat calls into no-ops, so only one animation appears.
	    if(!_is_game_over)
	    {
		    _is_game_over = true;
		    Instantiate(_minigame_end_animation_prefab, new Vector3(0,-30f, -40f), Quaternion.Euler(343,0,0));

	    }
    }

    public void showFinalStateOFMiniGame() {
        GameObject container = GameObject.Find("shells");
        if (container != null) {
            foreach (Transform child in container.transform) {
                Shells shell = child.GetComponent<Shells>();
                if (shell != null) {
                shell.openShell();
                }
            }
        }
        _is_game_over = true;
    }
    #endregion
}
