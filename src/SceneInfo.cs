using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Some collections are arrays and others Lists; only the Lists can change length without being
/// replaced.
/// </summary>
public struct SceneInfo
{
    // scene name
    public string _scene_name;

    // display_name id
    public uint _scene_display_name_id;

    // is scene loaded
    public bool _is_loaded;

    public string _anim_file_name;

	// list of all the library files
	public string[] _library;

    //Scene Objects
    public SceneObject[] _scene_objects;
    
	//Hidden Objects
    public HiddenObjectStruct[] _hidden_objects;
    
	//Movie Objects
    public List<MovieObjectStruct> _movie_objects;
    
	public List<ButtonObjectStruct> _button_objects;
    
	public LayerStruct[] _layer_list;

    public List<QuestStruct> _quest_list;

    public List<DilogueBoxStruct> _dialogue_box_list;
	
	/// <summary>
	/// A single struct whose dictionary holds at most one sound per event id.
	/// </summary>
	public EventSoundStruct _sounds;

    public List<MiniGameStruct> _mini_games_list;

    public List<AnimationDataStruct> _animation_data;

    public List<LoopingSoundListStruct> _sounds_playing_in_loop;

    public List<LoopingAnimationStruct> _animations_playing_in_loop;

    // to track the state of the scene between sessions
    public SceneState _scene_state;
}
