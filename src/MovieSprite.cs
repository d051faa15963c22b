/*
 * Plays a timed cinematic on a sprite quad by swapping frame textures, showing subtitles, firing
 * pause points and playing a matching audio clip, all driven by an elapsed-time counter advanced
 * in Update. Start reads pause times from the config's MOVIE_PAUSE responses and frame and
 * subtitle timings from the scene XML keyed by the object's name, and Update consumes each list as
 * time passes. playMovie, pauseMovie and stopMovie dispatch MOVIE_START, MOVIE_PAUSE and MOVIE_END
 * through the object's own EventDispatcher. The handlers registered in Awake mute or resume other
 * sound and run the configured command lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Assets.Scripts.Engine;
using Assets.Scripts.Core;

/// <summary>
/// The required AudioSource is what configerAudioSource adjusts in Awake, before playMovie ever
/// gets a chance to add one.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MovieSprite : Sprite {

    Texture2D _cinematic_texture;
    
    /// <summary>
    /// Set from playMovie until stopMovie, or until a non-looping movie passes its end time; Update
    /// only advances the clock while it is set.
    /// </summary>
    bool _is_cenamatic_playing;
    MoveObjects _move_object;
    public bool _loop_movie;
    /// <summary>
    /// Whole-second marks at which Update calls pauseMovie; each is removed once it fires.
    /// </summary>
    List<float> _pause_time_list = new List<float>();
    float _start_time;
    float _time_elapsed;
    /// <summary>
    /// Together with started and completed, this gates the end dispatch in Update: it runs only
    /// when started is set and neither paused nor completed is set.
    /// </summary>
    bool _is_movie_paused;
    bool _is_movie_started;
    bool _is_movie_completed;
    HiddenObjectConfig _config;
    EventDispatcher _event_dispatcher;
    EventResponseExecutor _event_response_executor;
    CommandManager _command_manager;
    HUD _hud;
    SoundManager _sound_manager;
    ResolutionManager _resolution_manager;

    SceneInfoXMLReader _xml_reader = new SceneInfoXMLReader();
    List<MovieSubtitleStruct> _subtitle_list = new List<MovieSubtitleStruct>();
    List<float> _subtitle_start_time_list = new List<float>();
    /// <summary>
    /// -1 means no subtitle is on screen; otherwise it is the rounded time at which the current one
    /// closes.
    /// </summary>
    float _current_subtitle_end_time = -1;
    Hint _hint;
    VoiceOverText _voice_over_text;

    /// <summary>
    /// Frame name to texture; frames from the XML whose name has no entry here are never shown.
    /// </summary>
    Dictionary<string, Texture2D> _cinematics_list = new Dictionary<string, Texture2D>();
    List<float> _cinematics_start_time_list = new List<float>();
    CinematicsStruct _cinematics_info = new CinematicsStruct();
    String _movie_name;
    float _cinematics_end_time;
    public GameObject _deity_revive_effect_prefab;

    public Texture2D cinematic_texture {
        get {
            return _cinematic_texture;
        }
    }

    public bool is_cenamatic_playing
    {
        get { return _is_cenamatic_playing; }
    }

    public HiddenObjectConfig config {
        get {
            return _config;
        }
    }


    void Awake()
    {
        // Sprite.Awake sets the shader and applies _sprite_image before this class's own setup
        // runs.
        base.Awake();

        configerAudioSource();
       
        _config = new HiddenObjectConfig();
        _event_dispatcher = gameObject.GetComponent<EventDispatcher>();
        _command_manager = GameObject.Find("GameGlobals").GetComponent<CommandManager>();
        _event_response_executor = new EventResponseExecutor();
        _hud = GameObject.Find("GameGlobals").GetComponent<HUD>();
        _sound_manager = GameObject.Find("GameGlobals").GetComponent<SoundManager>();
        _hint = GameObject.Find("GameGlobals").GetComponent<Hint>();
        _voice_over_text = GameObject.Find("GameGlobals").GetComponent<VoiceOverText>();

        _resolution_manager = GameObject.Find("GameGlobals").GetComponent<ResolutionManager>();
        
        // Registering the three handlers also adds this object to the MouseInteractionModule.
        initMe();
    }


    private void initMe()
    {
        addEventListener(CUSTOM_EVENT.MOVIE_START, onMovieStart);
        addEventListener(CUSTOM_EVENT.MOVIE_PAUSE, onMoviePause);
        addEventListener(CUSTOM_EVENT.MOVIE_END,onMovieEnd);
    }

    void Start()
    {
        // Sprite.Start sets gameObject.name to _name, and the XML lookups below use that name as
        // the movie key.
        base.Start();
        // Read here, after SpriteManager has filled the config's responses. Times of zero are dropped.
        _pause_time_list = getPauseTimeList();
        applyCinematicTexture();
        _subtitle_list = _xml_reader.getSubtitlesOfMovie(gameObject.name);
        _subtitle_start_time_list = getStartTimeList(_subtitle_list);
        _cinematics_info = _xml_reader.getCinematicsOfMovie(gameObject.name);
        _cinematics_start_time_list = getCinematicsStartTimeList(_cinematics_info);
    }

    public void setCinematics(Dictionary<string,Texture2D> cinematics_list)
    {
        _cinematics_list = cinematics_list;
        // Only the first texture the dictionary yields becomes the initial frame, since the loop
        // breaks after one.
        foreach (Texture2D texture_2d in _cinematics_list.Values)
        {
            _cinematic_texture = texture_2d;
            break;
        }
        
        applyCinematicTexture();
    }

    public void applyCinematicTexture()
    {
        if (_cinematic_texture != null)
        {
            renderer.material.mainTexture = _cinematic_texture;
            int scale_multiplier = 2;
            // The scale is twice the texture size times the resolution ratios, with a flat y.
            // Example: a 640x480 texture with ratios 1 and 0.75 gives a scale of 1280, 0.01, 720.
            transform.localScale = new Vector3((float)_cinematic_texture.width / 1f * _resolution_manager.x_resolution_ration * scale_multiplier, 0.01f, (float)_cinematic_texture.height / 1f * _resolution_manager.y_resolution_ration * scale_multiplier);
        }
    }

    void setCinemeticTexture(Texture2D cinematic_frame)
    {
        renderer.material.mainTexture = cinematic_frame;
    }

    public void playMovie()
    {
        if (gameObject.GetComponent<AudioSource>() == null) {
            gameObject.AddComponent<AudioSource>();
        }

        // The start-of-play work (effect, first texture, audio) runs only when the movie is not
        // already playing, so calling this after a pause does not restart the sound.
        if (!_is_cenamatic_playing)
        {
            if (GameConstants.DEITY_CINEMATICS_NAME_LIST.DEITY_CINEMETICS_LIST.Contains(_name)) {
                playDeityReviveEffect();
            }

            
            if (_cinematic_texture != null)
            {
                renderer.material.mainTexture = _cinematic_texture;
            }
            
            _is_cenamatic_playing = true;
            playCinematicSound();
            
        }
        _start_time = Time.time;
        // MOVIE_START goes out only on the first play; later calls just clear the paused flag.
        if (!_is_movie_started)
        {
            _is_movie_started = true;
            BaseEvent evt = new BaseEvent(CUSTOM_EVENT.MOVIE_START.ToString());
           
            _event_dispatcher.DispatchEvent(evt);
        }
        _is_movie_paused = false;
    }

    public void pauseMovie()
    {
        // The clock keeps running after this call; the flag only holds back the end dispatch in
        // Update until playMovie clears it.
        _is_movie_paused = true;
        Hashtable args = new Hashtable();
        // Elapsed seconds are truncated to a whole number, and onMoviePause matches command times
        // against this value, so 3.7 seconds selects commands with time 3.
        args["pauseTime"] = (uint)_time_elapsed;
        BaseEvent evt = new BaseEvent(CUSTOM_EVENT.MOVIE_PAUSE.ToString(), args);
        _event_dispatcher.DispatchEvent(evt);
    }

    public void stopMovie()
    {
        // Does nothing unless the movie is playing. Setting _is_movie_completed keeps Update from
        // calling movieEnd and sending a second MOVIE_END.
        if (_is_cenamatic_playing)
        {
            if (_hud != null) { 
                _hud.showHud();
            }

            stopCinematicSound();
            _is_movie_paused = false;
            _is_movie_completed = true;
            _is_cenamatic_playing = false;
            BaseEvent evt = new BaseEvent(CUSTOM_EVENT.MOVIE_END.ToString());
            _event_dispatcher.DispatchEvent(evt);
        }
    }

    /// <summary>
    /// This is the natural end, reached from Update after the clock passes the end time; unlike
    /// stopMovie, it does not call stopCinematicSound.
    /// </summary>
    private void  movieEnd()
    {
        if (_hud != null)
        {
            _hud.showHud();
        }

        _is_movie_paused = false;
        _is_movie_completed = true;
        BaseEvent evt = new BaseEvent(CUSTOM_EVENT.MOVIE_END.ToString());
        _event_dispatcher.DispatchEvent(evt);

        // The object named cs_fort also raises the HUD's demo-complete flag.
        if (gameObject.name == "cs_fort") {
            _hud._show_demo_complete_screen = true;
        }
    }

    public void setLoopMovie(bool loop_mov)
    {
        _loop_movie = loop_mov;
    }

    void onMovieStart(BaseEvent evt)
    {
        _sound_manager.stopBackgroundSound();
        _sound_manager.stopAllSfxSounds();

        // Movies with no MOVIE_START responses still silence background and effect sounds.
        if (_config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.MOVIE_START))
        {
            List<ResponseObject> commands = _config._event_reponse_list[GameConstants.EVENT_ID.MOVIE_START];
            _command_manager.executeCommandList(commands, gameObject);
        }
    }

    // Handle Movie pause events

    void onMoviePause(BaseEvent evt)
    {
        if (_config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.MOVIE_PAUSE))
        {
            List<ResponseObject> commands = _config._event_reponse_list[GameConstants.EVENT_ID.MOVIE_PAUSE];
            List<ResponseObject> current_pause_commands = new List<ResponseObject>();
            // Only commands whose time equals the dispatched whole second run; when none match, an
            // empty list is still passed on.
            foreach (ResponseObject command in commands)
            {
                if (command.time == (uint)evt.arguments["pauseTime"])
                {
                    current_pause_commands.Add(command);
                }
            }

            _command_manager.executeCommandList(current_pause_commands, gameObject);
        }
    }

    void onMovieEnd(BaseEvent evt)
    {
        // Undoes what onMovieStart stopped and clears any subtitle still showing.
        _sound_manager.resumeBackgroundSound();
        _sound_manager.resumeAllSfxSounds();
        closeSubtitle();
        if (_config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.MOVIE_END))
        {
            List<ResponseObject> commands = _config._event_reponse_list[GameConstants.EVENT_ID.MOVIE_END];
            _command_manager.executeCommandList(commands, gameObject);
        }
    }

   

    void Update()
    {

        // The HUD is hidden on every frame while playing, so a showHud from elsewhere during
        // playback lasts only until the next frame.
        if (_is_cenamatic_playing)
        {
            if (_hud != null) { 
                _hud.hideHud();
            }

            _time_elapsed += Time.deltaTime;
            float current_pause_time = 0;
            foreach(float pauseTime in _pause_time_list){
                // The check is in whole seconds, so the first frame inside a mark's second fires
                // it; the matched value is then removed so later frames of that second do not fire
                // it again.
                if((int)_time_elapsed == pauseTime)
                {
                    pauseMovie();
                    current_pause_time = pauseTime;
                    break;
                }
            }
            // If nothing matched, current_pause_time stays 0, and because zeros are dropped from
            // the list, this removes nothing.
            _pause_time_list.Remove(current_pause_time);

            // Rounds to one decimal through a string round-trip, so 2.96 becomes 3.0 and start
            // times written to a tenth can match exactly.
            float time = float.Parse(_time_elapsed.ToString("0.#"));

            #region Update cinematics
            // This is an exact match on the rounded time, so a frame start time that no rounded
            // value equals is never applied. Each start time is removed once used.
            if (_cinematics_start_time_list.Contains(time))
            {
                CinematicsFrameStruct cinematic_frame = getCinematicFrameAtTime(time);
                // A frame name missing from _cinematics_list is skipped.
                if (cinematic_frame != null && _cinematics_list.ContainsKey(cinematic_frame._frame_name) && _cinematics_list[cinematic_frame._frame_name] != null)
                {
                    setCinemeticTexture(_cinematics_list[cinematic_frame._frame_name]);
                }
                _cinematics_start_time_list.Remove(time);
            }
            #endregion

            #region Update Subtitles
            // Unlike frames, subtitles use >= against the head of the list, so one skipped by
            // rounding still appears. Only the head is checked, so the list must be in ascending
            // order, and at most one subtitle is taken per frame.
            if (isSubTitleAtTime(time))
            {
                // Because duplicate start times were dropped, only the first subtitle at a given
                // start time is ever shown.
                MovieSubtitleStruct subtitle = getSubtitleAtTime(_subtitle_start_time_list[0]);
                if (subtitle != null)
                {
                    showSubtitle(subtitle._subtitle_text);
                }

                _current_subtitle_end_time = subtitle._end_time;
                _subtitle_start_time_list.Remove(_subtitle_start_time_list[0]);

            }

            // This runs after the show step, so a subtitle whose end time has already passed
            // closes in the same frame.
            if (time >= _current_subtitle_end_time && _current_subtitle_end_time != -1)
            {
                closeSubtitle();
                _current_subtitle_end_time = -1;
            }

            #endregion



            // Looping restores only the frame start times; consumed subtitles and pause marks are
            // not refilled.
            if (time >= _cinematics_info._cinematic_end_time)
            {
                if (_loop_movie)
                {
                    _cinematics_start_time_list = getCinematicsStartTimeList(_cinematics_info);
                    _time_elapsed = 0;
                }
                else
                {
                    // Clearing the flag sends the next Update into the else branch, which calls
                    // movieEnd once.
                    _is_cenamatic_playing=false;
                }
            }


        }
        else if (_is_movie_started && !_is_movie_paused && !_is_movie_completed)
        {
            movieEnd();
            _is_movie_completed = true;
        }

       
       // Both keys must go down on the same frame; the quad is then hidden and the movie stopped
       // through stopMovie.
       if (Input.GetKeyDown(KeyCode.S) && Input.GetKeyDown(KeyCode.T) && _is_visible && renderer.enabled)
       {
           renderer.enabled = false;
           stopMovie();
       }
    }

    #region Event Listeners

    void OnGUI()
    {
    }
    #endregion
    #region Custom


    private void configerAudioSource()
    {
        AudioSource audio_source = gameObject.GetComponent<AudioSource>();
        audio_source.playOnAwake=false;
        audio_source.minDistance = Config.AUDIO_SOURCE_MIN_DISTANCE;
        audio_source.maxDistance = Config.AUDIO_SOURCE_MAX_DISTANCE;
    }

    /// <summary>
    /// Works like Sprite.addEventListener, using the dispatcher this class fetches in its own
    /// Awake.
    /// </summary>
    public void addEventListener(CUSTOM_EVENT type, EventListenerDelegate listener)
    {
        _event_dispatcher.AddEventListener(type.ToString(), listener);
        GameObject.Find("GameGlobals").GetComponent<MouseInteractionModule>().addMouseInteractiveObject(gameObject);
    }
    public void removeEventListener(CUSTOM_EVENT type,EventListenerDelegate listener)
    {
        // Removing any one listener unregisters the whole object from the MouseInteractionModule,
        // even if other listeners remain.
        _event_dispatcher.removeEventListener(type.ToString(), listener);
        GameObject.Find("GameGlobals").GetComponent<MouseInteractionModule>().removeMouseInteractiveObject(gameObject);
    }

    List<float> getPauseTimeList()
    {
        List<float> pause_time_list = new List<float>();
        List<ResponseObject> pause_response_list = new List<ResponseObject>();
        
        if (config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.MOVIE_PAUSE))
        {
            pause_response_list = config._event_reponse_list[GameConstants.EVENT_ID.MOVIE_PAUSE];
        }

        foreach (ResponseObject response_obj in pause_response_list)
        {
            // Skipping zero times also makes the Remove(0) in Update a no-op.
            if (response_obj.time != 0)
            {
                pause_time_list.Add(response_obj.time);
            }
        }

        return pause_time_list;
    }

    List<float> getStartTimeList(List<MovieSubtitleStruct> subtitle_list)
    {
        List<float> start_time_list = new List<float>();
        foreach (MovieSubtitleStruct subtitle in subtitle_list)
        {
            // Keeps first-seen order and drops duplicate start times; isSubTitleAtTime relies on
            // that order.
            if (!start_time_list.Contains(subtitle._start_time))
            {
                start_time_list.Add(subtitle._start_time);
            }
        }
        return start_time_list;
    }

    bool isSubTitleAtTime(float time)
    {
        bool is_subtitle_at_time = false;
        if (_subtitle_start_time_list.Count > 0 &&  time >= _subtitle_start_time_list[0]) {
            is_subtitle_at_time = true;
        }
        return is_subtitle_at_time;
    }

    MovieSubtitleStruct getSubtitleAtTime(float start_time)
    {
        foreach (MovieSubtitleStruct subtitle in _subtitle_list)
        {
            // The first subtitle with that exact start time wins; returns null when none matches.
            if (subtitle._start_time == start_time)
            {
                return subtitle;
            }
        }

        return null;
    }

    void showSubtitle(string subtitle_text)
    {
        if (_voice_over_text != null) {
            _voice_over_text.showVoiceOver(subtitle_text);
        }
    }

    void closeSubtitle()
    {
        if(_voice_over_text != null){
            _voice_over_text.closeVoiceOver();
        }
    }

    List<float> getCinematicsStartTimeList(CinematicsStruct cinematics)
    {
        List<float> cinematics_start_time_list = new List<float>();
        foreach (CinematicsFrameStruct cinematics_frame in cinematics._cinematic_frames)
        {
            // The same duplicate removal applies to frame times, and Update removes each one as it
            // is applied.
            if(!cinematics_start_time_list.Contains(cinematics_frame._start_time))
            {
                cinematics_start_time_list.Add(cinematics_frame._start_time);
            }
        }

        return cinematics_start_time_list;
    }

    CinematicsFrameStruct getCinematicFrameAtTime(float start_time)
    {
        foreach (CinematicsFrameStruct cinematics_frame in _cinematics_info._cinematic_frames)
        {
            if (cinematics_frame._start_time == start_time)
            {
                return cinematics_frame;
            }
        }

        return null;
    }

    void playCinematicSound()
    {
        // The clip path is Videos/ plus the sprite name; when no clip loads, the movie still runs
        // without sound.
        AudioClip sound_clip = (AudioClip)Resources.Load("Videos/"+_name, typeof(AudioClip));
        if (sound_clip != null)
        {
            audio.clip = sound_clip;
           
            if(_sound_manager != null){
                // Uses the sound manager's music volume, or full volume when there is no manager.
                gameObject.GetComponent<AudioSource>().volume = _sound_manager.music_volume;
            }else{
                gameObject.GetComponent<AudioSource>().volume = 1;
            }
            
            audio.Play();
        }
    }

    void stopCinematicSound()  {
        audio.Stop();
    }

    void playDeityReviveEffect()
    {
        // Loads the prefab into the public field on every call and spawns it at the prefab's own
        // position and rotation.
        _deity_revive_effect_prefab = (GameObject)Resources.Load("Prefabs/DeityReviveEffect");
        GameObject deity_revive_effect = (GameObject)Instantiate(_deity_revive_effect_prefab, _deity_revive_effect_prefab.transform.position, _deity_revive_effect_prefab.transform.rotation);
        // Only x and z are multiplied by the resolution ratios; y keeps the prefab's scale.
        deity_revive_effect.transform.localScale = new Vector3(deity_revive_effect.transform.localScale.x * _resolution_manager.x_resolution_ration, deity_revive_effect.transform.localScale.y, deity_revive_effect.transform.localScale.z * _resolution_manager.y_resolution_ration);
    }

    /// <summary>
    /// Forces _is_cenamatic_playing off so playMovie redoes the start path for the new name, after
    /// subtitle and frame timing are reloaded. Pause marks and the started and completed flags are
    /// left as they are, so MOVIE_START is not sent again after the first play.
    /// </summary>
    public void playCinemeticsForTesting(string name) {
        _name = name;
        _is_cenamatic_playing = false;

        _subtitle_list = _xml_reader.getSubtitlesOfMovie(name);
        _subtitle_start_time_list = getStartTimeList(_subtitle_list);

        _cinematics_info = _xml_reader.getCinematicsOfMovie(name);
        _cinematics_start_time_list = getCinematicsStartTimeList(_cinematics_info);

        _time_elapsed = 0f;

        playMovie();
    }
    #endregion
}
