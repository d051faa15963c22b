using UnityEngine;
using System.Collections;

public class Shells : MonoBehaviour {
    #region Fields
    public GameObject[] linkedShells;		//these are the attached gameobjects
    private Shells[] shells;				//references to the shells scripts attached to the shell gameobjects

    private bool isOpen;
    private int length;
    private AnimationClip OpenAnim;
    private AnimationClip CloseAnim;
    private bool isGameOver;

    /// <summary>
    /// Score is static and shared by every shell; each visit starts it at 8 in Awake, which
    /// matches eight closed shells, with each open shell counting one down.
    /// </summary>
    private static int Score=8; //if it's not 0, the user has not won yet
    public Font Consolas;
    private MiniGameController controllerToSkip;
    public GUISkin _style;
    private float _skip_button_timer=3f;
    private bool _show_skip_button = false;
    public GameObject _shadow;
    private GameObject _shadow_to_show;
    private ShellManager _shell_manager;
    #endregion

    #region Unity Event Methods

    void Awake() {
        Score = 8;
        // Both lookups run in Awake and throw if the tagged object or the main camera's
        // ShellManager is missing.
        controllerToSkip = GameObject.FindGameObjectWithTag("MINIGAME_MAIN").GetComponent<MiniGameController>();
        _shell_manager = Camera.main.GetComponent<ShellManager>();
    }

    void Start () {
        OpenAnim = new AnimationClip();
        CloseAnim = new AnimationClip();
        OpenAnim.name = "Open";
        CloseAnim.name = "Close";
        //link all the shells next to each other
        length = linkedShells.Length;
        shells = new Shells[length];

        //get the Shell component of the shells connecting to the "controller shell"
        for(int i=0;i<length;i++)
        {
            // Every linked object must carry a Shells component, or the toggle loop fails on null.
            shells[i] = linkedShells[i].GetComponent<Shells>();
        }

        //check initial states of shells, beginning sets all shells to closed shells
	    if ( animation.IsPlaying("Open"))
        {
            isOpen = true;
            _shadow.SetActive(true);
            _shadow.GetComponent<Shadow>().transparency = 0.0f;
        }
        else
        {
            isOpen = false;
            _shadow.SetActive(false);
            _shadow.GetComponent<Shadow>().transparency = 1.0f;
        }
        
    }

    void Update() {
        if (!_show_skip_button)
            _skip_button_timer += Time.deltaTime;

        // The timer is clamped at 180 seconds and the flag latches, so accumulation stops once it
        // is reached.
        if (_skip_button_timer >= Config.MINI_GAME_SKIP_TIME) {
            _skip_button_timer = Config.MINI_GAME_SKIP_TIME;
            _show_skip_button = true;
        }
    }
    
   
    void OnGUI() {
    }

    void OnMouseDown()
    {
	    // Clicks are ignored while the hint mesh is visible; the hint object must exist or this
	    // throws.
	    if (GameObject.Find("mini game hint").GetComponent<MeshRenderer>().enabled)
        return;
        //if the game is won, clicking results in nothing
	    if(!_shell_manager.is_game_over)
	    {
		    //if shell is open
		    if(isOpen)
		    {
			    //close it
			    transform.animation.Play("Close");
			    isOpen=false;
                _shadow.SetActive(false);
			    //increment score
			    Score++;
		    }
		    //if shell is closed
		    else if(!isOpen)
		    {
			    //open it
			    transform.animation.Play("Open");
			    isOpen=true;
                _shadow.SetActive(true);
                _shadow.GetComponent<Shadow>().transparency = 0.0f;
			    //decrement score
			    Score--;
		    }

		    //toggle all the linked shells
		    for(int i=0;i<length;i++)
		    {
			    // Each linked shell is flipped, and its Score change mirrors the clicked one:
			    // opening subtracts 1 and closing adds 1.
			    if(shells[i].isOpen)
			    {
				    linkedShells[i].animation.Play("Close");
				    shells[i].isOpen=false;
                    shells[i]._shadow.SetActive(false);
				    Score++;

			    }
			    else if(!shells[i].isOpen)
			    {
				    linkedShells[i].animation.Play("Open");
				    shells[i].isOpen=true;
                    shells[i]._shadow.SetActive(true);
                    shells[i]._shadow.GetComponent<Shadow>().transparency = 0.0f;
				    Score--;
			    }
		    }
		    // The win is checked once every linked shell has been toggled.
		    if(Score<=0)
		    {
			    Invoke("gameWon",0.5f);
		    }

		

        }
	    }

    /// <summary>
    /// This runs 0.5 seconds after the last opening, so the open animation can play before the end
    /// animation appears.
    /// </summary>
    void gameWon()
    {
        
            isGameOver = true;
        if (_shell_manager != null)
            _shell_manager.onGameOver();
    }

    IEnumerator showShadow(GameObject shadow)
    {
        yield return new WaitForSeconds(0.25f);
        shadow.SetActive(true);
        
    }

    
    #endregion
    #region Functions
    public void openShell() {
        // Already open shells are left alone, so their open animation does not restart.
        if (!isOpen) {
            transform.animation.Play("Open");
            _shadow.SetActive(true);
        }
        isGameOver = true;
    }

    #endregion
}
