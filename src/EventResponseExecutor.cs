/*
 * Carries out one Command, chosen by its response id, against the game's manager components, which
 * the constructor fetches from the GameGlobals object. Most actions are comma-separated lists,
 * either of object ids or of id/value pairs. In the cases that support retry, each entry whose
 * sprite, dialogue, movie or quest is not available yet is copied in the same format into
 * _action_left. At the end that text replaces the command's action, and the command is marked
 * complete only when nothing was left. CommandManager re-queues incomplete commands, so a later
 * run retries just those entries; cases that never write _action_left always complete.
 */
using UnityEngine;
using Assets.Scripts.Engine;
using System.Collections.Generic;

public class EventResponseExecutor
{
    /// <summary>
    /// The manager references are cached once per executor, so a component added to GameGlobals
    /// afterwards is not seen by this instance.
    /// </summary>
    private SpriteManager _sprite_manager;
    private DialogueManager _dialogue_manager;
    private CursorHandler _cursor_handler;
    private SceneManager _scene_manager;
    private QuestManager _quest_manager;
    private Inventory _inventory;
    private ParticlesManager _particle_manager;
    private VideoPlayer _video_player;
    private SoundManager _sound_manager;
    private MiniGameManager _mini_game_manager;
    private ProfileManager _profile_manager;
    private HUD _hud;
    private Hint _hint;
    private journal _journal;
    private Tutorial _tutorial;
    private VoiceOverText _voice_over_text;
    private SceneInfoXMLReader _scene_xml_reader;
    private ResolutionManager _resolution_manager;
    /// <summary>
    /// Collects the entries of the current command that could not run yet; reset to null at the
    /// start of each executeCommand call and read back at its end.
    /// </summary>
    private string _action_left = null;
    private bool _is_sam_meets_dad_video_played = false;
    /// <summary>
    /// Needs an active object named GameGlobals in the scene, since GameObject.Find returns null
    /// otherwise and each GetComponent call would then throw; every lookup repeats the Find.
    /// </summary>
    public EventResponseExecutor()
    {
        _cursor_handler = GameObject.Find("GameGlobals").GetComponent<CursorHandler>();
        _sprite_manager = GameObject.Find("GameGlobals").GetComponent<SpriteManager>();
        _dialogue_manager = GameObject.Find("GameGlobals").GetComponent<DialogueManager>();
        _scene_manager = GameObject.Find("GameGlobals").GetComponent<SceneManager>();
        _quest_manager = GameObject.Find("GameGlobals").GetComponent<QuestManager>();
        _inventory = GameObject.Find("GameGlobals").GetComponent<Inventory>();
        _particle_manager = GameObject.Find("GameGlobals").GetComponent<ParticlesManager>();
        _video_player = GameObject.Find("GameGlobals").GetComponent<VideoPlayer>();
        _sound_manager = GameObject.Find("GameGlobals").GetComponent<SoundManager>();
        _mini_game_manager = GameObject.Find("GameGlobals").GetComponent<MiniGameManager>();
        _profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
        _hud = GameObject.Find("GameGlobals").GetComponent<HUD>();
        _hint = GameObject.Find("GameGlobals").GetComponent<Hint>();
        _journal = GameObject.Find("GameGlobals").GetComponent<journal>();
        _tutorial = GameObject.Find("GameGlobals").GetComponent<Tutorial>();
        _voice_over_text = GameObject.Find("GameGlobals").GetComponent<VoiceOverText>();
        _resolution_manager = GameObject.Find("GameGlobals").GetComponent<ResolutionManager>();
        _scene_xml_reader = new SceneInfoXMLReader();
    }

