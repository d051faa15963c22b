using System.Collections;
using Assets.Scripts.Core;
using System.IO;
using Assets.Scripts.Engine;
using com.soomla.unity.example;
using UnityEngine;

/// <summary>
/// This class creates the scene.
/// </summary>
public class SceneManager : MonoBehaviour
{

    //References
    private LoadScene _load_scene;
    private SpriteManager _sprite_manager;
    private DialogueManager _dialogue_manager;
    private DepthManager _depth_manager;
    private string _current_scene_name;
    private CameraFade camera_fade;
    private SceneXMLWriter _scene_xml_writer;
    private SceneInfo _scene_info;
    private VideoPlayer _video_player;
    private QuestManager _quest_manager;
    private CommandManager _command_manager;
    private ProfileManager _profile_manager;
    private Inventory _inventory;
    private Hint _hint;
    private HUD _hud;
    private SoundManager _sound_manager;
    private ParticlesManager _particle_manager;
    private VoiceOverText _voice_over_text;
    private SORT_UI _sort_ui;
    private Scene _scene;
    private InAppPurchaseManager _in_app_purchase_manager;

    private string _scene_to_load;
    public GUISkin _style;
    private bool _scene_loading = false;
    public Texture _loading_screen;
    /// <summary>
	/// Whether the gems or added
	/// </summary>
    /// 
    public bool gems_added = false;
    public SceneInfo scene_info
    {
        get { return _scene_info; }
    }
    public Scene scene
    {
        get { return _scene; }
    }
    public bool scene_loading
    {
        get { return _scene_loading; }
    }
    void Awake()
    {
        
    }
    /// <summary>
    /// It loads all the references of the object from the Game Globals object.
    /// </summary>
    void Start()
    {
        _load_scene = GameObject.Find("GameGlobals").GetComponent<LoadScene>();
        _sprite_manager = GameObject.Find("GameGlobals").GetComponent<SpriteManager>();
        _dialogue_manager = GameObject.Find("GameGlobals").GetComponent<DialogueManager>();
        _depth_manager = GameObject.Find("GameGlobals").GetComponent<DepthManager>();
        camera_fade = GameObject.Find("GameGlobals").GetComponent<CameraFade>();
        _video_player = GameObject.Find("GameGlobals").GetComponent<VideoPlayer>();
        _quest_manager = GameObject.Find("GameGlobals").GetComponent<QuestManager>();
        _command_manager = GameObject.Find("GameGlobals").GetComponent<CommandManager>();
        _profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
        _inventory = GameObject.Find("GameGlobals").GetComponent<Inventory>();
        _hint = GameObject.Find("GameGlobals").GetComponent<Hint>();
        _hud = GameObject.Find("GameGlobals").GetComponent<HUD>();
        _sound_manager = GameObject.Find("GameGlobals").GetComponent<SoundManager>();
        _particle_manager = GameObject.Find("GameGlobals").GetComponent<ParticlesManager>();
        _voice_over_text = GameObject.Find("GameGlobals").GetComponent<VoiceOverText>();
        _scene_xml_writer = new SceneXMLWriter();
        if (GameObject.Find("MyCamera"))
        {
            _sort_ui = GameObject.Find("MyCamera").GetComponent<MyCamera>()._sort_ui;
        }
        if (GameObject.Find("InAppManager") != null)
        {
            _in_app_purchase_manager = GameObject.Find("InAppManager").GetComponent<InAppPurchaseManager>();
        }
    }

