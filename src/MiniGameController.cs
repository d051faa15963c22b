/*
 * Ends mini games for each scene. Other scripts register listeners here, and this component turns
 * start, win and skip requests into CUSTOM_EVENT dispatches on the EventDispatcher that
 * RequireComponent keeps on the same object. A skip is handled in two separate calls. skipGame
 * only dispatches MINIGAME_SKIP. onGameSkip picks the current scene by name, asks that scene's own
 * manager to show its finished layout, and then spawns the end animation prefab marked as skipped.
 * The dispatcher is fetched in Awake, so the listener and dispatch methods need Awake to have run
 * first.
 */
using UnityEngine;
using Assets.Scripts.Engine;
using Assets.Scripts.Core;

///<summary>
///This class is used to control the completion game state for mini games.
///</summary>
[RequireComponent(typeof(EventDispatcher))]
public class MiniGameController : MonoBehaviour {

     #region Fields

    //used for storing the EventDispatcher component on this gameObject.
    private EventDispatcher _event_dispatcher;
    /// <summary>
    /// Looked up in Start; it stays null when the scene has no object named GameGlobals.
    /// </summary>
    private ResolutionManager _resolution_manager; //Used for deciding various game object placements & scaling.

    /// <summary>
    /// Prefab spawned by showMinigameEndAnimation; the Necklace case also reuses its own rotation.
    /// </summary>
    public GameObject _mini_game_end_animation;
    
    #endregion  
    
    #region Unity Event Functions

    /// <summary>
    /// Unity runs every Awake in a scene before any Start, so other scripts can register listeners
    /// from their Start.
    /// </summary>
    private void Awake(){
        _event_dispatcher = GetComponent<EventDispatcher>();
    }

	// Use this for initialization
	private void Start () {
        if (GameObject.Find("GameGlobals") != null)
            _resolution_manager = GameObject.Find("GameGlobals").GetComponent<ResolutionManager>();
        
        
	}
	
	// Update is called once per frame
	private void Update () {	
	}

    #endregion
    #region Event Functions
    
    /// <summary>
    /// Adds a listener to this gameObject's _event_dispatcher (EventDispatcher component).
    /// </summary>
    /// <param name="type">The CUSTOM_EVENT type, passed on as a string.</param>
    /// <param name="listener">The response to this event.</param>
    public void addEventListener(CUSTOM_EVENT type, EventListenerDelegate listener) {
        // The enum is passed as its name string, so a listener fires only for a dispatch built
        // from the same CUSTOM_EVENT name, as onGameWin, skipGame and onGameStart build theirs.
        _event_dispatcher.AddEventListener(type.ToString(), listener);
    }
    /// <summary>
    /// Removes a listener from this gameObject's EventDispatcher. 
    /// </summary>
    /// <param name="type">The CUSTOM_EVENT type, passed on as a string.</param>
    /// <param name="listener">The response to this event.</param>
    public void removeEventListener(CUSTOM_EVENT type, EventListenerDelegate listener) {
        _event_dispatcher.removeEventListener(type.ToString(), listener);
    }  

    /// <summary>
    /// This is called when the mini game reports that it has been won on the interaction.
    /// </summary>
    public void onGameWin() {

        // Listeners added through addEventListener with MINIGAME_WON receive this event.
        BaseEvent custom_event = new BaseEvent(CUSTOM_EVENT.MINIGAME_WON.ToString());
        _event_dispatcher.DispatchEvent(custom_event);
    }

    /// <summary>
    /// Unlike skipGame, this dispatches nothing; it only shows the finished state and the end
    /// animation.
    /// </summary>
    public void onGameSkip() {
        showMiniGameCompleteState();
    }

    public void skipGame() {
        BaseEvent custom_event = new BaseEvent(CUSTOM_EVENT.MINIGAME_SKIP.ToString());
        _event_dispatcher.DispatchEvent(custom_event);
    }

