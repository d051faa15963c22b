/*
 * Shows one hint message at a time through the SORT_UI view and closes it after about five
 * seconds. A priority rule decides whether a new hint may replace the one already on screen. Quest
 * hints come from the current quest's hint configuration for its current state, filtered by hint
 * type. While the quest is in progress, they are also filtered by the id of the quest item most
 * recently dealt with. The message text is looked up from the numeric id stored in the hint, and
 * showSpecificHint also places a ring particle on the next item to collect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Hint : MonoBehaviour
{
    public GUITexture _hint_back;
    private Rect _original_hint_back_rect;
    public GUIText _hint_text;
    
    private QuestManager _quest_manager;
    private SpriteManager _sprite_manager;
    
    /// <summary>
    /// These four fields drive the auto-close in Update and record which message is on screen.
    /// </summary>
    private bool _is_showing_hint = false;
    private string _showing_msg;
    private bool _is_timer_on = false;
    private float _time_elapsed = 0;

    private float _sparkle_time_elapsed;

    private ParticlesManager _particle_manager;
    private const float _HINT_FADE_IN_TIME = 0.5f;
    
    SceneInfoXMLReader _scene_info_xml_reader = new SceneInfoXMLReader();
    /// <summary>
    /// Priority of the hint currently on screen; it is reset to TOOL_TIP whenever a message closes.
    /// </summary>
    private GameConstants.HINT_TYPE _current_hint_type = GameConstants.HINT_TYPE.TOOL_TIP;
    private SORT_UI _sort_ui;

    private void Awake()
    {
    }

    private void Start()
    {
        _quest_manager = GameObject.Find("GameGlobals").GetComponent<QuestManager>();
        _sprite_manager = GameObject.Find("GameGlobals").GetComponent<SpriteManager>();
        _particle_manager = GameObject.Find("GameGlobals").GetComponent<ParticlesManager>();
        if ( GameObject.Find ("MyCamera") ) {
            _sort_ui = GameObject.Find ("MyCamera").GetComponent<MyCamera> ()._sort_ui;
            }
    }

    public void showHint(string hint_msg, GameConstants.HINT_TYPE hint_type)
    {
        // With nothing showing, any hint is displayed. Otherwise a hint replaces the current one
        // only when its enum value is less than or equal to the current one's.
        if(_is_showing_hint == false || (_is_showing_hint && hint_type <= _current_hint_type))
        {
            _current_hint_type = hint_type;
            showMessage(hint_msg);
        }
    }

    public void showSpecificHint()
    {
        // Quest hints are skipped while playing_ho_quest is set, when there is no current quest,
        // or when the quest has no hints for its state. The ring on the next item is still
        // attempted in every case.
        if (_quest_manager.playing_ho_quest == null && _quest_manager._current_quest != null
            && _quest_manager._current_quest.hint_config._quest_hint_list.ContainsKey(_quest_manager._current_quest.getQuestState()))
        {
            List<QuestHint> quest_hints = _quest_manager._current_quest.hint_config._quest_hint_list[_quest_manager._current_quest.getQuestState()];
            string hint_msg = null;
            foreach (QuestHint quest_hint in quest_hints)
            {
                if (quest_hint.hint_type == GameConstants.HINT_TYPE.TOOL_TIP && quest_hint.hint != string.Empty)
                {
                    if (_quest_manager._current_quest.getQuestState() == GameConstants.QUEST_STATE.PROGRESS)
                    {
                        uint last_quest_item_id;
                        // For COMPLETE_OBJECT quests the reference item is the first entry in
                        // _quest_item_in_inventory_list, or 0 when that list is empty. Other quest
                        // types use the most recently found quest item.
                        if (_quest_manager._current_quest.getQuestType() == GameConstants.QUEST_TYPE.COMPLETE_OBJECT)
                        {
                            if (_quest_manager._current_quest._quest_item_in_inventory_list.Count > 0)
                            {
                                last_quest_item_id = _quest_manager._current_quest._quest_item_in_inventory_list[0];
                            }
                            else
                            {
                                last_quest_item_id = 0;
                            }
                        }
                        else
                        {
                            last_quest_item_id = _quest_manager._current_quest._found_quest_item_list[_quest_manager._current_quest._found_quest_item_list.Count - 1];
                        }

                        // During PROGRESS only the hint tied to the reference item gets a message;
                        // in any other state, every TOOL_TIP hint with text is looked up.
                        if (quest_hint.quest_item_id == last_quest_item_id)
                        {
                            // The hint field holds a numeric message id, so uint.Parse throws if
                            // it is not a number.
                            hint_msg = _scene_info_xml_reader.getHintMessageById(uint.Parse(quest_hint.hint));
                        }
                    }
                    else
                    {
                        hint_msg = _scene_info_xml_reader.getHintMessageById(uint.Parse(quest_hint.hint));
                    }

                    if (hint_msg != null)
                    {
                        // Matching hints call showHint in list order, and equal types pass the
                        // priority check, so each later match replaces the earlier one and the
                        // last match stays on screen.
                        showHint(hint_msg, quest_hint.hint_type);
                    }
                }
            }
        }

        showRingOnNextItem();
    }

    /// <summary>
    /// Uses the same selection as showSpecificHint, but for NORMAL_HINT entries, without the
    /// playing_ho_quest check and without the ring.
    /// </summary>
    public void showNormalHint()
    {
        if (_quest_manager._current_quest != null
            && _quest_manager._current_quest.hint_config._quest_hint_list.ContainsKey(_quest_manager._current_quest.getQuestState()))
        {
            List<QuestHint> quest_hints = _quest_manager._current_quest.hint_config._quest_hint_list[_quest_manager._current_quest.getQuestState()];
            string hint_msg = null;
            foreach (QuestHint quest_hint in quest_hints)
            {
                if (quest_hint.hint_type == GameConstants.HINT_TYPE.NORMAL_HINT && quest_hint.hint != string.Empty)
                {
                    if (_quest_manager._current_quest.getQuestState() == GameConstants.QUEST_STATE.PROGRESS)
                    {
                        uint last_quest_item_id;
                        if (_quest_manager._current_quest.getQuestType() == GameConstants.QUEST_TYPE.COMPLETE_OBJECT)
                        {
                            if (_quest_manager._current_quest._quest_item_in_inventory_list.Count > 0)
                            {
                                last_quest_item_id = _quest_manager._current_quest._quest_item_in_inventory_list[0];
                            }
                            else
                            {
                                last_quest_item_id = 0;
                            }
                        }
                        else
                        {
                            last_quest_item_id = _quest_manager._current_quest._found_quest_item_list[_quest_manager._current_quest._found_quest_item_list.Count - 1];
                        }

                        if (quest_hint.quest_item_id == last_quest_item_id)
                        {
                            hint_msg = _scene_info_xml_reader.getHintMessageById(uint.Parse(quest_hint.hint));
                        }
                    }
                    else
                    {
                        hint_msg = _scene_info_xml_reader.getHintMessageById(uint.Parse(quest_hint.hint));
                    }

                    if (hint_msg != null)
                    {
                        showHint(hint_msg, quest_hint.hint_type);
                    }
                }
            }
        }
    }

    public void showWrongItemUseMessage()
    {
        showHint("I can't use it here!", GameConstants.HINT_TYPE.NORMAL_HINT);
    }

    /// <summary>
    /// A missing or empty scene name shows nothing.
    /// </summary>
    public void showSceneName(uint scene_display_name_id)
    {
        string scene_name = _scene_info_xml_reader.getSceneNameById(scene_display_name_id);
        if (scene_name != null && scene_name != String.Empty)
        {
            showHint(scene_name, GameConstants.HINT_TYPE.NORMAL_HINT);
        }
    }

    /// <summary>
    /// The timer restarts here, so a replacement message also gets a full five seconds.
    /// </summary>
    private void showMessage(string hint_msg)
    {
        startTimer();
        _is_showing_hint = true;
        _showing_msg = hint_msg;
        if ( _sort_ui != null ) {
            _sort_ui.showHintMessage (hint_msg);
        }
    }
    private void closeMessage()
    {
        stopTimer();
        _is_showing_hint = false;
        _showing_msg = null;
        _current_hint_type = GameConstants.HINT_TYPE.TOOL_TIP;
        if ( _sort_ui != null ) {
            _sort_ui.closeHintMessage();
        }
    }
    public void enableHint ()
    {
        if ( _sort_ui != null ) {
            _sort_ui.enableHint ();
        }
    }
    public void disableHint ()
    {
        if ( _sort_ui != null ) {
            _sort_ui.disableHint ();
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

    /// <summary>
    /// Time.deltaTime accumulates every frame, and the message closes once the total passes 5
    /// seconds; at 60 frames per second that takes about 300 frames.
    /// </summary>
    private void Update()
    {
        if (_is_timer_on)
        {
            _time_elapsed += Time.deltaTime;

            if (_time_elapsed > 5f)
            {
                closeMessage();
            }
        }
    }

    private void OnGUI()
    {
        
	}

    /// <summary>
    /// Vector3.zero from the quest manager means there is no next item, so no ring is created.
    /// </summary>
    private void showRingOnNextItem()
    {
        Vector3 next_item_pos = _quest_manager.getNexItemPosition();
        if (next_item_pos != Vector3.zero)
        {
            _particle_manager.createRingOnNextItemToCollect(next_item_pos);
        }
    }
}
