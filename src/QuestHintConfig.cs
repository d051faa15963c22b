/*
 * Stores quest hints grouped by quest state, and adds, replaces and looks them up. In PROGRESS a
 * hint is identified by quest item id and hint type; in every other state by hint type alone, so
 * the item id is ignored there. addNewHint and getHint use the same matching rule, so a hint
 * stored by one is found by the other.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestHintConfig 
{
	public Dictionary<GameConstants.QUEST_STATE, List<QuestHint>> _quest_hint_list = new Dictionary<GameConstants.QUEST_STATE, List<QuestHint>>();
	
	public QuestHintConfig  ()
	{
	}
	
	public Dictionary<GameConstants.QUEST_STATE, List<QuestHint>> getQuestHintList()
	{
		return _quest_hint_list;
	}
	
	#region Parsing Methods
	private void parseDataXml()
	{
		
	}
	#endregion Parsing Methods
	
	#region Public Methods 
	/// <summary>
	/// Replaces the last matching hint, or appends if none matches; the new hint always goes to the
	/// end. Example: in ACTIVATED, adding NORMAL_HINT for item 3 replaces an existing ACTIVATED
	/// NORMAL_HINT stored for item 8.
	/// </summary>
	public void addNewHint(GameConstants.QUEST_STATE quest_state, uint quest_item_id, GameConstants.HINT_TYPE hint_type, string hint)
	{
		// replaced_hint starts as a fresh object that is never in the list, so Remove is a no-op when
		// nothing matches.
		List<QuestHint> hint_list;
		QuestHint replaced_hint = new QuestHint();
		QuestHint new_hint = new QuestHint();
		
		new_hint.hint_type = hint_type;
		new_hint.hint = hint;
		new_hint.quest_item_id = quest_item_id;
		
		if(_quest_hint_list.ContainsKey(quest_state))
		{
			hint_list = _quest_hint_list[quest_state];
		}
		else
		{
			hint_list = new List<QuestHint>();
		}
		
		if(quest_state == GameConstants.QUEST_STATE.PROGRESS)
		{
			foreach (QuestHint quest_hint in hint_list)
			{
				if(quest_hint.quest_item_id == quest_item_id && quest_hint.hint_type == hint_type)
				{
					replaced_hint = quest_hint;
				}
			}
		}
		else
		{
			foreach (QuestHint quest_hint in hint_list)
			{
				if(quest_hint.hint_type == hint_type)
				{
					replaced_hint = quest_hint;
				}
			}
		}
		
		hint_list.Remove(replaced_hint);
		
		hint_list.Add(new_hint);
		
		if(_quest_hint_list.ContainsKey(quest_state))
			_quest_hint_list[quest_state] = hint_list;
		else
			_quest_hint_list.Add(quest_state, hint_list);
		
	}
	
	/// <summary>
	/// Returns the first matching hint's text. It returns string.Empty when the state has no list
	/// or nothing matches. Outside PROGRESS, quest_item_id plays no part in the match.
	/// </summary>
	public string getHint(GameConstants.QUEST_STATE quest_state, uint quest_item_id, GameConstants.HINT_TYPE hint_type)
	{
		List<QuestHint> hint_list = new List<QuestHint>();
		
		if(_quest_hint_list.ContainsKey(quest_state))
		{
			hint_list = _quest_hint_list[quest_state];
		}
		else
		{
			return string.Empty;
		}
		
		if(quest_state == GameConstants.QUEST_STATE.PROGRESS)
		{
			foreach (QuestHint quest_hint in hint_list)
			{
				if(quest_hint.quest_item_id == quest_item_id && quest_hint.hint_type == hint_type)
				{
					return quest_hint.hint;
				}
			}
		}
		else
		{
			foreach (QuestHint quest_hint in hint_list)
			{
				if(quest_hint.hint_type == hint_type)
				{
					return quest_hint.hint;
				}
			}
		}
		
		return string.Empty;
		
	}
	#endregion Public Methods
}
