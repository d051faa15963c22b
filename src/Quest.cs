/*
 * Tracks one quest's required items, found items, rewards and state, and ties the quest to scene
 * objects so player actions move it toward completion. The full constructor fetches managers from
 * GameGlobals and stores the given lists. startQuest then activates the quest, runs its
 * QUEST_START responses if it was CLOSED, and adds click or drop listeners by quest type. Each
 * click, drop or onOtherQuestComplete call appends to _found_quest_item_list. Once every required
 * item is present, questComplete notifies QuestManager and marks the quest FINISHED. Completion
 * responses and rewards run there only for COMPLETE_OBJECT and FIND_OBJECT quests.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Engine;
using Assets.Scripts.Core;

public class Quest
{
	private uint _quest_id;
	
	private GameConstants.QUEST_TYPE _quest_type;
	
	/// <summary>
	/// Ids that must all be found. For OTHER_QUESTS_COMPLETE they are quest ids, matched by
	/// onOtherQuestComplete and used as QuestManager.quest_list keys in
	/// executeQuestCompleteResponses.
	/// </summary>
	private List<uint> _quest_item_list = new List<uint>();
	
	public List<uint> _reward_list = new List<uint>();
	
	/// <summary>
	/// Quest items dropped on the base object that stay in the inventory instead of being removed.
	/// </summary>
	private List<uint> _retain_item_list = new List<uint>();
	
	public Dictionary<GameConstants.QUEST_EVENT_ID, List<ResponseObject>> _quest_event_reponse_list =
		new Dictionary<GameConstants.QUEST_EVENT_ID, List<ResponseObject>>();
	
	private string _quest_name;
	
	public bool _is_quest_started;

	public bool _is_quest_complete;
	
	private bool _is_current_quest;
	
	private uint _next_quest_id; 
	
	/// <summary>
	/// Completion is tested by checking each required id against this list, so the order of entries
	/// and any duplicates don't affect the result. The last entry is read as the most recently
	/// found item.
	/// </summary>
	public List<uint> _found_quest_item_list = new List<uint>();
	
	/// <summary>
	/// Filled by the constructor for COMPLETE_OBJECT quests from items the inventory already holds;
	/// the drop handler removes entries.
	/// </summary>
	public List<uint> _quest_item_in_inventory_list = new List<uint>();
	
	private GameConstants.QUEST_STATE _current_state;
	
	/// <summary>
	/// Sprite id of the object that COMPLETE_OBJECT quest items are dropped onto; also used as the
	/// command target on completion.
	/// </summary>
	private uint _complete_object_base;
	
	private SpriteManager _sprite_manager;

	private DialogueManager _dialogue_manager;

	private SceneManager _scene_manager;

	private QuestManager _quest_manager;
	
	private Inventory _inventory;
	
	private EventResponseExecutor _event_response_executor;

	private CommandManager _command_manager;

	private SceneInfoXMLReader _scene_info_xml_reader;

	private Hint _hint;

	private QuestHintConfig _hint_config = new QuestHintConfig();
	
	/// <summary>
	/// Stays null when no MyCamera object exists at construction; every use below checks for null
	/// first.
	/// </summary>
	private SORT_UI _sort_ui;
	
	private ParticlesManager _particle_manager;

	private SoundManager _sound_manager;
	
	/// <summary>
	/// Sets no manager references and no lists beyond the field defaults; QuestItem's constructor
	/// chains here.
	/// </summary>
	public Quest()
	{
	}
	
	public Quest (uint quest_id, GameConstants.QUEST_TYPE quest_type)
	{
		_quest_id = quest_id;
		
		_quest_type = quest_type;
		
		// Example: a HO quest with id 7 is named "HO_7".
		_quest_name = _quest_type.ToString() + "_" + _quest_id.ToString();
		
		
	} 

	public Quest(uint quest_id, 
	             uint next_quest_id, 
	             GameConstants.QUEST_TYPE quest_type, 
	             GameConstants.QUEST_STATE current_state, 
	             List<uint> quest_item_list, 
	             List<uint> found_item_list,
	             uint complete_object_base,
	             List<uint> reward_list,
	             Dictionary<GameConstants.QUEST_EVENT_ID, List<ResponseObject>> quest_event_reponse_list,
	             Dictionary<GameConstants.QUEST_STATE, List<QuestHint>> quest_hint_list,
				 List<uint> retain_item_list)
	{


		// Every manager comes from the GameGlobals object, so that object and these components
		// must be in the scene before a quest is built.
		_sprite_manager = GameObject.Find("GameGlobals").GetComponent<SpriteManager>();

		_dialogue_manager = GameObject.Find("GameGlobals").GetComponent<DialogueManager>();

		_scene_manager = GameObject.Find("GameGlobals").GetComponent<SceneManager>();
		
		_quest_manager = GameObject.Find("GameGlobals").GetComponent<QuestManager>();

		_inventory = GameObject.Find("GameGlobals").GetComponent<Inventory>();
		
		_event_response_executor = new EventResponseExecutor();
		
		_hint = GameObject.Find("GameGlobals").GetComponent<Hint>();
		
		_command_manager = GameObject.Find("GameGlobals").GetComponent<CommandManager>();

		_particle_manager = GameObject.Find("GameGlobals").GetComponent<ParticlesManager>();

		_sound_manager = GameObject.Find("GameGlobals").GetComponent<SoundManager>();

		if(GameObject.Find("MyCamera") != null)
		{
			_sort_ui = GameObject.Find("MyCamera").GetComponent<MyCamera>()._sort_ui;
		}
		
		_scene_info_xml_reader = new SceneInfoXMLReader();

		_quest_id = quest_id;
		
		_next_quest_id = next_quest_id;
		
		_quest_type = quest_type;
		
		// State comes straight from the caller, so a quest can be rebuilt in any state, including
		// FINISHED.
		setQuestState(current_state);
		
		_quest_name = _quest_type.ToString() + "_" + _quest_id.ToString();
		
		// The dictionaries and lists are stored by reference, not copied, so the caller and this
		// quest share them and edits through either are seen by both.
		_quest_event_reponse_list = quest_event_reponse_list;
		
		_hint_config._quest_hint_list = quest_hint_list;
		
		_quest_item_list = quest_item_list;
		
		_found_quest_item_list = found_item_list;
		
		_reward_list = reward_list;
		
		_retain_item_list = retain_item_list;
		
		_complete_object_base = complete_object_base;
		
		// Records which required items the inventory already holds at construction time, checked
		// once here.
		if(_quest_type == GameConstants.QUEST_TYPE.COMPLETE_OBJECT)
		{
			foreach(uint _item_id in _quest_item_list)
			{
				if(_inventory.isItemExistInInventory(_item_id))
				{
					_quest_item_in_inventory_list.Add(_item_id);
				}
			}
		}
	}
	
	public List<uint> quest_item_list
	{
		get {return _quest_item_list;}
	}
	
	public List<uint> retain_item_list
	{
		get {return _retain_item_list;}
	}
	
	public QuestHintConfig hint_config
	{
		get {return _hint_config;}
	}
	
	public void addCompleteObjectBase(uint id)
	{
		_complete_object_base = id;
	}
	
	public uint complete_object_base
	{
		get { return _complete_object_base; }
	}
	
	
	/// <summary>
	/// If the event's list already has a response with this RESPONSE_ID, that response is removed
	/// (the last one, if several match) and the new one is appended. The list's run order can
	/// therefore change: [SHOW_DIALOGUE, PLAY_SOUND] plus a new SHOW_DIALOGUE gives [PLAY_SOUND,
	/// new SHOW_DIALOGUE].
	/// </summary>
	public void addNewQuestEvent(GameConstants.QUEST_EVENT_ID quest_event_id, GameConstants.RESPONSE_ID response_id, string action)
	{
		List<ResponseObject> response_list;
		// Starts as an object that is not in the list, so the Remove below does nothing when no id
		// matches.
		ResponseObject replaced_response_object = new ResponseObject();
		ResponseObject new_response_object = new ResponseObject();
		
		new_response_object.id = response_id;
		new_response_object.action = action;
		
		if(_quest_event_reponse_list.ContainsKey(quest_event_id))
		{
			response_list = _quest_event_reponse_list[quest_event_id];
		}
		else
		{
			response_list = new List<ResponseObject>();
		}
		
		foreach (ResponseObject response_object in response_list)
		{
			if(response_object.id == response_id)
			{
				replaced_response_object = response_object;
			}
		}

		response_list.Remove(replaced_response_object);
		
		response_list.Add(new_response_object);
		
		if(_quest_event_reponse_list.ContainsKey(quest_event_id))
			_quest_event_reponse_list[quest_event_id] = response_list;
		else
			_quest_event_reponse_list.Add(quest_event_id, response_list);
		
	}
	
	
	
	public string getQuestName()
	{
		return _quest_name;
	}
	
	public uint getQuestId()
	{
		return _quest_id;
	}
	
	public GameConstants.QUEST_TYPE getQuestType()
	{
		return _quest_type;
	}
	
	public GameConstants.QUEST_STATE getQuestState()
	{
		return _current_state;
	}
	
	public void setQuestState(GameConstants.QUEST_STATE quest_state)
	{
		_current_state = quest_state;
	}
	
	public void setCurrentQuest()
	{
		_is_current_quest = true;
	}
	
	/// <summary>
	/// Sends each HO item's display name and id to the UI, then calls InitHo. Display names come
	/// from QuestManager.display_name_list, keyed by the sprite's display-name id. Every quest item
	/// must resolve to a sprite here.
	/// </summary>
	private void setHOData()
	{
		if(_quest_type == GameConstants.QUEST_TYPE.HO)
		{
			foreach (uint item_id in _quest_item_list)
			{
				GameObject hidden_object = _sprite_manager.getSpriteById(item_id);
				
				Sprite hidden_object_sprite = hidden_object.GetComponent<Sprite>();
				
				if(_sort_ui != null)
				{
					_sort_ui.setHoItem(_quest_manager.display_name_list[hidden_object_sprite._display_name_id], (int)hidden_object_sprite._id);
				}
			}
			
			if(_sort_ui != null)
			{
				_sort_ui.InitHo();
			}
			
		}
	}
	
	public uint getNextQuest()
	{
		return _next_quest_id;
	}

	public void setNextQuest(uint next_quest_id)
	{
		_next_quest_id = next_quest_id;
	}

	public void addItemToQuestItemList(uint object_id)
	{
		if(!_quest_item_list.Contains(object_id))
		{
			_quest_item_list.Add(object_id);
		}
		
	}
	
	public void removeItemFromQuestItemList(uint object_id)
	{
		if(_quest_item_list.Contains(object_id))
		{
			_quest_item_list.Remove(object_id);
		}
	}
	
	public void addItemToRewardList(uint object_id)
	{
		if(!_reward_list.Contains(object_id))
		{
			_reward_list.Add(object_id);
		}
	}
	
	public void removeItemFromRewardList(uint object_id)
	{
		if(_reward_list.Contains(object_id))
		{
			_reward_list.Remove(object_id);
		}
	}

	public void addItemToRetainItemsList(uint object_id)
	{
		if(!_retain_item_list.Contains(object_id))
		{
			_retain_item_list.Add(object_id);
		}
	}
	
	public void removeItemFromRetainItemsList(uint object_id)
	{
		if(_retain_item_list.Contains(object_id))
		{
			_retain_item_list.Remove(object_id);
		}
	}
	
	/// <summary>
	/// Returns false as soon as a required item or the base object is missing from SpriteManager.
	/// Listeners added for earlier items stay in place, and _is_quest_started is already true.
	/// </summary>
	public bool startQuest()
	{
		_is_quest_started = true;
		
		// For an unfinished HO quest the UI list is built first and then items already in
		// _found_quest_item_list are marked, before any listener is added.
		if(_quest_type == GameConstants.QUEST_TYPE.HO && _current_state != GameConstants.QUEST_STATE.FINISHED)
		{
			setHOData();
			
			restoreFoundHOItems();	
		}
		
		// Only a CLOSED quest fires QUEST_START, so starting an ACTIVATED or PROGRESS quest again
		// doesn't repeat its start responses.
		if(_current_state == GameConstants.QUEST_STATE.CLOSED)
		{
			setQuestState(GameConstants.QUEST_STATE.ACTIVATED);
			
			if(_quest_event_reponse_list.ContainsKey(GameConstants.QUEST_EVENT_ID.QUEST_START))
			{
				List<ResponseObject> response = _quest_event_reponse_list[GameConstants.QUEST_EVENT_ID.QUEST_START];
				
				_command_manager.executeCommandList(response, null);
			}
		}
		
		// OTHER_QUESTS_COMPLETE has no case: it adds no listeners and returns true.
		switch (_quest_type)
		{
			case GameConstants.QUEST_TYPE.HO:
		
				foreach (uint item_id in _quest_item_list)
				{
					if(_sprite_manager.getSpriteById(item_id) != null)
					{
						GameObject hidden_object = _sprite_manager.getSpriteById(item_id);
			
						Button hidden_object_button = hidden_object.GetComponent<Button>();
			
						hidden_object_button.addEventListener(CUSTOM_EVENT.CLICK, onHOQuestItemClick);
					}
					else
					{
						return false;
					}
				}
			break;
			
			case GameConstants.QUEST_TYPE.COMPLETE_OBJECT:

				GameObject complete_gameObject = _sprite_manager.getSpriteById(_complete_object_base);

				if(complete_gameObject != null)
				{
					Button complete_button = complete_gameObject.GetComponent<Button>();
					
					complete_button.addEventListener(CUSTOM_EVENT.DROP_ITEM, onItemDropOnCompleteObject);
				}
				else
				{
					return false;
				}
				
			break;
			
			case GameConstants.QUEST_TYPE.FIND_OBJECT:
			
				foreach (uint item_id in _quest_item_list)
				{
					if(_sprite_manager.getSpriteById(item_id) != null)
					{
						GameObject hidden_object = _sprite_manager.getSpriteById(item_id);
			
						Button hidden_object_button = hidden_object.GetComponent<Button>();
					
						if(hidden_object_button != null)
						{
							hidden_object_button.addEventListener(CUSTOM_EVENT.CLICK, onFindObjectQuestItemClick);
						}
						else
						{
							Debug.Log("@@@@@@@@@@@@@@@@@ button not found!");
						}	
					}
					else
					{
						return false;
					}
				}
		
			break;
		}
		return true;
	}
	
	/// <summary>
	/// Records the clicked sprite's id, marks it in the UI, and plays the found sound and a
	/// particle effect at the object before checking for completion.
	/// </summary>
	private void onHOQuestItemClick(BaseEvent evt)
	{
		if(_current_state != GameConstants.QUEST_STATE.FINISHED)
		{
			GameObject hidden_object = (GameObject) evt.currentTarget;
			
			Sprite hidden_object_sprite = hidden_object.GetComponent<Sprite>(); 
			
			_found_quest_item_list.Add(hidden_object_sprite._id);
			
			if(_sort_ui != null)
			{
				_sort_ui.setFoundHoItem(_quest_manager.display_name_list[hidden_object_sprite._display_name_id], (int)hidden_object_sprite._id);
			}
			
			
			_sound_manager.playSound("Found Object HO sound", false, hidden_object);
				
			_particle_manager.createParticle(hidden_object.transform.position);
			
			bool quest_found = false;
			
			// quest_found becomes true only when the loop ends without a missing item. With an
			// empty item list it stays false, so the quest cannot complete here. Example: required
			// {5, 9} with found {5} breaks on 9 and gives false; once 9 is found, both pass and
			// the result is true.
			foreach(uint quest_item_id in _quest_item_list)
			{
				if(!_found_quest_item_list.Contains(quest_item_id))
				{
					quest_found = false;
					break;
				}
				quest_found = true;
			}		

			if(quest_found)
			{
				// questComplete runs no responses for HO quests; the UI's hoComplete follows it.
				questComplete();
				
				if(_sort_ui != null)
				{
					_sort_ui.hoComplete();
				}
			}
		}
	}
	
	/// <summary>
	/// The drop event carries dropped_item_id in its arguments, and drops of items outside the
	/// quest list are ignored. _is_inventory_used is set only after a quest item is dropped.
	/// </summary>
	private void onItemDropOnCompleteObject(BaseEvent evt)
	{
		if(_current_state != GameConstants.QUEST_STATE.FINISHED)
		{
			uint dropped_item_id = (uint)evt.arguments["dropped_item_id"];
			
			if(_quest_item_list.Contains(dropped_item_id))
			{
				// The retain check and the removal both act on the inventory's currently selected
				// item.
				if(!_retain_item_list.Contains(_inventory._selected_inventory_item._id))
				{
					_inventory.removeItemFromInventory(_inventory._selected_inventory_item);
					_quest_item_in_inventory_list.Remove(_inventory._selected_inventory_item._id);
				}
				
				_found_quest_item_list.Add(dropped_item_id);
				
				bool quest_found = false;
			
				foreach(uint quest_item_id in _quest_item_list)
				{
					if(!_found_quest_item_list.Contains(quest_item_id))
					{
						quest_found = false;
						break;
					}
					quest_found = true;
				}
				
				if(quest_found)
				{
					questComplete();
				}
				
				_quest_manager._is_inventory_used = true;
			}
		}
	}
	
	/// <summary>
	/// Lets another quest's completion count as a found item; quest_id must be in _quest_item_list.
	/// </summary>
	public void onOtherQuestComplete(uint quest_id)
	{
		if(_current_state != GameConstants.QUEST_STATE.FINISHED)
		{
			if(_quest_item_list.Contains(quest_id))
			{
				_found_quest_item_list.Add(quest_id);
				
				bool quest_found = false;
		
				foreach(uint quest_item_id in _quest_item_list)
				{
					if(!_found_quest_item_list.Contains(quest_item_id))
					{
						quest_found = false;
						break;
					}
					quest_found = true;
				}
				
				if(quest_found)
				{
					questComplete();
				}	
			}
		}
	}
	
	/// <summary>
	/// Each click sets PROGRESS and shows a normal hint, so the PROGRESS hints, which are matched
	/// per item, apply from the first find onward.
	/// </summary>
	private void onFindObjectQuestItemClick(BaseEvent evt)
	{
		GameObject hidden_object = (GameObject) evt.currentTarget;
			
		Sprite hidden_object_sprite = hidden_object.GetComponent<Sprite>();
		
		Button hidden_object_button = hidden_object.GetComponent<Button>();
		
		if(_current_state != GameConstants.QUEST_STATE.FINISHED)
		{
			setQuestState(GameConstants.QUEST_STATE.PROGRESS);
		
			_found_quest_item_list.Add(hidden_object_sprite._id);
		
			_hint.showNormalHint(); 

			bool quest_found = false;
		
			foreach(uint quest_item_id in _quest_item_list)
			{
				if(!_found_quest_item_list.Contains(quest_item_id))
				{
					quest_found = false;
					break;
				}
				quest_found = true;
			}

			if(quest_found && _current_state != GameConstants.QUEST_STATE.FINISHED)
			{
				questComplete();
			}
		}
	}

	/// <summary>
	/// QuestManager is notified first, while this quest's state is not yet FINISHED.
	/// _is_quest_complete and FINISHED are set afterward.
	/// </summary>
	private void questComplete()
	{
		_quest_manager.questComplete(_quest_id);
		
		if(_quest_type != GameConstants.QUEST_TYPE.OTHER_QUESTS_COMPLETE && _quest_type != GameConstants.QUEST_TYPE.HO)
		{
			executeQuestCompleteResponses();
		}
		_is_current_quest = false;
		
		_is_quest_complete = true;
		
		setQuestState(GameConstants.QUEST_STATE.FINISHED);
	}

	/// <summary>
	/// Chooses the object passed as command target. For OTHER_QUESTS_COMPLETE it uses the first
	/// listed quest: its base object if that quest is COMPLETE_OBJECT, or its last found item if it
	/// is FIND_OBJECT. For COMPLETE_OBJECT it uses this quest's base object, and otherwise the last
	/// found item. Reward items are then handed to the inventory even when no QUEST_COMPLETE
	/// responses exist.
	/// </summary>
	public void executeQuestCompleteResponses()
	{

		if(_quest_event_reponse_list.ContainsKey(GameConstants.QUEST_EVENT_ID.QUEST_COMPLETE))
		{
			List<ResponseObject> response = _quest_event_reponse_list[GameConstants.QUEST_EVENT_ID.QUEST_COMPLETE];
			
			GameObject last_clicked_gameObject = null;
			
			if(_quest_type == GameConstants.QUEST_TYPE.OTHER_QUESTS_COMPLETE)
			{
				if(_quest_item_list.Count > 0)
				{
					Quest quest_item = _quest_manager.quest_list[_quest_item_list[0]];
					
					if(quest_item != null)
					{
						if(quest_item.getQuestType() == GameConstants.QUEST_TYPE.COMPLETE_OBJECT)
						{
							last_clicked_gameObject = _sprite_manager.getSpriteById(quest_item._complete_object_base);
						}
						else if(quest_item.getQuestType() == GameConstants.QUEST_TYPE.FIND_OBJECT)
						{
							last_clicked_gameObject = _sprite_manager.getSpriteById(quest_item._found_quest_item_list[quest_item._found_quest_item_list.Count - 1]);
						}
					}
				}
			}
			else if(_quest_type == GameConstants.QUEST_TYPE.COMPLETE_OBJECT)
			{
				last_clicked_gameObject = _sprite_manager.getSpriteById(_complete_object_base);
			}
			else
			{
				// Needs at least one found item; with an empty list the index is -1 and List
				// throws ArgumentOutOfRangeException.
				last_clicked_gameObject = _sprite_manager.getSpriteById(_found_quest_item_list[_found_quest_item_list.Count - 1]);
			}
			
			
			
			_command_manager.executeCommandList(response, last_clicked_gameObject);
		}
		
		// Each reward sprite becomes an InventoryItem. Its icon is the HiddenObject's
		// inventory_icon, or the object's material texture when that is null. It is added with
		// animate_item 1, and the scene sprite is then hidden.
		foreach (uint item_id in _reward_list)
		{
			GameObject reward_object = _sprite_manager.getSpriteById(item_id);
			
			Sprite reward_sprite = reward_object.GetComponent<Sprite>();
			
			HiddenObject reward_hidden_object = reward_object.GetComponent<HiddenObject>();
			
			string display_name = _scene_info_xml_reader.getDiaplayNameById(reward_sprite._display_name_id);
		
			Texture icon_to_display = null;
			
			if(reward_hidden_object.inventory_icon != null)
			{
				icon_to_display = reward_hidden_object.inventory_icon;
			}
			else
			{
				icon_to_display = reward_object.renderer.material.mainTexture;
			}
			
			InventoryItem reward_item = new InventoryItem(reward_sprite._id, 
															reward_sprite._name, 
															icon_to_display,  
															display_name, 
															new Vector3(512,384,0));
			
			_inventory.addItemToInventory(reward_item, 1);
			
			reward_sprite.setVisible(false);
		}
	}
	
	/// <summary>
	/// Marks items found earlier in the UI without sound or particles; it relies on setHOData
	/// having built the UI list first.
	/// </summary>
	private void restoreFoundHOItems()
	{
		foreach (uint quest_item_id in _found_quest_item_list)
		{
			GameObject hidden_object = _sprite_manager.getSpriteById(quest_item_id);
				
			Sprite hidden_object_sprite = hidden_object.GetComponent<Sprite>();
				
			if(_sort_ui != null)
			{
				_sort_ui.setFoundHoItem(_quest_manager.display_name_list[hidden_object_sprite._display_name_id], (int)hidden_object_sprite._id);
			}
		}
	}

}
