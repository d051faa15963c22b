/*
 * Describes one quest: its id and the id of the quest that follows, its type and current state,
 * the ids of items to find, items already found, rewards and retained items, a base value for
 * completion objects, responses for each quest event, and hints for each quest state.
 */
using UnityEngine;
using System.Collections.Generic;

public struct QuestStruct
{
    public uint _quest_id;
    public uint _next_quest_id;
    public GameConstants.QUEST_TYPE _quest_type;
    public GameConstants.QUEST_STATE _current_state;
    public List<uint> _quest_item_id_list;
    public List<uint> _found_item_id_list;
    public List<uint> _quest_reward_id_list;
    public List<uint> _retain_item_id_list;
    public Dictionary<GameConstants.QUEST_EVENT_ID, List<ResponseObject>> _quest_event_response_list;
    public uint _complete_object_base;
    public Dictionary<GameConstants.QUEST_STATE, List<QuestHint>> _quest_hint_list;
}
