/*
 * Drives the main menu. Start reads the saved profiles and the current profile from XML, applies
 * that profile's music volume and screen mode, and removes any GameGlobals left over from play. It
 * also decides whether game audio should pause while the device music player is on. The profile
 * and options windows are IMGUI window callbacks: they add, select and delete profiles through
 * SceneXMLWriter and edit the current profile's volumes and screen mode. The sound helpers play
 * menu clips through _menu_sfx_player and control the background AudioSource on this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Menu : MonoBehaviour
{
    public Texture _menu_bg;
    public GUISkin _style;
    public AudioSource _menu_sfx_player;
    
    private SceneXMLWriter _xml_writer;
    private SceneInfoXMLReader _xml_reader = new SceneInfoXMLReader();

    private bool _show_profile_list;
    private List<Profile> _profile_list = new List<Profile>();
    /// <summary>
    /// Computed from the screen size when the component is created; the window callbacks use its
    /// width to centre their controls.
    /// </summary>
    private Rect _profile_window_rect = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 300, 400, 500);
    private string _new_user_name = "Enter Your Name";
    private Profile _current_user_profile;

    private bool _show_options_list;
    private float _music_volume = 1f;
    private float _sfx_volume = 1f;

    private String[] _screen_modes = { "FULL\nSCREEN", "WIDE\nSCREEN", "WINDOWED" };
    private int _selected_screen_mode;
    private SORT_UI _sort_ui;

    private void Awake()
    {
        if ( GameObject.Find ("MyCamera") ) {
            _sort_ui = GameObject.Find ("MyCamera").GetComponent<MyCamera> ()._sort_ui;
        }
    }
    
    private void Start ()
    {
        _xml_writer = new SceneXMLWriter();
        _profile_list = _xml_reader.getProfileList();

	    if (_xml_reader.getCurrentProfile() != null)
	    {
	        setCurrentUserProfile(_xml_reader.getCurrentProfile());
	    }

        Destroy(GameObject.Find("GameGlobals")); // Ensure clean start
        checkIsMusicPlayerOn();
	}

    private void OnGUI()
    {
    }

    private void profileWindow(int window_id)
    {
        // The text field is redrawn on every GUI pass, so _new_user_name always holds the text
        // typed so far.
        _new_user_name = GUI.TextField(new Rect(_profile_window_rect.width / 2 - 70, 30, 140, 30), _new_user_name);
        if (GUI.Button(new Rect(_profile_window_rect.width / 2 + 125, 30, 50, 30), "Add"))
        {
            // isUserExists also trims the name and treats an empty name as existing, so blank
            // names are rejected. A new profile starts in storeroom with full volumes, full screen
            // and EASY difficulty.
            if (_new_user_name != null && !isUserExists())
            {
                Profile profile = new Profile();
                profile.setUserName(_new_user_name);
                profile.setCurrentScene("storeroom");
                profile.setMusicVolume(1f);
                profile.setSfxVolume(1f);
                profile.setScreenType(GameConstants.SCREEN_MODE.FULL_SCREEN);
                profile.setDifficulty(GameConstants.DIFFICULTY.EASY);

                _profile_list.Add(profile);
                _xml_writer.saveUserProfile(profile);
            }
        }

        // Each row sits 50 pixels below the previous one, starting at 70; for example, row 2 is
        // drawn at y 170.
        for (int index = 0; index < _profile_list.Count; index++)
        {
            if (GUI.Button(new Rect(_profile_window_rect.width / 2 - 100, 70 + index * 50, 200, 40), _profile_list[index].user_name))
            {
                _xml_writer.setCurrentProfile(_profile_list[index].user_name);
                setCurrentUserProfile(_profile_list[index]);
                _show_profile_list = false;
            }
            if (GUI.Button(new Rect(_profile_window_rect.width / 2 + 115, 70 + index * 50, 40, 40), "X"))
            {
                // Deleting the selected profile also clears _current_user_profile, so the menu no
                // longer holds a deleted profile.
                if (_current_user_profile != null && _current_user_profile.user_name == _profile_list[index].user_name)
                {
                    _current_user_profile = null;
                }

                _xml_writer.deleteUserProfile(_profile_list[index].user_name);
                _profile_list.RemoveAt(index);
            }
        }
    }

    /// <summary>
    /// Needs a current profile, because the sliders write into it on every GUI pass. The music
    /// slider also sets this object's AudioSource volume live.
    /// </summary>
    private void optionsWindow(int window_id)
    {
        GUI.Label(new Rect(_profile_window_rect.width / 2 - 50, 50, 100, 50), "Music Sound");
        _music_volume = GUI.HorizontalSlider(new Rect(25, 100, _profile_window_rect.width - 50, 25), _music_volume, 0.0f, 1.0f);
        _current_user_profile.setMusicVolume(_music_volume);

        GUI.Label(new Rect(_profile_window_rect.width / 2 - 50, 150, 100, 50), "SFX Sound");
        _sfx_volume = GUI.HorizontalSlider(new Rect(25, 200, _profile_window_rect.width - 50, 25), _sfx_volume, 0.0f, 1.0f);
        _current_user_profile.setSfxVolume(_sfx_volume);
        
        this.gameObject.GetComponent<AudioSource>().volume = _music_volume;

        _selected_screen_mode = GUI.SelectionGrid(new Rect(50, 275, 300, 50), _selected_screen_mode, _screen_modes, 3);

        // The selection index maps directly to SCREEN_MODE in the order of _screen_modes. A change
        // is stored on the profile and applied at once.
        if (_selected_screen_mode != (int)_current_user_profile.screen_mode)
        {
            _current_user_profile.setScreenType((GameConstants.SCREEN_MODE)_selected_screen_mode);
            setScreenMode((GameConstants.SCREEN_MODE)_selected_screen_mode);
        }
    }

    /// <summary>
    /// Returns true for an empty name as well as for a name matching an existing profile regardless
    /// of case; the caller treats both as taken.
    /// </summary>
    private bool isUserExists()
    {
        _new_user_name = _new_user_name.Trim();
        if(_new_user_name == string.Empty || _new_user_name == null)
        {
            return true;
        }

        foreach (Profile profile in _profile_list)
        {
            if (_new_user_name.Equals(profile.user_name,StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Copies the profile's volumes and screen mode into the menu fields, so the options window
    /// starts from the saved values.
    /// </summary>
    private void setCurrentUserProfile(Profile profile)
    {
        _current_user_profile = profile;
        
        _music_volume = profile.music_volume;
        _sfx_volume = profile.sfx_volume;
        this.gameObject.GetComponent<AudioSource>().volume = _music_volume;

        _selected_screen_mode = (int)profile.screen_mode;
        setScreenMode(profile.screen_mode);
    }

    /// <summary>
    /// Only FULL_SCREEN and WINDOWED change Screen.fullScreen; WIDE_SCREEN leaves the current mode
    /// as it is. Every mode is still saved in PlayerPrefs under its enum name.
    /// </summary>
    public void setScreenMode(GameConstants.SCREEN_MODE screen_type)
    {
        if (screen_type == GameConstants.SCREEN_MODE.FULL_SCREEN)
        {
            Screen.fullScreen = true;
        }
        else if (screen_type == GameConstants.SCREEN_MODE.WINDOWED)
        {
            Screen.fullScreen = false;
        }

        PlayerPrefs.SetString("currentScreenMode", screen_type.ToString());
    }

    public void playMenuClickSound()
    {
        // The clip is loaded from Resources by path on each call, and playSound ignores a null
        // clip if the path is not found.
        AudioClip clip = (AudioClip)Resources.Load("Sounds/click_sound");
        playSound(clip);
    }

    public void playSfxVolumeChangeSound(float sfx_vol)
    {
        AudioClip clip = (AudioClip)Resources.Load("Sounds/wind_chime");
        _menu_sfx_player.volume = sfx_vol;
        playSound(clip);
    }

    private void playSound(AudioClip sound_clip)
    {
        if (sound_clip != null)
        {
            _menu_sfx_player.PlayOneShot(sound_clip);
        }
    }

    public void playMenuBackgroundSound()
    {
        this.gameObject.audio.Play();
    }

    public void stopMenuBackgroundSound()
    {
        this.gameObject.audio.Stop();
    }

    /// <summary>
    /// On resume, the device music check runs again before the pause state is passed on to the UI.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if(!pause)
        {
            checkIsMusicPlayerOn();
        }
        if ( _sort_ui != null ) {
        _sort_ui.OnApplicationPause (pause);
        }
    }

    private void checkIsMusicPlayerOn()
    {
        // While the device's own music player is playing, all game audio is paused through
        // AudioListener.pause; otherwise game audio is resumed.
        if (OBJCPlugin.IsMusicPlaying()) // Playing music is a device based feature
        {
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
        }
    }
}