    /// <summary>
    /// Mutates the given Command and returns that same instance; the caller decides from
    /// getIsComplete whether to keep it.
    /// </summary>
    public Command executeCommand(Command command)
    {
        _action_left = null;
        // A command with no action comes straight back with its action still null and its
        // completion flag left as it came in.
        if (command.getAction() == null)
        {
            command.setAction(_action_left);
            return command;
        }
        switch (command.getCommandId())
        {
            case GameConstants.RESPONSE_ID.TOGGLE_VISIBILITY:
                // The action is id,state pairs: even positions are sprite ids, odd positions are
                // visibility values. For "12,true,40,false" with only sprite 12 registered, 12 is
                // made visible, _action_left becomes "40,false", and the command stays incomplete.
                string[] visibilityArray = command.getAction().Split(',');

                List<string> objectIdList = new List<string>();
                List<string> visibilityStateList = new List<string>();
                List<int> objectIndexRemoveList = new List<int>();

                for (int i = 0; i < visibilityArray.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        objectIdList.Add(visibilityArray[i]);
                    }
                    else
                    {
                        visibilityStateList.Add(visibilityArray[i]);
                    }
                }
                // Pairs are matched by position; an unpaired trailing id makes
                // visibilityStateList[i] throw, and each state must parse as a bool.
                for (int i = 0; i < objectIdList.Count; i++)
                {
                    // A non-numeric id throws FormatException out of executeCommand; pairs handled
                    // before it have already taken effect.
                    uint objectId = uint.Parse(objectIdList[i]);
                    // Only ids present in the sprite list run now; the rest are kept for a later
                    // retry.
                    if (_sprite_manager.getSpriteList().ContainsKey(objectId))
                    {
                        GameObject spriteObject = _sprite_manager.getSpriteById(objectId);
                        Sprite spriteScript = spriteObject.GetComponent<Sprite>();
                        spriteScript.setVisible(bool.Parse(visibilityStateList[i]));
                    }
                    else
                    {
                        if (_action_left == null)
                        {
                            // The first leftover pair starts the text and later ones are prefixed
                            // with a comma, keeping the same pair format the split above expects.
                            _action_left = objectIdList[i] + "," + visibilityStateList[i];
                        }
                        else
                        {
                            _action_left += "," + objectIdList[i] + "," + visibilityStateList[i];
                        }
                    }
                }
                break;
            case GameConstants.RESPONSE_ID.PLAY_ANIMATION:
                // Same id,value pairing as TOGGLE_VISIBILITY, with the value used as the clip name
                // for AnimSprite.gotoAndPlay.
                string[] play_animation_array = command.getAction().Split(',');

                List<string> play_animation_obj_id_list = new List<string>();
                List<string> play_animation_action_list = new List<string>();

                for (int i = 0; i < play_animation_array.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        play_animation_obj_id_list.Add(play_animation_array[i]);
                    }
                    else
                    {
                        play_animation_action_list.Add(play_animation_array[i]);
                    }
                }
                for (int i = 0; i < play_animation_obj_id_list.Count; i++)
                {
                    string objID = play_animation_obj_id_list[i];
                    // Presence is tested with Unity's object-to-bool conversion on the returned
                    // GameObject, so a null or destroyed object counts as missing and its pair is
                    // kept for retry.
                    if (_sprite_manager.getSpriteById(uint.Parse(objID)))
                    {
                        GameObject sprObj = _sprite_manager.getSpriteById(uint.Parse(objID));
                        AnimSprite animationSpr = sprObj.GetComponent<AnimSprite>();
                        // A found object without an AnimSprite drops its pair silently: it is
                        // neither played nor kept.
                        if (animationSpr)
                            animationSpr.gotoAndPlay(play_animation_action_list[i]);
                    }
                    else
                    {
                        if (_action_left == null)
                        {
                            _action_left = play_animation_obj_id_list[i] + "," + play_animation_action_list[i];
                        }
                        else
                        {
                            _action_left += "," + play_animation_obj_id_list[i] + "," + play_animation_action_list[i];
                        }
                        Debug.Log("You are trying to play animation of the object which is no longer exist!");
                    }
                }
                break;

            case GameConstants.RESPONSE_ID.PLAY_ANIMATION_RANDOM_DELAY_LOOP:
                // Works like PLAY_ANIMATION, including the retry of missing objects, but starts
                // each clip through gotoAndPlayInLoopWithRandomDelay.
                string[] play_animation_random_delay_loop_array = command.getAction().Split(',');

                List<string> play_animation_random_delay_loop_obj_id_list = new List<string>();
                List<string> play_animation_random_delay_loop_action_list = new List<string>();

