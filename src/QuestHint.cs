/*
 * Attaches a hint text of a given hint type to a quest item id.
 */
using UnityEngine;

public struct QuestHint
{
    public uint quest_item_id;
    public GameConstants.HINT_TYPE hint_type;
    public string hint;
}
