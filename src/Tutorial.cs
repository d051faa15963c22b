/*
 * Shows each tutorial screen through the camera's SORT_UI at most once and records each shown
 * label in a list that restoreTutorialScreenShown can refill from the scene info XML. The opening
 * screen tut_want_tutorial is offered unless the difficulty is HARD, whatever the tutorial
 * setting; every other screen needs the profile's tutorial switch on. Four labels also raise the
 * HUD's pause-menu hit blocker, which closing a screen lowers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class Tutorial : MonoBehaviour
{
    SORT_UI _sort_ui;
    ProfileManager _profile_manager;
    SceneInfoXMLReader _xml_reader;
    HUD _hud;

    List<String> _displayed_tutorial_scree_list = new List<string>();

    public List<String> displayed_tutorial_screen_list
    {
        get
        {
            return _displayed_tutorial_scree_list;
        }
    }

    void Awake()
    {
        // Without MyCamera, _sort_ui stays null and no screen is shown or recorded, so the same
        // label can still be shown later.
        if (GameObject.Find("MyCamera"))
        {
            _sort_ui = GameObject.Find("MyCamera").GetComponent<MyCamera>()._sort_ui;
        }
        _profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
        _hud = GameObject.Find("GameGlobals").GetComponent<HUD>();
        _xml_reader = new SceneInfoXMLReader();
    }
	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void showTutorialScreen(String screen_label)
    {
        if (screen_label == "tut_want_tutorial")
        {
            if (_profile_manager.current_user_profile.difficulty == GameConstants.DIFFICULTY.HARD)
            {
                return;
            }
            else if (!_displayed_tutorial_scree_list.Contains(screen_label))
            {
                if (_sort_ui != null)
                {
                    _sort_ui.showTutorialScreen(screen_label);
                    _displayed_tutorial_scree_list.Add(screen_label);
                    blockHitsInTheScene(screen_label);
                }
            }
        }
        else if (_profile_manager.current_user_profile.is_tutorial_on)
        {
            if (!_displayed_tutorial_scree_list.Contains(screen_label))
            {
                if (_sort_ui != null)
                {
                    _sort_ui.showTutorialScreen(screen_label);
                    _displayed_tutorial_scree_list.Add(screen_label);
                    blockHitsInTheScene(screen_label);
                }
            }
        }
    }

    /// <summary>
    /// While the profile's tutorial switch is off this does nothing at all, and the blocker is left
    /// as it is.
    /// </summary>
    public void closeTutorialScreen(String screen_label)
    {
        if (_profile_manager.current_user_profile.is_tutorial_on)
        {
            if (_sort_ui != null)
            {
                _sort_ui.closeTutorialScreen(screen_label);
            }
            unblockHitsInTheScene();
        }
    }

    /// <summary>
    /// Appends without checking for duplicates, which do not affect the Contains checks.
    /// </summary>
    public void restoreTutorialScreenShown()
    {
        foreach (String screen_name in _xml_reader.getDisplayedTutorialScreenList())
        {
            _displayed_tutorial_scree_list.Add(screen_name);
        }
    }

    void blockHitsInTheScene(String screen_label)
    {
        if (screen_label == "tut_want_tutorial" || screen_label == "tut_hint"
                || screen_label == "tut_journalbutton" || screen_label == "tut_journal")
        {
            _hud.enableDisablePauseMenuHitBlocker(true);
        }
    }

    
    public void unblockHitsInTheScene()
    {
        _hud.enableDisablePauseMenuHitBlocker(false);
    }
}