    /// <summary>
    /// This is called when a minigame first loads up. 
    /// </summary>
    public void onGameStart() {

        BaseEvent custom_event = new BaseEvent(CUSTOM_EVENT.MINIGAME_START.ToString());
        _event_dispatcher.DispatchEvent(custom_event);
    }

    /// <summary>
    /// This shows the game's final assembled state if the player skips the minigame.
    /// </summary>
    private void showMiniGameCompleteState() {
        // Each case finds a scene object by name, takes its manager component and, if both exist,
        // calls its showFinalStateOFMiniGame. The end animation is spawned even when the manager
        // is missing. A scene name not listed here gets neither.
        switch (Application.loadedLevelName) {
        case "Leaves":
            LeafGUI leaf_gui = null;
            if (GameObject.Find("Leaves") != null)
                leaf_gui = GameObject.Find("Leaves").GetComponent<LeafGUI>();
            if (leaf_gui != null)
                leaf_gui.showFinalStateOFMiniGame();

            // Other cases pass Vector3.zero as the scale to keep the prefab's own scale; here it
            // is stretched to 1024 by 768.
            showMinigameEndAnimation(new Vector3(0f,0f, -30f), Quaternion.identity, new Vector3(1024f,768f,1f));
            break;
        case "Bugs":
            BugsGameManager bugsgame = null;
            if (GameObject.Find("gamemanager") != null)
                bugsgame = GameObject.Find("gamemanager").GetComponent<BugsGameManager>();
            if (bugsgame != null)
                bugsgame.showFinalStateOFMiniGame();
            showMinigameEndAnimation(new Vector3(0f, 0f, 2f), Quaternion.identity, Vector3.zero);
            break;
        case "Chair":
            ChairGameManager chair_manager = null;
            if (GameObject.Find("code") != null)
                chair_manager = GameObject.Find("code").GetComponent<ChairGameManager>();
            if (chair_manager != null)
                chair_manager.showFinalStateOFMiniGame();
            showMinigameEndAnimation(Vector3.zero, Quaternion.identity, Vector3.zero);
            break;
        case "Match3":
            bigGem gemwin = null;
            if (GameObject.Find("big_gem") != null)
                gemwin = GameObject.Find("big_gem").GetComponent<bigGem>();
            if (gemwin != null)
                gemwin.showFinalStateOFMiniGame();
            
            showMinigameEndAnimation(new Vector3(0f,533f, -200f), Quaternion.identity, Vector3.zero);
            
            break;
        case "Necklace":
            NecklaceManager neck = null;
            if (GameObject.Find("NecklaceManager") != null)
                neck = GameObject.Find("NecklaceManager").GetComponent<NecklaceManager>();
            if (neck != null)
                neck.showFinalStateOFMiniGame();
            // Necklace keeps the prefab's rotation instead of identity.
            showMinigameEndAnimation(new Vector3(0f,0f, -400f), _mini_game_end_animation.transform.rotation, new Vector3(1024f, 768f, 1f));
            
            break;
        case "Sudoku":
            SudokuGameManager sudoku = null;
            // Sudoku and Tile Puzzle both look up an object named gameManager, each for its own
            // component type.
            if (GameObject.Find("gameManager") != null)
                sudoku = GameObject.Find("gameManager").GetComponent<SudokuGameManager>();
            
            if (sudoku != null)
                sudoku.showFinalStateOFMiniGame();
            
            showMinigameEndAnimation(new Vector3(0f,0f, 50f), Quaternion.identity, Vector3.zero);
            
            break;
        case "Tile Puzzle":
            TilePuzzleManager tile = null;
            if (GameObject.Find("gameManager") != null)
                tile = GameObject.Find("gameManager").GetComponent<TilePuzzleManager>();
            if (tile != null)
                tile.showFinalStateOFMiniGame();
            
            showMinigameEndAnimation(new Vector3(0f,0f, 20f), Quaternion.identity, Vector3.zero);
            break;
        case "ShellMatch":
            ShellManager shell = null;
            if (GameObject.Find("Main Camera") != null)
                shell = GameObject.Find("Main Camera").GetComponent<ShellManager>();
            if (shell != null)
                shell.showFinalStateOFMiniGame();

            // This is the same position and rotation ShellManager.onGameOver uses on a real win,
            // so a skip and a win show the animation in the same place.
            showMinigameEndAnimation(new Vector3(0, -30f, -40f), Quaternion.Euler(343, 0, 0), Vector3.zero);
            
            break;
        case "Solar System":

            GemWinCondition gem = null;
            if (GameObject.Find("Movable Gems") != null) {
                gem = GameObject.Find("Movable Gems").GetComponent<GemWinCondition>();
            }
            // GemWinCondition.showFinalStateOFMiniGame only places the gems and sets the shared
            // isGameOver flag. The animation below therefore uses the same position and scale as
            // GemWinCondition's own gameOver spawn.
            if (gem != null)
                gem.showFinalStateOFMiniGame();

            showMinigameEndAnimation(new Vector3(0f, -4, 60f), Quaternion.identity, new Vector3(110f, 80, 1f));
            
            break;
        case "Coconut":
            CoconutGameManager coconut = null;
            if (GameObject.Find("Revolving_stone_position detect") != null) {
                coconut = GameObject.Find("Revolving_stone_position detect").GetComponent<CoconutGameManager>();
            }
            
            if (coconut != null)
                coconut.showFinalStateOFMiniGame();
            // Small position and scale values place the animation close in front of this scene's
            // view, at the given tilted rotation.
            showMinigameEndAnimation(new Vector3(-0.08f, 0.1153774f, 0.06074278f), Quaternion.Euler(45.10715f, 272.026f, 0.5823364f), new Vector3(0.3f, 0.0001f, 0.2f));
            
            break;

        case "Collect Medal":
            CollectMedalPlayer player = null;
            if (GameObject.Find("Player") != null)
                player = GameObject.Find("Player").GetComponent<CollectMedalPlayer>();
            if (player != null)
            player.showFinalStateOFMiniGame();
            // Placed at the Game Camera's depth and turned 90 degrees about x.
            showMinigameEndAnimation(new Vector3(0f,140, GameObject.Find("Game Camera").transform.position.z), Quaternion.Euler(90, 0, 0), new Vector3(300, 235, 1f));
            
            break;

        case "Pump":
            PumpDentRemover go = null;
            if (GameObject.Find("Blades_Container") != null) {
                go = GameObject.Find("Blades_Container").GetComponent<PumpDentRemover>();
            }
            
            if (go != null)
                go.showFinalStateOFMiniGame();
            
            showMinigameEndAnimation(Vector3.zero, Quaternion.identity, Vector3.zero);
            
            break;
        }
    }

