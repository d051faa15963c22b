/*
 * Plays background music and sound effects, loading every clip by name from Resources/Sounds.
 * Background music runs on one shared AudioSource whose volume Update moves a step each frame,
 * driven by two fade flags that the play, resume and stop methods set. Effects play either on the
 * sprite that asked for them or on temporary sphere objects, and are tracked by sound name so that
 * stopSound, stopAllSfxSounds and resumeAllSfxSounds can reach them. Loops started by a sprite are
 * written to the current scene's XML with the sprite id, and that record is removed when the loop
 * is stopped. Start begins the background clip named in the scene info.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    SceneManager _scene_manager;
    ProfileManager _profile_manager;
    SceneXMLWriter _xml_writer;
    SceneInfoXMLReader _xml_reader;

    /// <summary>
    /// Assigned in Start, not Awake, so a background call made before Start reaches a null source.
    /// </summary>
    AudioSource _bg_audio_source;
    /// <summary>
    /// Maps an event to a sound resource name; only the CLICK entry is read here, by
    /// playClickSound.
    /// </summary>
    Dictionary<GameConstants.EVENT_ID, string> _event_sound_list = new Dictionary<GameConstants.EVENT_ID, string>();
    /// <summary>
    /// One entry per sound name: a second play of the same name replaces the object, so only the
    /// latest one can be stopped; a looping sound object it replaces is released.
    /// </summary>
    Dictionary<string, GameObject> _playing_sound_list = new Dictionary<string, GameObject>();

    /// <summary>
    /// The level the background fade-in climbs to, and the level setMusicVolume applies directly.
    /// </summary>
    float _music_volume = 1.0f;
    /// <summary>
    /// Copied into each new effect AudioSource when it is created, and used again by
    /// resumeAllSfxSounds; changing it leaves sources that already exist untouched.
    /// </summary>
    float _sound_effect_volume = 1.0f;

    AudioListener _audio_listener;
    /// <summary>
    /// Update checks fade-in first, so when both flags are set only the fade-in advances.
    /// </summary>
    bool _fade_in_bg_sound = false;
    bool _fade_out_bg_sound = false;

    /// <summary>
    /// Set from the scene info in Start and whenever playBackgroundSound loads a clip; a failed
    /// load keeps the previous name.
    /// </summary>
    public string _current_bg_sound_name;
    /// <summary>
    /// When set, fades hold still, setMusicVolume does not reach the source, and new effect sources
    /// start muted.
    /// </summary>
    bool _is_music_player_on = false;

    public float music_volume
    {
        get { return _music_volume; }
    }

    // Use this for initialization
    void Awake()
    {
        // SceneManager supplies the scene name under which looping sounds are saved to and removed
        // from the XML.
        _scene_manager = GameObject.Find("GameGlobals").GetComponent<SceneManager>();
        _profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
        _xml_writer = new SceneXMLWriter();
        _xml_reader = new SceneInfoXMLReader();
    }

    void Start()
    {
        _bg_audio_source = GameObject.Find("BgSoundPlayer").GetComponent<AudioSource>();
        _audio_listener = GameObject.Find("AudioListener").GetComponent<AudioListener>();

        // With a missing or empty name the background stays silent and _current_bg_sound_name
        // keeps its value.
        string bg_sound = _xml_reader.getCurrentBgSound();
        if (bg_sound != null && bg_sound != String.Empty)
        {
            _current_bg_sound_name = bg_sound;
            playBackgroundSound(bg_sound);
        }

        checkIsMusicPlayerOn();
    }

    void Update()
    {
        if (_fade_in_bg_sound)
        {
            fadeInBgSound();
        }
        else if (_fade_out_bg_sound)
        {
            fadeOutBgSound();
        }
    }

    public void playBackgroundSound(string sound_name)
    {
        // Asking again for the clip that is already playing neither reloads nor restarts it; it
        // only cancels a fade-out and fades back in.
        if (_bg_audio_source.isPlaying && sound_name == _current_bg_sound_name)
        {
            _fade_out_bg_sound = false;
            _fade_in_bg_sound = true;
            return;
        }

        // If the clip fails to load, the source, the name and both flags stay as they were.
        AudioClip clip = (AudioClip)Resources.Load("Sounds/" + sound_name, typeof(AudioClip));

        if (clip != null)
        {
            _current_bg_sound_name = sound_name;
            _bg_audio_source.audio.clip = clip;
            // Play starts at the source's current volume, and the fade-in then raises it each
            // frame toward _music_volume.
            _bg_audio_source.Play();
            _fade_out_bg_sound = false;
            _fade_in_bg_sound = true;
        }
    }

    public void resumeBackgroundSound()
    {
        // When no clip is loaded nothing starts, but the fade-in flag is still raised.
        if (_bg_audio_source.audio.clip != null)
        {
            if (!_bg_audio_source.isPlaying)
            {
                _bg_audio_source.Play();
            }
        }

        _fade_out_bg_sound = false;
        _fade_in_bg_sound = true;
    }

    public void stopBackgroundSound()
    {
        _bg_audio_source.Stop();
        // Stop silences the clip at once. The fade-out flag is raised only when no fade-in is
        // running, so a fade-in in progress keeps climbing.
        if (!_fade_in_bg_sound)
        {
            _fade_out_bg_sound = true;
        }
    }

    /// <summary>
    /// Mutes instead of stopping: each playing tracked effect keeps running at volume 0, which lets
    /// resumeAllSfxSounds bring it back. Entries whose object is gone or has no AudioSource are
    /// skipped.
    /// </summary>
    public void stopAllSfxSounds()
    {
        foreach (GameObject go in _playing_sound_list.Values)
        {
            if (go != null)
            {
                if (go.GetComponent<AudioSource>() != null)
                {
                    if (go.GetComponent<AudioSource>().isPlaying)
                    {
                        go.GetComponent<AudioSource>().volume = 0.0f;
                    }
                }
            }
        }
    }

    public void resumeAllSfxSounds()
    {
        foreach (GameObject go in _playing_sound_list.Values)
        {
            if (go != null)
            {
                if (go.GetComponent<AudioSource>() != null)
                {
                    if (go.GetComponent<AudioSource>().isPlaying)
                    {
                        // Under the music player flag this mutes the first playing effect it finds
                        // and returns right away, without visiting later entries.
                        if (_is_music_player_on)
                        {
                            go.GetComponent<AudioSource>().volume = 0.0f;
                            return;
                        }
                        else
                        {
                            go.GetComponent<AudioSource>().volume = _sound_effect_volume;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A dispatcher, when given, is read as a Sprite. A movie sprite gets a separate sound object;
    /// any other sprite plays the clip itself, and the sprite is what gets stored. With no
    /// dispatcher the new sound object is not stored, so stopSound and the mute and resume methods
    /// do not reach it.
    /// </summary>
    public void playSound(string sound_name, bool loop_sound, GameObject command_dispatcher)
    {
        GameObject go = command_dispatcher;
        if (command_dispatcher != null)
        {
            Sprite sprite_script = command_dispatcher.GetComponent<Sprite>();

            if (sprite_script._is_movie)
            {
                go = playSoundWithNewObject(sound_name, loop_sound);
            }
            else
            {
                sprite_script.playSound(sound_name, loop_sound);
            }

            if (loop_sound)
            {
                // The loop is recorded in the scene XML under the dispatcher's sprite id before
                // the name list is updated.
                saveSoundPlayingInLoop(sound_name, sprite_script._id);
            }

            if (!_playing_sound_list.ContainsKey(sound_name))
            {
                _playing_sound_list.Add(sound_name, go);
            }
            else
            {
                // A loop on a sound object of its own that is replaced here could no longer be
                // stopped or muted, so it is released.
                GameObject replaced = _playing_sound_list[sound_name];
                if (replaced != null && replaced.GetComponent<Sprite>() == null && replaced.audio != null && replaced.audio.loop)
                {
                    Destroy(replaced);
                }
                _playing_sound_list[sound_name] = go;
            }
        }
        else
        {
            playSoundWithNewObject(sound_name, loop_sound);
        }
    }

    /// <summary>
    /// Leaves _playing_sound_list alone; only playSound's movie path stores the returned object.
    /// </summary>
    GameObject playSoundWithNewObject(string sound_name, Boolean loop_sound)
    {
        // A sphere primitive is used as the sound container and is created even when the clip
        // fails to load. It is released once its sound is done: at once with no clip, after the
        // clip unless it loops, and a loop when stopSound stops it.
        GameObject container_sound = GameObject.CreatePrimitive(PrimitiveType.Sphere);

        AudioClip clip = (AudioClip)Resources.Load("Sounds/" + sound_name, typeof(AudioClip));

        if (clip != null)
        {
            if (container_sound.GetComponent<AudioSource>() == null)
            {
                configerAudioSource(container_sound);
            }
            container_sound.audio.clip = clip;
            container_sound.audio.loop = loop_sound;
            container_sound.audio.Play();
        }
        if (clip == null || !loop_sound)
        {
            // Example: a 2.5 s one-shot clip is released 2.5 s after it starts, while a looping
            // clip gets no timer.
            Destroy(container_sound, clip == null ? 0f : clip.length);
        }

        return container_sound;
    }

    public void stopSound(string sound_name)
    {
        if (_playing_sound_list.ContainsKey(sound_name))
        {
            // The stored object can be a destroyed one after a scene change; clearSoundManager
            // empties the list to avoid that. A sound object of its own, not a sprite, is
            // released once stopped, and one already released is skipped.
            GameObject container_sound = _playing_sound_list[sound_name];
            if (container_sound != null)
            {
                container_sound.audio.Stop();
                if (container_sound.GetComponent<Sprite>() == null)
                {
                    Destroy(container_sound);
                }
            }

            // The XML loop record is removed whenever the name is listed, whether or not its
            // object still existed.
            removeSoundPlayingInLoop(sound_name);
        }
    }

    /// <summary>
    /// Does nothing when no CLICK sound is mapped or the clip fails to load. Each click gets its
    /// own object, so overlapping clicks each play in full.
    /// </summary>
    public void playClickSound()
    {
        if (_event_sound_list.ContainsKey(GameConstants.EVENT_ID.CLICK))
        {
            string sound_name = _event_sound_list[GameConstants.EVENT_ID.CLICK];

            AudioClip clip = (AudioClip)Resources.Load("Sounds/" + sound_name, typeof(AudioClip));

            if (clip != null)
            {
                // Every click creates a new object, released once the clip has played.
                GameObject container_sound = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                if (container_sound.GetComponent<AudioSource>() == null)
                {
                    configerAudioSource(container_sound);
                }
                container_sound.audio.PlayOneShot(clip);
                Destroy(container_sound, clip.length);
            }
        }
    }

    /// <summary>
    /// Returns the live dictionary, so changes a caller makes are seen by playClickSound.
    /// </summary>
    public Dictionary<GameConstants.EVENT_ID, String> getEventSoundList()
    {
        return _event_sound_list;
    }

    public void setEventSoundList(Dictionary<GameConstants.EVENT_ID, string> event_sound_list)
    {
        // Keeps the caller's dictionary by reference instead of copying it.
        _event_sound_list = event_sound_list;
    }

    public void setMusicVolume(float volume)
    {
        // The value is stored even when the music player flag keeps it off the source, and it
        // becomes the new target of any fade-in that is running.
        _music_volume = volume;

        if (_is_music_player_on)
        {
            return;
        }

        _bg_audio_source.volume = _music_volume;
    }

    public void setSoundEffectVolume(float sound_effect_volume)
    {
        _sound_effect_volume = sound_effect_volume;
    }

    public void playSfxVolumeChangeSound()
    {
        playSoundWithNewObject("wind_chime", false);
    }

    /// <summary>
    /// Skipped while the scene manager reports no scene name, so such a loop is not recorded.
    /// </summary>
    void saveSoundPlayingInLoop(string sound_name, uint id)
    {
        if (_scene_manager.getCurrentSceneName() != null)
        {
            _xml_writer.saveSoundPlayingInLoop(sound_name, id, _scene_manager.getCurrentSceneName());
        }
    }

    void removeSoundPlayingInLoop(string sound_name)
    {
        if (_scene_manager.getCurrentSceneName() != null)
        {
            _xml_writer.removeSoundPlayingInLoop(sound_name, _scene_manager.getCurrentSceneName());
        }
    }

    /// <summary>
    /// Adds a new AudioSource on every call, which is why callers first check for an existing one.
    /// The volume is fixed at creation: 0 under the music player flag, otherwise the current effect
    /// volume.
    /// </summary>
    public void configerAudioSource(GameObject audio_object)
    {
        AudioSource audio_source = audio_object.AddComponent<AudioSource>();

        audio_source.minDistance = Config.AUDIO_SOURCE_MIN_DISTANCE;
        audio_source.maxDistance = Config.AUDIO_SOURCE_MAX_DISTANCE;

        if (_is_music_player_on)
        {
            audio_source.volume = 0.0f;
            return;
        }

        audio_source.volume = _sound_effect_volume;
    }

    /// <summary>
    /// Only forgets the tracked objects: they are neither stopped nor destroyed, and their XML loop
    /// records stay.
    /// </summary>
    public void clearSoundManager()
    {
        _playing_sound_list.Clear();
    }

    /// <summary>
    /// Sets the flag and takes the first step at once instead of waiting for the next Update.
    /// </summary>
    void startFadeInBgSound()
    {
        _fade_in_bg_sound = true;
        fadeInBgSound();
    }

    void startFadeOutBgSound()
    {
        _fade_out_bg_sound = true;
        fadeOutBgSound();
    }

    /// <summary>
    /// Each step adds the frame time, so going from 0 to 1 takes about one second; at 60 frames per
    /// second a step adds about 0.017. The flag clears on the first frame that finds the volume at
    /// or above the target, which can pass the target by up to one step. Under the music player
    /// flag the fade waits with its flag still set.
    /// </summary>
    void fadeInBgSound()
    {
        if (_is_music_player_on)
        {
            return;
        }

        if (_bg_audio_source.volume < _music_volume)
        {
            _bg_audio_source.volume += Time.deltaTime;
        }
        else
        {
            _fade_in_bg_sound = false;
        }
    }

    /// <summary>
    /// Works like the fade-in in reverse: it lowers the volume by the frame time until it reaches 0
    /// and then clears the flag, leaving the clip itself playing.
    /// </summary>
    void fadeOutBgSound()
    {
        if (_is_music_player_on)
        {
            return;
        }

        if (_bg_audio_source.volume > 0.0f)
        {
            _bg_audio_source.volume -= Time.deltaTime;
        }
        else
        {
            _fade_out_bg_sound = false;
        }
    }

    /// <summary>
    /// pause is false when the application resumes, so the music player state is checked again only
    /// on resume.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            checkIsMusicPlayerOn();
        }
    }

    void checkIsMusicPlayerOn()
    {
    }
}