                for (int i = 0; i < play_animation_random_delay_loop_array.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        play_animation_random_delay_loop_obj_id_list.Add(play_animation_random_delay_loop_array[i]);
                    }
                    else
                    {
                        play_animation_random_delay_loop_action_list.Add(play_animation_random_delay_loop_array[i]);
                    }
                }
                for (int i = 0; i < play_animation_random_delay_loop_obj_id_list.Count; i++)
                {
                    string objID = play_animation_random_delay_loop_obj_id_list[i];
                    if (_sprite_manager.getSpriteById(uint.Parse(objID)))
                    {
                        GameObject sprObj = _sprite_manager.getSpriteById(uint.Parse(objID));
                        AnimSprite animationSpr = sprObj.GetComponent<AnimSprite>();
                        if (animationSpr)
                            animationSpr.gotoAndPlayInLoopWithRandomDelay(play_animation_random_delay_loop_action_list[i]);
                    }
                    else
                    {
                        if (_action_left == null)
                        {
                            _action_left = play_animation_random_delay_loop_obj_id_list[i] + "," + play_animation_random_delay_loop_action_list[i];
                        }
                        else
                        {
                            _action_left += "," + play_animation_random_delay_loop_obj_id_list[i] + "," + play_animation_random_delay_loop_action_list[i];
                        }
                        Debug.Log("You are trying to play animation of the object which is no longer exist!");
                    }
                }
                break;

            case GameConstants.RESPONSE_ID.CLOSE_DIALOGUE:
                // The action is a single dialogue id; a dialogue missing from dialogue_box_list is
                // only logged, not kept, so the command completes.
                uint close_dialogue_id = uint.Parse(command.getAction());
                if (_dialogue_manager.dialogue_box_list.ContainsKey(close_dialogue_id))
                {
                    _dialogue_manager.closeDialogue(close_dialogue_id);
                }
                else
                {
                    Debug.Log("You are trying to close the dialogue which is no longer exist!");
                }
                break;

            case GameConstants.RESPONSE_ID.SHOW_DIALOGUE:
                // Single dialogue id; unlike CLOSE_DIALOGUE, a dialogue not yet in
                // dialogue_box_list is kept in _action_left so the show is retried on a later run.
                uint show_dialogue_id = uint.Parse(command.getAction());
                if (_dialogue_manager.dialogue_box_list.ContainsKey(show_dialogue_id))
                {
                    _dialogue_manager.showDialogue(show_dialogue_id);
                }
                else
                {
                    if (_action_left == null)
                    {
                        _action_left = show_dialogue_id + "";
                    }
                    else
                    {
                        _action_left = _action_left + "," + show_dialogue_id + "";
                    }
                    Debug.Log("You are trying to show the dialogue which is no longer exist!");
                }
                break;
            case GameConstants.RESPONSE_ID.CHANGE_STATE:
                // The action is id,StateName pairs; each name must match a HiddenObject.STATES
                // member exactly, because Enum.Parse is called without ignoring case.
                string[] change_state_array = command.getAction().Split(',');

                List<string> change_state_object_id_list = new List<string>();
                List<string> change_state_action_list = new List<string>();
                for (int i = 0; i < change_state_array.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        change_state_object_id_list.Add(change_state_array[i]);
                    }
                    else
                    {
                        change_state_action_list.Add(change_state_array[i]);
                    }
                }
                // Each id's state is found through IndexOf, which returns the first occurrence, so
                // with "5,Found,5,Locked" both passes set Found.
                foreach (string objID in change_state_object_id_list)
                {
                    uint object_id = uint.Parse(objID);
                    // Unregistered ids are kept as id,StateName pairs for retry.
                    if (_sprite_manager.getSpriteList().ContainsKey(object_id))
                    {
                        GameObject sprObj = _sprite_manager.getSpriteById(object_id);
                        // The target must carry a HiddenObject component, since its current_state
                        // is written directly.
                        HiddenObject hidden_object_script = sprObj.GetComponent<HiddenObject>();
                        string stateString = change_state_action_list[change_state_object_id_list.IndexOf(objID)];
                        hidden_object_script.current_state = (HiddenObject.STATES)System.Enum.Parse(typeof(HiddenObject.STATES), stateString);
                    }
                    else
                    {
                        if (_action_left == null)
                        {
                            _action_left = change_state_object_id_list[change_state_object_id_list.IndexOf(objID)] + "," + change_state_action_list[change_state_object_id_list.IndexOf(objID)];
                        }
                        else
                        {
                            _action_left = _action_left + "," + change_state_object_id_list[change_state_object_id_list.IndexOf(objID)] + "," + change_state_action_list[change_state_object_id_list.IndexOf(objID)];
                        }
                        Debug.Log("You are trying to change the state of the object which is no longer exist!");
                    }
                }
                break;
            case GameConstants.RESPONSE_ID.CHANGE_CURSOR:
                // The whole action is one CURSOR_STYLE name; an unknown name makes Enum.Parse
                // throw.
                _cursor_handler.ChangeCursorStyle((GameConstants.CURSOR_STYLE)System.Enum.Parse(typeof(GameConstants.CURSOR_STYLE), command.getAction()));
                break;

            case GameConstants.RESPONSE_ID.ADD_TO_INVENTORY:
                // The action is a plain list of sprite ids such as "7,9"; each registered one
                // becomes an inventory item and each unregistered one is kept for retry.
                string[] add_to_inventory_sprite_array = command.getAction().Split(',');

                foreach (string sprite_id in add_to_inventory_sprite_array)
                {
                    uint object_id = uint.Parse(sprite_id);
                    if (_sprite_manager.getSpriteList().ContainsKey(object_id))
                    {
                        GameObject sprObj = _sprite_manager.getSpriteById(object_id);
                        Sprite sprScript = sprObj.GetComponent<Sprite>();
                        HiddenObject hidden_object_script = sprObj.GetComponent<HiddenObject>();
                        Texture inventory_icon = null;
                        // The HiddenObject's own inventory icon is used when set; otherwise the
                        // main texture of the object's current material is used.
                        if (hidden_object_script.inventory_icon != null)
                        {
                            inventory_icon = hidden_object_script.inventory_icon;
                        }
                        else
                        {
                            inventory_icon = sprObj.renderer.material.mainTexture;
                        }
                        string display_name = null;
                        // The display name comes from the scene XML, looked up by the sprite's
                        // display-name id.
                        display_name = _scene_xml_reader.getDiaplayNameById(sprScript._display_name_id);
                        // The item carries the sprite's id, name, the looked-up display name and
                        // actual_pos.
                        InventoryItem inventory_item = new InventoryItem(sprScript._id, sprScript._name, inventory_icon, display_name, sprScript.actual_pos);
                        
                        _particle_manager.createParticle(sprObj.transform.position);
                        // A particle effect is spawned at the object's world position, then the
                        // item is added with a count of 1.
                        _inventory.addItemToInventory(inventory_item, 1);
                        //make the object invisible after the object is being added to the Inventory.
                        sprScript.setVisible(false);
                    }
                    else
                    {
                        if (_action_left == null)
                        {
                            _action_left = sprite_id;
                        }
                        else
                        {
                            _action_left = _action_left + "," + sprite_id;
                        }
                        Debug.Log("You are trying to Add item to inventory which is no longer exist!");
                    }
                }
                break;

            case GameConstants.RESPONSE_ID.START_QUEST:
                // The action is a list of quest ids. An unknown id, or a known one whose
                // startQuest returns false, is kept for retry; a FINISHED quest is skipped and not
                // kept, so it never holds the command back. For "3,4" where quest 3 is finished
                // and quest 4 fails to start, _action_left ends as "4".
                string[] quest_id_array = command.getAction().Split(',');

                foreach (string quest_id in quest_id_array)
                {
                    uint int_quest_id = uint.Parse(quest_id);
                    if (_quest_manager.quest_list.ContainsKey(int_quest_id))
                    {
                        Quest quest_object = _quest_manager.quest_list[int_quest_id];
                        if (quest_object.getQuestState() != GameConstants.QUEST_STATE.FINISHED)
                        {
                            bool isQuestStarted = _quest_manager.startQuest(int_quest_id);
                            if (!isQuestStarted)
                            {
                                if (_action_left == null)
                                {
                                    _action_left = quest_id;
                                }
                                else
                                {
                                    _action_left = _action_left + "," + quest_id;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (_action_left == null)
                        {
                            _action_left = quest_id;
                        }
                        else
                        {
                            _action_left = _action_left + "," + quest_id;
                        }
                    }
                }
                break;

            case GameConstants.RESPONSE_ID.PLAY_VIDEO:
                // The action is a list of movie ids; presence is checked in the movie object list
                // while the object itself is fetched through getSpriteById, and missing ids are
                // kept for retry.
                string[] video_id_array = command.getAction().Split(',');

                foreach (string video_id in video_id_array)
                {
                    uint object_id = uint.Parse(video_id);
                    if (_sprite_manager.getMovieObjectList().ContainsKey(object_id))
                    {
                        GameObject movieObj = _sprite_manager.getSpriteById(object_id);
                        MovieSprite movieSpr = movieObj.GetComponent<MovieSprite>();
                        movieSpr.playMovie();
                    }
                    else
                    {
                        if (_action_left == null)
                        {
                            _action_left = video_id;
                        }
                        else
                        {
                            _action_left = _action_left + "," + video_id;
                        }
                        Debug.Log("You are trying to play video which is no longer exist!-->" + object_id);
                    }
                }
                break;
            case GameConstants.RESPONSE_ID.STOP_VIDEO:
                // Stops each listed movie, with the same lookup and retry rules as PLAY_VIDEO.
                string[] stop_video_id_array = command.getAction().Split(',');

                foreach (string video_id in stop_video_id_array)
                {
                    uint object_id = uint.Parse(video_id);
                    if (_sprite_manager.getMovieObjectList().ContainsKey(object_id))
                    {
                        GameObject movieObj = _sprite_manager.getSpriteById(object_id);
                        MovieSprite movieSpr = movieObj.GetComponent<MovieSprite>();
                        movieSpr.stopMovie();
                    }
                    else
                    {
                        if (_action_left == null)
                        {
                            _action_left = video_id;
                        }
                        else
                        {
                            _action_left = _action_left + "," + video_id;
                        }
                        Debug.Log("You are trying to show the dialogue which is no longer exist!");
                    }
                }
                break;

            case GameConstants.RESPONSE_ID.PLAY_CUSTOM_ANIMATION:
                // Plays each listed sprite's custom animation; unknown ids are only logged, never
                // kept, so this case always completes.
                string[] custom_anim_id_array = command.getAction().Split(',');

                foreach (string custom_anim_id in custom_anim_id_array)
                {
                    uint object_id = uint.Parse(custom_anim_id);
                    if (_sprite_manager.getSpriteList().ContainsKey(object_id))
                    {
                        GameObject spriteObject = _sprite_manager.getSpriteById(object_id);
                        Sprite spriteScript = spriteObject.GetComponent<Sprite>();
                        spriteScript.playCustomAnimation();
                    }
                    else
                    {
                        Debug.Log("You are trying to show the dialogue which is no longer exist!");
                    }
                }
                break;

            case GameConstants.RESPONSE_ID.SHOW_HINT:
                // The action is one hint id; the message text comes from the scene XML reader and
                // is shown as a click hint.
                string hint_id = command.getAction();
                string message = _scene_xml_reader.getHintMessageById(uint.Parse(hint_id));
                _hint.showHint(message, GameConstants.HINT_TYPE.CLICK_HINT);
                break;

            case GameConstants.RESPONSE_ID.PLAY_SOUND:
                // The action is name,mode: a mode of exactly "LOOP" loops the sound and any other
                // text plays it without looping; a missing second token makes sound_array[1]
                // throw.
                string[] sound_array = command.getAction().Split(',');
                string sound_name = sound_array[0];
                bool is_loop_sound = false;
                if (sound_array[1] == "LOOP")
                {
                    is_loop_sound = true;
                }
                else
                {
                    is_loop_sound = false;
                }
                // The dispatching GameObject is passed to the sound manager along with the name.
                _sound_manager.playSound(sound_name, is_loop_sound, command.getCommandDispatcher());
                break;

            case GameConstants.RESPONSE_ID.STOP_SOUND:
                // The stop and background-change cases pass a single sound name through unchanged.
                string stop_sound_name = command.getAction();
                _sound_manager.stopSound(stop_sound_name);
                break;

            case GameConstants.RESPONSE_ID.CHNGE_BG_SOUND:
                string bg_sound_name = command.getAction();
                _sound_manager.playBackgroundSound(bg_sound_name);
                break;

            case GameConstants.RESPONSE_ID.LOAD_SCENE:
                string scene_name = command.getAction();
                // The cursor is reset to normal before the scene load starts.
                _cursor_handler.ChangeCursorStyle(GameConstants.CURSOR_STYLE.NORMAL_CURSOR);
                _scene_manager.loadScene(scene_name);
                break;

            case GameConstants.RESPONSE_ID.LOAD_MINI_GAME:
                uint game_id = uint.Parse(command.getAction());
                _mini_game_manager.startMiniGame(game_id);
                // Only for id 2, a leaves_played value of 1 is also stored in PlayerPrefs.
                if (game_id == 2)
                {
                    PlayerPrefs.SetInt("leaves_played", 1);
                }
                break;

            // The coin, journal and copper plate cases each pass an amount of 1; the coin and
            // journal cases parse an id from the action, while the copper plate case ignores it.
            case GameConstants.RESPONSE_ID.COIN_FOUND:
                uint coin_id = uint.Parse(command.getAction());
                _profile_manager._copper_plate.coinFound(coin_id, 1);
                break;

            case GameConstants.RESPONSE_ID.ADD_INFO_TO_JOURNAL:
                uint journal_id = uint.Parse(command.getAction());
                _journal.addDataToJournal(journal_id, 1);
                break;

            case GameConstants.RESPONSE_ID.COPPER_PLATE_FOUND:
                _profile_manager._copper_plate.copperPlateFound(1);
                break;
            // The HUD, sparkle and credits cases ignore the action text, though it must be
            // non-null to get past the early return.
            case GameConstants.RESPONSE_ID.SHOW_HUD:
                _hud.showHud();
                break;
            case GameConstants.RESPONSE_ID.HIDE_HUD:
                _hud.hideHud();
                break;

            case GameConstants.RESPONSE_ID.PLAY_FIX_SPARKLE:
                _quest_manager.showSparkleOnFixObject();
                break;

            case GameConstants.RESPONSE_ID.SHOW_TUTORIAL_SCREEN:
                // Tutorial screens receive the raw action text as their key.
                _tutorial.showTutorialScreen(command.getAction());
                break;
            case GameConstants.RESPONSE_ID.CLOSE_TUTORIAL_SCREEN:
                _tutorial.closeTutorialScreen(command.getAction());
                break;
            case GameConstants.RESPONSE_ID.SHOW_VOICE_OVER_TEXT:
                // Voice-over text cases parse a single numeric id.
                uint show_voice_over_text_id = uint.Parse(command.getAction());
                _voice_over_text.showVoiceOverText(show_voice_over_text_id);
                break;
            case GameConstants.RESPONSE_ID.CLOSE_VOICE_OVER_TEXT:
                uint close_voice_over_text_id = uint.Parse(command.getAction());
                _voice_over_text.closeVoiceOverText(close_voice_over_text_id);
                break;
            case GameConstants.RESPONSE_ID.SHOW_CREDIT_SCREEN:
                _hud.showCreditsScreen();
                break;
            case GameConstants.RESPONSE_ID.CHANGE_TEXTURE:
                uint texture_sprite_id;
                string texture_name;
                // The action is id,textureName pairs handed to the sprite manager with no presence
                // check and nothing kept for retry, so this case always completes; a duplicated id
                // reuses its first name through IndexOf.
                string[] change_texturf_array = command.getAction().Split(',');

                List<string> change_texture_obj_id_list = new List<string>();
                List<string> change_texture_name_list = new List<string>();

                for (int i = 0; i < change_texturf_array.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        change_texture_obj_id_list.Add(change_texturf_array[i]);
                    }
                    else
                    {
                        change_texture_name_list.Add(change_texturf_array[i]);
                    }
                }

                foreach (string obj_id in change_texture_obj_id_list)
                {
                    texture_sprite_id = uint.Parse(obj_id);
                    texture_name = change_texture_name_list[change_texture_obj_id_list.IndexOf(obj_id)];
                    _sprite_manager.changeTextureOfTheSprite(texture_sprite_id, texture_name);
                }
                break;
            case GameConstants.RESPONSE_ID.SHOW_SCENE_NAME:
                // Single scene id; the name is shown only when the Hint component was found, using
                // Unity's null check.
                uint scene_id = uint.Parse(command.getAction());
                if (_hint != null)
                {
                    _hint.showSceneName(scene_id);
                }
                break;

            // Unhandled response ids do nothing and, with _action_left still null, complete.
            default:
                break;
        }
        // The leftover replaces the original action, so a retry never repeats entries that already
        // ran; a null leftover marks the command complete, which is what lets CommandManager drop
        // it.
        command.setAction(_action_left);
        if (command.getAction() == null)
        {
            command.setIsComplete(true);
        }
        else
        {
            command.setIsComplete(false);
        }
        return command;
    }
}
