/*
 * Rebuilds a saved scene from the description that SceneInfoXMLReader returns, driving the global
 * managers found on the GameGlobals object. loadSavedScene parses the description, then
 * createScene does the work: it advances the depth counter once per saved object and recreates
 * sprites, video sprites, buttons and dialogue boxes. After those it restores quests, event
 * sounds, mini games, inventory, per-sprite animation data, looping sounds and animations, and
 * finally the command queue. loadSceneData then gives library sprite sheets and layers to the
 * level editor, but only when its "Place Objects" object exists. Awake must run before any load,
 * since it resolves every manager reference; restoreQuestStarted is a separate public step run
 * later.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
/// <summary>
/// Keeps the parsed SceneInfo and the manager references between calls, so loadSavedScene,
/// loadSceneData and restoreQuestStarted all work on the most recently loaded scene.
/// </summary>
public class LoadScene : MonoBehaviour
{
    /// <summary>
    /// Set by loadSavedScene to the name it was given; being public, Unity also shows and
    /// serializes it in the Inspector.
    /// </summary>
    public string _scene_name = string.Empty;
    /// <summary>
    /// Of these prefabs, _load_all_sprite_prefab is instantiated in the shown code, once per
    /// library entry in loadSceneData.
    /// </summary>
    public GameObject _load_all_sprite_prefab, _json_reader_prefab, _sprite_loader_prefab, _scene_info_xml_reader_prefab;
    SpriteManager _sprite_manager;
    DepthManager _depth_manager;
    QuestManager _quest_manager;
    SceneManager _scene_manger;
    DialogueManager _dialogue_manager;
    AnimManager _anim_manager;
    LayerManager _layer_manager;
    SoundManager _sound_manager;
    CommandManager _command_manager;
    AnimationEditor _animation_editor;
    MiniGameManager _mini_game_manager;
    Inventory _inventory;
    LitJson.JsonReader _json_reader;
    SpriteLoader _sprite_loader = new SpriteLoader();
    /// <summary>
    /// These three arrays are parallel: index i belongs to _scene_info._library[i]. loadSavedScene
    /// allocates them and only loadSceneData fills them, so in the game they keep their null
    /// entries.
    /// </summary>
    LitJson.JsonReader[] _scene_json_reader;
    SpriteLoader[] _scene_sprite_loader;
    LoadAllSprites[] _load_all_sprites;
    PlaceObjects _place_objects;
    SceneInfoXMLReader _scene_info_xml_reader;
    SceneXMLWriter _scene_xml_writer;
    /// <summary>
    /// The description parsed by the last loadSavedScene call; createScene and loadSceneData read
    /// from it.
    /// </summary>
    private SceneInfo _scene_info;
    private int _scene_objects_count = -1, _hiddent_objects_count = -1, _movie_objects_count = -1, _button_objects_count = -1, _dialogue_box_count = -1;
    bool _is_scene_loading;
    /// <summary>
    /// Each manager must be a component on the one object named "GameGlobals". GameObject.Find
    /// returns null when no such object is active, and the next GetComponent call would then throw.
    /// </summary>
    void Awake()
    {
        _sprite_manager = GameObject.Find("GameGlobals").GetComponent<SpriteManager>();
        _depth_manager = GameObject.Find("GameGlobals").GetComponent<DepthManager>();
        _quest_manager = GameObject.Find("GameGlobals").GetComponent<QuestManager>();
        _scene_manger = GameObject.Find("GameGlobals").GetComponent<SceneManager>();
        _dialogue_manager = GameObject.Find("GameGlobals").GetComponent<DialogueManager>();
        _anim_manager = GameObject.Find("GameGlobals").GetComponent<AnimManager>();
        _sound_manager = GameObject.Find("GameGlobals").GetComponent<SoundManager>();
        _command_manager = GameObject.Find("GameGlobals").GetComponent<CommandManager>();
        _mini_game_manager = GameObject.Find("GameGlobals").GetComponent<MiniGameManager>();
        _inventory = GameObject.Find("GameGlobals").GetComponent<Inventory>();
        // This same reader instance later supplies the inventory list, the command queue and the
        // player data. All of these are read through the object created here.
        _scene_info_xml_reader = new SceneInfoXMLReader();
        _scene_xml_writer = new SceneXMLWriter();
    }
    void Update()
    {
    }
    /// <summary>
    /// Reads the saved scene description, rebuilds every object in it and returns the parsed info.
    /// The per-library arrays are sized to the library count; in the level editor, loadSceneData
    /// fills the JSON readers and sprite-sheet loaders once the objects exist.
    /// </summary>
    public SceneInfo loadSavedScene(string scene_name)
    {
        _scene_name = scene_name;
        // Parsing happens first because the library count sizes the arrays below.
        _scene_info = _scene_info_xml_reader.getSceneInfo(_scene_name);
        _scene_json_reader = new LitJson.JsonReader[_scene_info._library.Length];
        _scene_sprite_loader = new SpriteLoader[_scene_info._library.Length];
        _load_all_sprites = new LoadAllSprites[_scene_info._library.Length];
        // createScene must come before loadSceneData, because layers are filled from the sprites
        // that createScene registers with SpriteManager.
        createScene(_scene_name);
        loadSceneData();
        return _scene_info;
    }
    /// <summary>
    /// In the level editor, gives the loaded scene back what it is edited with: each sprite sheet of
    /// its library to the Place Objects palette, and its layers, each holding the sprites whose
    /// depths it spans. The game has no "Place Objects" and skips this.
    /// </summary>
    void loadSceneData()
    {
        // GameObject.Find gives null when the object is absent, and the early return then leaves
        // the per-library arrays unfilled.
        GameObject place_objects = GameObject.Find("Place Objects");
        if (place_objects == null)
        {
            return;
        }
        _place_objects = place_objects.GetComponent<PlaceObjects>();
        // Whenever "Place Objects" exists, this assumes a "ToolsGlobals" object holding a
        // LayerManager is there too.
        _layer_manager = GameObject.Find("ToolsGlobals").GetComponent<LayerManager>();
        _place_objects._scene_display_name_id = _scene_info._scene_display_name_id;
        for (int i = 0; i < _scene_info._library.Length; i++)
        {
            // For a library entry named Forest, this reads streamingAssetsPath + "/Json
            // Files/Forest.json"; File.ReadAllText throws if that file is missing.
            string json = File.ReadAllText(Application.streamingAssetsPath + "/Json Files/" + _scene_info._library[i] + ".json");
            _scene_json_reader[i] = new LitJson.JsonReader(json);
            _load_all_sprites[i] = ((GameObject)Instantiate(_load_all_sprite_prefab)).GetComponent<LoadAllSprites>();
            // The same text is parsed twice: once as a streaming JsonReader and once as a JsonData
            // tree from JsonMapper.ToObject.
            _load_all_sprites[i].loadSpriteSheet(_scene_info._library[i], _scene_json_reader[i], LitJson.JsonMapper.ToObject(json));
        }
        foreach (LayerStruct layer_info in _scene_info._layer_list)
        {
            _layer_manager.addLayer(layer_info._layer_no);
            Layer layer = _layer_manager.getLayer(layer_info._layer_no);
            layer.setMinDepth(layer_info._min_depth);
            layer.setMaxDepth(layer_info._max_depth);
            layer._is_locked = layer_info._is_locked;
            // Every registered sprite is checked against every layer, so the work grows as layers
            // times sprites.
            foreach (GameObject sprite in _sprite_manager.getSpriteList().Values)
            {
                Sprite sprite_script = sprite.GetComponent<Sprite>();
                // Both bounds are inclusive. For a layer spanning 10 to 19, sprites at depth 10
                // and 19 join it and one at 20 does not. With overlapping ranges a sprite joins
                // each matching layer, and its layer number ends up as the last match in list
                // order.
                if (sprite_script.getDepth() >= layer_info._min_depth && sprite_script.getDepth() <= layer_info._max_depth)
                {
                    layer.addSprite(sprite);
                    sprite_script.setLayerNoOfSprite(layer_info._layer_no);
                }
            }
        }
        // This runs once, after every layer has its lock flag, so the update sees all of them.
        _layer_manager.updateLockStatusOfLayers();
    }
    private void createScene(string scene_name)
    {
        // Before any object is created, the depth counter is advanced once for every saved object,
        // including those inside dialogue boxes. For example, 3 scene objects, 2 hidden objects
        // and one dialogue box holding 2 buttons give 7 increments. Each object is then created
        // with its own saved depth.
        foreach (SceneObject scene_info in _scene_info._scene_objects)
        {
            _depth_manager.increaseDepth();
        }
        foreach (HiddenObjectStruct hidden_info in _scene_info._hidden_objects)
        {
            _depth_manager.increaseDepth();
        }
        foreach (MovieObjectStruct movie_info in _scene_info._movie_objects)
        {
            _depth_manager.increaseDepth();
        }
        foreach (ButtonObjectStruct button_object_info in _scene_info._button_objects)
        {
            _depth_manager.increaseDepth();
        }
        foreach (DilogueBoxStruct dialogue_info in _scene_info._dialogue_box_list)
        {
            foreach (SceneObject scene_info in dialogue_info._scene_object_list)
            {
                _depth_manager.increaseDepth();
            }
            foreach (HiddenObjectStruct hidden_info in dialogue_info._hidden_object_list)
            {
                _depth_manager.increaseDepth();
            }
            foreach (MovieObjectStruct movie_info in dialogue_info._movie_object_list)
            {
                _depth_manager.increaseDepth();
            }
            foreach (ButtonObjectStruct button_info in dialogue_info._button_object_list)
            {
                _depth_manager.increaseDepth();
            }
        }
        foreach (SceneObject scene_info in _scene_info._scene_objects)
        {
            // No texture or frames come from the description: plain sprites get a null texture and
            // animated ones an empty frame dictionary. Plain scene objects pass null for the last
            // three arguments, which hidden objects fill with state, responses and icon.
            Texture2D texture = null;
            Dictionary<string, List<Texture2D>> frames;
            GameObject scene_object;
            if (scene_info._is_animated == true)
            {
                texture = null;
                frames = new Dictionary<string, List<Texture2D>>();
                scene_object = _sprite_manager.createAnimSprite(scene_info._name, scene_info._position, scene_info._depth, scene_info._id, scene_info._display_name_id, Quaternion.Euler(scene_info._rotation), texture, frames, scene_info._is_animated, scene_info._loop_animation, scene_info._is_visible, null, null, null);
            }
            else
            {
                scene_object = _sprite_manager.createSprite(scene_info._name, scene_info._position, scene_info._depth, scene_info._id, scene_info._display_name_id, Quaternion.Euler(scene_info._rotation), texture, scene_info._is_animated, scene_info._is_visible, null, null, null);
            }
        }
        foreach (HiddenObjectStruct hidden_info in _scene_info._hidden_objects)
        {
            Texture2D texture = null;
            Dictionary<string, List<Texture2D>> frames;
            GameObject hidden_object;
            if (hidden_info._is_animated == true)
            {
                texture = null;
                frames = new Dictionary<string, List<Texture2D>>();
                // The icon is looked up by item name under Resources/Inventory Icons.
                // Resources.Load returns null when no asset matches, so the sprite then gets a
                // null icon.
                Texture inventory_icon = (Texture)Resources.Load("Inventory Icons/" + hidden_info._inventory_item_name);
                hidden_object = _sprite_manager.createAnimSprite(hidden_info._name, hidden_info._position, hidden_info._depth, hidden_info._id, hidden_info._display_name_id, Quaternion.Euler(hidden_info._rotation), texture, frames, hidden_info._is_animated, hidden_info._loop_animation, hidden_info._is_visible, hidden_info._ho_state, hidden_info._event_response_list, inventory_icon);
            }
            else
            {
                Texture inventory_icon = (Texture)Resources.Load("Inventory Icons/" + hidden_info._inventory_item_name);
                hidden_object = _sprite_manager.createSprite(hidden_info._name, hidden_info._position, hidden_info._depth, hidden_info._id, hidden_info._display_name_id, Quaternion.Euler(hidden_info._rotation), texture, hidden_info._is_animated, hidden_info._is_visible, hidden_info._ho_state, hidden_info._event_response_list, inventory_icon);
            }
        }
        foreach (MovieObjectStruct movie_info in _scene_info._movie_objects)
        {
            _sprite_manager.createVideoSprite(movie_info._name, movie_info._position, movie_info._depth, movie_info._id, movie_info._display_name_id, Quaternion.Euler(movie_info._rotation), movie_info._is_mov, movie_info._loop_movie, movie_info._is_visible, movie_info._ho_state, movie_info._event_response_list);
        }
        foreach (ButtonObjectStruct button_object_info in _scene_info._button_objects)
        {
            _sprite_manager.createButtonSprite(button_object_info._name, button_object_info._position, button_object_info._depth, button_object_info._id, button_object_info._display_name_id, button_object_info._tool_tip_msg_id, Quaternion.Euler(button_object_info._rotation), button_object_info._base_position, button_object_info._button_base_scale, button_object_info._is_visible, button_object_info._event_response_list);
        }
        foreach (DilogueBoxStruct dialogue_object_info in _scene_info._dialogue_box_list)
        {
            // The box is created first so that each object built below can be attached to it with
            // addSprite.
            DialogueBox dialogue_object = _dialogue_manager.addDialogue(dialogue_object_info._dialogue_id);
            foreach (SceneObject scene_info in dialogue_object_info._scene_object_list)
            {
                Texture2D texture = null;
                Dictionary<string, List<Texture2D>> frames;
                GameObject scene_object;
                if (scene_info._is_animated == true)
                {
                    texture = null;
                    frames = new Dictionary<string, List<Texture2D>>();
                    scene_object = _sprite_manager.createAnimSprite(scene_info._name, scene_info._position, scene_info._depth, scene_info._id, scene_info._display_name_id, Quaternion.Euler(scene_info._rotation), texture, frames, scene_info._is_animated, scene_info._loop_animation, scene_info._is_visible, null, null, null);
                }
                else
                {
                    scene_object = _sprite_manager.createSprite(scene_info._name, scene_info._position, scene_info._depth, scene_info._id, scene_info._display_name_id, Quaternion.Euler(scene_info._rotation), texture, scene_info._is_animated, scene_info._is_visible, null, null, null);
                }
                dialogue_object.addSprite(scene_object);
            }
            foreach (HiddenObjectStruct hidden_info in dialogue_object_info._hidden_object_list)
            {
                Texture2D texture = null;
                Dictionary<string, List<Texture2D>> frames;
                GameObject hidden_object;
                if (hidden_info._is_animated == true)
                {
                    texture = null;
                    frames = new Dictionary<string, List<Texture2D>>();
                    Texture inventory_icon = (Texture)Resources.Load("Inventory Icons/" + hidden_info._inventory_item_name);
                    hidden_object = _sprite_manager.createAnimSprite(hidden_info._name, hidden_info._position, hidden_info._depth, hidden_info._id, hidden_info._display_name_id, Quaternion.Euler(hidden_info._rotation), texture, frames, hidden_info._is_animated, hidden_info._loop_animation, hidden_info._is_visible, hidden_info._ho_state, hidden_info._event_response_list, inventory_icon);
                }
                else
                {
                    Texture inventory_icon = (Texture)Resources.Load("Inventory Icons/" + hidden_info._inventory_item_name);
                    hidden_object = _sprite_manager.createSprite(hidden_info._name, hidden_info._position, hidden_info._depth, hidden_info._id, hidden_info._display_name_id, Quaternion.Euler(hidden_info._rotation), texture, hidden_info._is_animated, hidden_info._is_visible, hidden_info._ho_state, hidden_info._event_response_list, inventory_icon);
                }
                dialogue_object.addSprite(hidden_object);
            }
            foreach (ButtonObjectStruct button_object in dialogue_object_info._button_object_list)
            {
                GameObject button_sprite = _sprite_manager.createButtonSprite(button_object._name, button_object._position, button_object._depth, button_object._id, button_object._display_name_id, button_object._tool_tip_msg_id, Quaternion.Euler(button_object._rotation), button_object._base_position, button_object._button_base_scale, button_object._is_visible, button_object._event_response_list);
                dialogue_object.addSprite(button_sprite);
            }
            // Inside a dialogue box, movies come after buttons, while at the top level they come
            // before buttons. Only a non-null result is attached.
            foreach (MovieObjectStruct movie_info in dialogue_object_info._movie_object_list)
            {
                GameObject movie_object = null;
                movie_object = _sprite_manager.createVideoSprite(movie_info._name, movie_info._position, movie_info._depth, movie_info._id, movie_info._display_name_id, Quaternion.Euler(movie_info._rotation), movie_info._is_mov, movie_info._loop_movie, movie_info._is_visible, movie_info._ho_state, movie_info._event_response_list);
                if (movie_object != null)
                {
                    dialogue_object.addSprite(movie_object);
                }
            }
            // Both depth calls come after every child has been added, so they act on the complete
            // box.
            _dialogue_manager.chanageDepthOfTheDialogueBgHitToLowest(dialogue_object_info._dialogue_id);
            _dialogue_manager.setDialogueDepth(dialogue_object_info._dialogue_id);
        }
        // These are the quests in the scene description. Quests saved in the player data are added
        // separately by restoreQuestStarted.
        foreach (QuestStruct quest_info in _scene_info._quest_list)
        {
            _quest_manager.addQuest(quest_info._quest_type, quest_info._current_state, quest_info._quest_id, quest_info._next_quest_id, quest_info._quest_item_id_list, quest_info._found_item_id_list, quest_info._complete_object_base, quest_info._quest_reward_id_list, quest_info._quest_event_response_list, quest_info._quest_hint_list, quest_info._retain_item_id_list);
        }
        _sound_manager.setEventSoundList(_scene_info._sounds._event_sound_list);
        foreach (MiniGameStruct mini_game_object_info in _scene_info._mini_games_list)
        {
            _mini_game_manager.addMiniGameToScene(mini_game_object_info._id, mini_game_object_info._name, mini_game_object_info._event_response_list);
        }
        foreach (InventoryItem inven_info in _scene_info_xml_reader.getInventoryList())
        {
            // Each restored item is added with the NOT_ENABLE_EVENTS option.
            _inventory.addItemToInventory(inven_info, GameConstants.INVENTORY_MANAGEMENT.NOT_ENABLE_EVENTS);
        }
        //add animation data to animated sprites
        foreach (AnimationDataStruct anim_data_info in _scene_info._animation_data)
        {
            // This runs after all sprites exist, so the base sprite can be found by id. The code
            // uses the result without a null check, so the base sprite must be there.
            GameObject obj = _sprite_manager.getSpriteById(anim_data_info._base_sprite_id);
            // Each array holds one slot more than the saved frames. With 2 saved frames, the
            // arrays have length 3: slot 0 holds the sprite's transform as just created, and slots
            // 1 and 2 hold saved frames 0 and 1.
            Vector3[] framepositiondata = new Vector3[anim_data_info._frame_list_data.Count + 1];
            Vector3[] frameroationdata = new Vector3[anim_data_info._frame_list_data.Count + 1];
            Vector3[] framescaledata = new Vector3[anim_data_info._frame_list_data.Count + 1];
            framepositiondata[0] = obj.transform.position;
            frameroationdata[0] = obj.transform.localEulerAngles;
            framescaledata[0] = obj.transform.localScale;
            for (int i = 0; i < anim_data_info._frame_list_data.Count; i++)
            {
                framepositiondata[i + 1] = anim_data_info._frame_list_data[i]._position;
                frameroationdata[i + 1] = anim_data_info._frame_list_data[i]._rotation;
                framescaledata[i + 1] = anim_data_info._frame_list_data[i]._scale;
            }
            AnimationData animdata = new AnimationData(obj, framepositiondata, frameroationdata, framescaledata);
            obj.GetComponent<Sprite>().SetAnimationData(animdata);
        }
        foreach (LoopingSoundListStruct looping_sound_info in _scene_info._sounds_playing_in_loop)
        {
            // A looping sound is started only when its player sprite exists; unknown ids are
            // skipped.
            GameObject soundplayer = _sprite_manager.getSpriteById(looping_sound_info._sound_player_id);
            if (soundplayer != null)
            {
                _sound_manager.playSound(looping_sound_info.sound_name, true, soundplayer);
            }
        }
        foreach (LoopingAnimationStruct looping_anim_info in _scene_info._animations_playing_in_loop)
        {
            GameObject animspr = _sprite_manager.getSpriteById(looping_anim_info._anim_id);
            if (animspr != null)
            {
                // The object must both exist and carry an AnimSprite before its label is played,
                // otherwise the entry is skipped.
                AnimSprite animsprite = animspr.GetComponent<AnimSprite>();
                if (animsprite != null)
                {
                    animsprite.gotoAndPlay(looping_anim_info._anim_label);
                }
            }
        }
        //Get commands list and set it to the commands manager
        _command_manager.setCommandQueue(_scene_info_xml_reader.getCommandQueue());
    }
    /// <summary>
    /// Re-adds the quests saved in the player data and queues a zero-delay START_QUEST command for
    /// each one that is neither CLOSED nor FINISHED. This is kept apart from loadSavedScene, so it
    /// is meant to be called after the scene exists and can react to the start commands.
    /// </summary>
    public void restoreQuestStarted()
    {
        // The quests come from the player data held by the reader, not from the scene description
        // that createScene used.
        PlayerGameData player_game_data = _scene_info_xml_reader.getPlayerGameData();
        List<ResponseObject> open_quest_list = new List<ResponseObject>();
        foreach (QuestStruct quest_struct_info in player_game_data._quest_list)
        {
            Quest quest = _quest_manager.addQuest(quest_struct_info._quest_type, quest_struct_info._current_state, quest_struct_info._quest_id, quest_struct_info._next_quest_id, quest_struct_info._quest_item_id_list, quest_struct_info._found_item_id_list, quest_struct_info._complete_object_base, quest_struct_info._quest_reward_id_list, quest_struct_info._quest_event_response_list, quest_struct_info._quest_hint_list, quest_struct_info._retain_item_id_list);
            // A response is built for every quest but added to the list only if the state check
            // passes. For example, quests in states CLOSED, FINISHED and one other state produce a
            // single START_QUEST command, whose action is that quest's id as text.
            ResponseObject start_quest_response = new ResponseObject();
            start_quest_response.id = GameConstants.RESPONSE_ID.START_QUEST;
            start_quest_response.action = quest.getQuestId().ToString();
            start_quest_response.time = 0;
            // Closed quests have not begun and finished ones are done, so only quests in any
            // other state are restarted. Every quest is still added to the quest manager whatever
            // its state.
            if (quest.getQuestState() != GameConstants.QUEST_STATE.CLOSED && quest.getQuestState() != GameConstants.QUEST_STATE.FINISHED)
            {
                open_quest_list.Add(start_quest_response);
            }
        }
        // All start commands go in one batch with a null second argument, and the call is made
        // even when the list is empty.
        _command_manager.executeCommandList(open_quest_list, null);
        // The stored started-quest data is cleared only after the start commands have been handed
        // to the command manager.
        _scene_xml_writer.removeStartedQuestData();
    }
}
