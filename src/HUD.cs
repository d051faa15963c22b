/*
 * Acts as the in-game HUD controller. Awake collects the managers on GameGlobals and the optional
 * SORT_UI view, and the public methods turn show/hide, hint, journal and credits requests into
 * calls on those objects. Hiding or showing the HUD keeps the UI view, the hint system and the HUD
 * hit blocker renderer in step, and _hide_hud records that state for CameraFade to read. The
 * journal and the pause menu share one pause-menu hit blocker. Tutorial screens in the storeroom
 * and village scenes are closed or opened as these buttons are used.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
    private const float _SCENE_NAME_FADE_IN_TIME = 0.5f;
    public Texture _hud_background;
    public Texture _journal;
    public Texture _hint_lantern;
    public Texture _help_screen;
    public GUISkin _gui_style;
    public bool _show_demo_complete_screen = true;

    private bool _show_help_screen;
    private bool _show_exit_screen;
    public Texture _exit_pop_up_bg;

    private bool _hide_hud;
    private QuestManager _quest_manager;
    private Hint _hint;
    private ProfileManager _profile_manager;
    private SoundManager _sound_manager;
    private SceneManager _scene_manager;
    private Tutorial _tutorial;

    private SORT_UI _sort_ui;

    public GameObject _pause_menu_hit_blocker;
    public GameObject _hud_hit_blocker;
    public GUIText _scene_name_text;

    private bool _is_timer_on = false;
    private float _time_elapsed = 0;
    private bool _is_showing_hint = false;

    public Texture _demo_complete_bg;
    
    SceneInfoXMLReader _scene_info_xml_reader = new SceneInfoXMLReader();

    private void Awake()
    {
        // Requires a GameObject named GameGlobals in the scene; only the MyCamera lookup below is
        // optional.
        _quest_manager = GameObject.Find("GameGlobals").GetComponent<QuestManager>();
        _hint = GameObject.Find("GameGlobals").GetComponent<Hint>();
        _profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
        _sound_manager = GameObject.Find("GameGlobals").GetComponent<SoundManager>();
        _scene_manager = GameObject.Find("GameGlobals").GetComponent<SceneManager>();
        _tutorial = GameObject.Find("GameGlobals").GetComponent<Tutorial>();
        if ( GameObject.Find ("MyCamera") ) {
            _sort_ui = GameObject.Find ("MyCamera").GetComponent<MyCamera> ()._sort_ui;
            }
    }

    private void Start()
    {
        enabled = true;
    }

    private void Update()
    {
    }

    private void OnGUI()
    {
    }
    /// <summary>
    /// Window callback for the exit confirmation. Yes starts the profile save coroutine, stops the
    /// background sound and loads the menu scene asynchronously; No clears the exit flag and hides
    /// the pause menu.
    /// </summary>
    private void exitPopup(int _window_id)
    {
        GUI.Label(new Rect(Screen.width / 2 - _exit_pop_up_bg.width / 2,
                                    Screen.height / 2 - _exit_pop_up_bg.height / 2,
                                    _exit_pop_up_bg.width, _exit_pop_up_bg.height), _exit_pop_up_bg);

        if (GUI.Button(new Rect(Screen.width / 2 - 200, Screen.height / 2 + 25, 169,54), string.Empty, _gui_style.GetStyle("yes")))
        {
            //Back To Menu Screen
            StartCoroutine(_profile_manager.saveProfile());
            _sound_manager.stopBackgroundSound();
            Application.LoadLevelAsync("menu");
        }
        else if (GUI.Button(new Rect(Screen.width / 2 + 15, Screen.height / 2 + 25, 169, 54), string.Empty, _gui_style.GetStyle("no")))
        {
            _show_exit_screen = false;
            hidePauseMenu();
        }
    }

    /// <summary>
    /// isHudHidden reports _hide_hud, which lets CameraFade remember whether the HUD was already
    /// hidden before a fade and not reshow it afterwards.
    /// </summary>
    public void hideHud()
    {
        if (_sort_ui != null) {
            _sort_ui.hideHud();
        }

        _hide_hud = true;
        _hint.disableHint();
        enableDisableHudHitBlocker(false);
    }

    public void showHud()
    {
        if (_sort_ui != null) {
            _sort_ui.showHud();
        }

        _hide_hud = false;
        _hint.enableHint();
        enableDisableHudHitBlocker(true);
    }

    /// <summary>
    /// A hint is shown only when a profile exists with hints switched on. In the storeroom with the
    /// tutorial on, the hint tutorial screen is closed even if no hint was shown.
    /// </summary>
    public void hintButtonClicked()
    {
        if (_profile_manager != null && _profile_manager.current_user_profile.is_hint_on)
        {
            _hint.showSpecificHint();
        }
        if (_scene_manager.getCurrentSceneName() == "storeroom"
            && _profile_manager.current_user_profile.is_tutorial_on)
        {
            _tutorial.closeTutorialScreen("tut_hint");
        }
    }

    /// <summary>
    /// In the village with the tutorial on, opening the journal swaps the journal-button tutorial
    /// screen for the journal screen; closeJournal then closes the latter.
    /// </summary>
    public void showJournal()
    {
        showPauseMenu();

        if (_scene_manager.getCurrentSceneName() == "village"
            && _profile_manager.current_user_profile.is_tutorial_on)
        {
            _tutorial.closeTutorialScreen("tut_journalbutton");
            _tutorial.showTutorialScreen("tut_journal");
        }
    }

    public void closeJournal()
    {
        hidePauseMenu();

        if (_scene_manager.getCurrentSceneName() == "village"
            && _profile_manager.current_user_profile.is_tutorial_on)
        {
            _tutorial.closeTutorialScreen("tut_journal");
        }
    }

    public bool isHudHidden()
    {
        return _hide_hud;
    }

    public void showPauseMenu()
    {
        enableDisablePauseMenuHitBlocker(true);
    }

    public void hidePauseMenu()
    {
        enableDisablePauseMenuHitBlocker(false);
    }

    /// <summary>
    /// A blocker is switched by enabling or disabling its renderer; a missing blocker is ignored.
    /// </summary>
    public void enableDisablePauseMenuHitBlocker(bool status)
    {
        if (_pause_menu_hit_blocker != null)
        {
            _pause_menu_hit_blocker.transform.renderer.enabled = status;
        }
    }
    
    private void enableDisableHudHitBlocker(bool status)
    {
        if (_hud_hit_blocker != null)
        {
            _hud_hit_blocker.transform.renderer.enabled = status;
        }
    }

    /// <summary>
    /// Marks the game as completed on the profile before the UI loads the main menu and shows the
    /// credits.
    /// </summary>
    public void showCreditsScreen()
    {
        _profile_manager.onGameCompleted();
        if (_sort_ui != null)
        {
            _sort_ui.loadMainMenu();
            _sort_ui.showCreditScreen();
        }
    }

    private void startTimer()
    {
        _is_timer_on = true;
        _time_elapsed = 0;
    }
    private void stopTimer()
    {
        _is_timer_on = false;
        _time_elapsed = 0;
    }
}