    void Update()
    {

    }
    void OnGUI()
    {
        GUI.depth = GameConstants.GUI_DEPTH.LOADING_SCREEN;
    }
    /// <summary>
    /// This function first fades out the scene then loads the new scene after fadeout.
    /// </summary>
    /// <param name="scene_name">Scene name.</param>
    public void loadScene(string scene_name)
    {
        // Marks loading at once so callers can block input during the fade and the delayed swap.
        _scene_loading = true;
        camera_fade.FadeOut(0.3f);
        _scene_to_load = scene_name;
        // Animation-end commands are saved before the old scene is torn down half a second later.
        _sprite_manager.saveCommandsOfAnimationEnd();
        Invoke("loadSceneAfterFadeOut", 0.5f);
        _sort_ui.showLoadingScreen();
    }
    private void loadSceneAfterFadeOut()
    {
        // Fade-in is queued first so it still runs 0.5 seconds later while the old scene is saved
        // and unloaded.
        Invoke("fadeIn", 0.5f);
        if (_current_scene_name != null)
        {
            // The outgoing scene is saved before unload so its sprite and command state are
            // written while still in memory.
            saveScene(_current_scene_name);
            unloadScene();
        }
        _current_scene_name = _scene_to_load;
        _scene_info = _load_scene.loadSavedScene(_scene_to_load);
        _scene = new Scene(_scene_info);
        // The profile records the new scene right away, so a restart resumes here even before load
        // completes.
        _profile_manager.saveCurrentSceneOfCurrentUser(_current_scene_name);
        Invoke("sceneLoadComplete", 0.5f);
    }
    /// <summary>
    /// This function removes all the content of last scene from the memory
    /// </summary>
    public void unloadScene()
    {
        clearLastSceneData();
        _particle_manager.removePoiEffect();
        _particle_manager.removeRingOnNextItemToCollect();
        _particle_manager.removeParticleEffect();
        _current_scene_name = null;
    }
    /// <summary>
    /// This function starts the fade in function in the camera fade script.
    /// </summary>
    private void fadeIn()
    {
        camera_fade.FadeIn(1f);
    }
    /// <summary>
    /// Asset unloading runs after every manager drops its references so the released objects can
    /// actually be freed.
    /// </summary>
    private void clearLastSceneData()
    {
        _sprite_manager.clearSpriteManager();
        _dialogue_manager.clearDialogueManager();
        _depth_manager.clearDepthManager();
        _command_manager.clearCommandManager();
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// This function executes when the scene successfully loaded. First it starts the fade in camera and enables the _scene_loading variable.
    /// It does some more functionality like star questing defined in the scene xml, restore scene state or starting the quest which was when player quits.,
    /// displays the scene name and save the profile at certain SceneInfo.cs.
    /// </summary>
    private void sceneLoadComplete()
    {
        fadeIn();
        _sprite_manager.setBackgroundButton();
        _scene_loading = false;
        _sort_ui.hideLoadingScreen();
        // Initialization events fire only on the first visit; the loaded flag is saved right after
        // so a later visit skips them.
        if (!_scene_info._is_loaded)
        {
            // First trigger any SCENE_INITIALIZE script
            foreach (GameObject go in _sprite_manager.getHiddenObjectList().Values)
            {
                EventDispatcher event_dispatcher = go.GetComponent<EventDispatcher>();
                Hashtable parameter = new Hashtable();
                parameter["scene_name"] = _current_scene_name;
                BaseEvent e = new BaseEvent(CUSTOM_EVENT.SCENE_INITIALIZE.ToString(), parameter, go);
                event_dispatcher.DispatchEvent(e);
            }
            // Trigger the SCENE_LOAD in the second pass. Quest in a scene will be already adjusted to the latest state
            _scene_xml_writer.saveIsSceneLoaded(_current_scene_name);
            // Only scenes listed as checkpoints trigger a profile save.
            if (GameConstants.SAVE_PROFILE_CHECK_POINT.SCENE_LIST.Contains(_scene_info._scene_name))
            {
                StartCoroutine(_profile_manager.saveProfile());
            }
        }
        // SCENE_LOAD fires on every visit, after any initialization, so handlers see quests
        // already adjusted.
        foreach (GameObject go in _sprite_manager.getHiddenObjectList().Values)
        {
            EventDispatcher event_dispatcher = go.GetComponent<EventDispatcher>();
            Hashtable parameter = new Hashtable();
            parameter["scene_name"] = _current_scene_name;
            BaseEvent e = new BaseEvent(CUSTOM_EVENT.SCENE_LOAD.ToString(), parameter, go);
            event_dispatcher.DispatchEvent(e);
        }
        if (GoogleAnalytics.instance && _current_scene_name != null)
        {
            GoogleAnalytics.instance.LogScreen(_current_scene_name);
        }
        // Queued commands run and started quests are restored before the saved dialogues, videos
        // and voice-overs are replayed.
        _command_manager.executeCommand();
        _load_scene.restoreQuestStarted();
        restoreSceneState();
        _hint.showSceneName(_scene.scene_display_name_id);
    }
    /// <summary>
    /// This returns the current scene name
    /// </summary>
    /// <returns>The current scene name.</returns>
    public string getCurrentSceneName()
    {
        return _current_scene_name;
    }
    /// <summary>
    /// Used for saving the scene value and stored in profile xml.
    /// </summary>
    /// <param name="scene_name">Scene name.</param>
    public void saveScene(string scene_name)
    {
        if (scene_name != null)
        {
            _scene_xml_writer.saveSceneData(scene_name);
        }
    }
    /// <summary>
    /// Copies the original scene XML files from the streaming assets folder into the XML files folder.
    /// </summary>
    private void loadProfile()
    {
        string sourceDir = null;    // the folder path from where we have to fetch the scene profile XML
        string destDir=null;

        sourceDir = UnityEngine.Application.streamingAssetsPath+"/Original XML Files";
        destDir = FileIO.getXMLFilesFolderPath() + "/XML Files";
        string[] fileEntries = Directory.GetFiles(sourceDir, "*.xml");
        foreach (string file in fileEntries)
        {
            string file_name = Path.GetFileName(file);
            try
            {
                // Existing copies are overwritten; a failed copy is logged and the loop moves on
                // to the next file.
                File.Copy(sourceDir + "/" + file_name, destDir + "/" + file_name, true);
            }
            catch (System.Exception exception)
            {
                Debug.Log("file copy exception " + exception.Message);
            }
        }
    }
    /// <summary>
    /// This method calls the saveSceneState in SceneXMLWriter script.
    /// </summary>
    public void saveSceneState()
    {
        string dialogues_open = _dialogue_manager.getListOfOpenDialogues();
        string playing_videos = _sprite_manager.getPlayingMovieList();
        string showing_vo = _voice_over_text.getShowingVoiceOver();
        _scene_xml_writer.saveSceneState(_current_scene_name, dialogues_open, playing_videos, showing_vo);
        _sprite_manager.saveCommandsOfAnimationEnd();
        
        
    }
    /// <summary>
    /// Takes the data from scene_info and stored in profile as Scene State(dialogue open or video playing etc.).
    /// </summary>
    private void restoreSceneState()
    {
        _dialogue_manager.restoreDialogueState(_scene_info._scene_state._dialogues_open);
        _sprite_manager.replayMoviesWhichWerePlayingOnQuit(_scene_info._scene_state._playing_videos);
        _voice_over_text.showVOSWhichWereShowingWhenUserQuit(_scene_info._scene_state._showing_vos);
        // The saved state is cleared once replayed so it is not restored again on the next load.
        _scene_xml_writer.removeSceneState(_scene_info._scene_name);
    }
}
