/*
 * Holds the player's list of quests and a separate QuestStruct value for the current quest.
 */
using UnityEngine;
using System.Collections.Generic;

public struct PlayerGameData
{
    public List<QuestStruct> _quest_list;
    public QuestStruct _current_quest;
}