    /// <summary>
    /// This shows the animation sequence of the mini game end animation prefab.
    /// </summary>
    /// <param name="position">The world position of the end animation gameObject</param>
    public void showMinigameEndAnimation(Vector3 position, Quaternion rotation, Vector3 scale) {
        GameObject end_animation=(GameObject)Instantiate(_mini_game_end_animation, position, rotation);
        // A zero scale means keep the prefab's scale. For example, the Bugs case passes
        // Vector3.zero, so the instance keeps its prefab localScale.
        if (scale != Vector3.zero)
            end_animation.transform.localScale = scale;
        // Chair and Pump take the first GameOveranimator found on the instance or its children.
        // Other scenes look for a MiniGameEndAnimation on the instance itself. Either way,
        // setIsGameSkipped(true) marks the end as skipped.
        if (Application.loadedLevelName == "Chair"|| Application.loadedLevelName == "Pump") {
            GameOveranimator gameover = null;
            if (end_animation.GetComponentsInChildren<GameOveranimator>()[0] != null)
                gameover = end_animation.GetComponentsInChildren<GameOveranimator>()[0];
            if (gameover != null) {
                gameover.setIsGameSkipped(true);
            }
        }else {
            MiniGameEndAnimation mini = null;
            mini = end_animation.GetComponent<MiniGameEndAnimation>();
            if (mini != null) {
                mini.setIsGameSkipped(true);
            }
        }
    }
    
    #endregion

}
