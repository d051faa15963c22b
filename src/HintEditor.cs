/*
 * Drives a full-screen IMGUI editor that walks through a chain of screens, chosen by SCREEN_ID, to
 * edit the hints and the next quest of one quest in a scene. Start gathers scene names from the
 * XML folder, and choosing a scene reloads the QuestManager with only that scene's quests. The
 * user then picks a quest, a quest state, a quest item for PROGRESS, and a hint type. The chosen
 * hints live in _added_hint as a comma-separated string of hint IDs, which is written into the
 * quest's hint_config and saved through SceneXMLWriter after each change. _window_name grows as a
 * breadcrumb on each step forward and is rebuilt when going back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class HintEditor : MonoBehaviour {
	
	/// <summary>
	/// Screen identifiers stored in SCREEN_ID; they only need to be distinct, since
	/// hintEditorWindow switches on them.
	/// </summary>
	private const uint SCENE_LIST_SCREEN = 1;
	private const uint QUEST_LIST_SCREEN = 2;
	private const uint QUEST_STATE_SCREEN = 3;
	private const uint HINT_TYPE_SCREEN = 4;
	private const uint HINT_SCREEN = 5;
	private const uint NEXT_QUEST_LIST_SCREEN = 6;
	private const uint QUEST_ITEM_SCREEN = 7;
	private const uint NEXT_QUEST_SCENE_LIST_SCREEN = 8;

	/// <summary>
	/// Size in pixels of most list buttons; an x of Screen.width / 2 - 115 centres a 230-wide
	/// button.
	/// </summary>
	private const uint BUTTON_WIDTH = 230;
	private const uint BUTTON_HEIGHT = 25; 

	private QuestManager _quest_manager;

	private Rect _hint_editor_rect;

	private SceneInfoXMLReader _scene_info_xml_reader;
	private SceneXMLWriter _scene_xml_writer;

	private List<string> _scene_list = new List<string>();

	private string _selected_scene_name;
	private Quest _selected_quest;
	private GameConstants.QUEST_STATE _selected_quest_state;
	private GameConstants.HINT_TYPE _selected_hint_type;
	private uint _selected_quest_item_id;

	/// <summary>
	/// Quest item IDs of the selected quest mapped to display names; getQuestItemsInfo fills it
	/// when PROGRESS is chosen, and the hint screen reads it again when going back.
	/// </summary>
	private Dictionary<uint, string> _selected_quest_items_info = new Dictionary<uint, string>();

	/// <summary>
	/// Comma-separated hint IDs for the current state, item and hint type, for example "3,7,9"; it
	/// is read from and written back to the selected quest's hint_config.
	/// </summary>
	private string _added_hint;

	/// <summary>
	/// Next-quest candidates; first loaded from all scenes, then replaced by one scene's quests
	/// when a scene is picked on the next-quest scene screen.
	/// </summary>
	private List<QuestStruct> _quests_in_all_scenes = new List<QuestStruct> ();

	private string _window_name = "Hint Editor";
	/// <summary>
	/// Current screen; button handlers change it, and the next OnGUI pass draws the new screen.
	/// </summary>
	private uint SCREEN_ID = SCENE_LIST_SCREEN;
	/// <summary>
	/// Scrollbar values run from 0 to 1; at 1 a list is drawn unshifted, and lower values move its
	/// buttons up by as much as 30 pixels per entry.
	/// </summary>
	private float _left_panel_scroll_value = 1.0f;
	private float _right_panel_scroll_value = 1.0f;

	/*
	 * All one time Initialisations are done
	 */
	
	void Awake () {
		// The rect is taken from the screen size once, at Awake.
		_hint_editor_rect = new Rect (0, 0, Screen.width, Screen.height);

		// Find returns null if no object named GameGlobals exists, and the GetComponent call on it
		// then throws.
		_quest_manager = GameObject.Find ("GameGlobals").GetComponent<QuestManager> ();
		
		_scene_info_xml_reader = new SceneInfoXMLReader ();
		_scene_xml_writer = new SceneXMLWriter ();
	}

	void Start ()
	{
		// Each .xml file name in the XML Files folder, without its extension, is taken as a scene
		// name, in the order Directory.GetFiles returns them.
		string[] all_file_names = Directory.GetFiles (FileIO.getXMLFilesFolderPath () + "/XML Files/", "*.xml");

		for (int i = 0; i < all_file_names.Length; i++) {
		
			_scene_list.Add (Path.GetFileNameWithoutExtension (all_file_names [i]));
		}

		_quests_in_all_scenes = _quest_manager.loadQuestsFromAllScene ();
	}

	void OnGUI () 
	{
		// Window id 0 is drawn on every GUI event; all screen drawing and input handling happens
		// in hintEditorWindow.
		GUI.Window (0, _hint_editor_rect, hintEditorWindow, _window_name);
	}

	private void hintEditorWindow (int windowID) 
	{	
		switch (SCREEN_ID) {
		case SCENE_LIST_SCREEN:
		
			// Offset example: with 10 scenes and the scrollbar at 0.5, each button moves by (0.5 -
			// 1) * 30 * 10 = -150 pixels.
			_right_panel_scroll_value = GUI.VerticalScrollbar (new Rect (_hint_editor_rect.width - 25, 30, 15, _hint_editor_rect.height - 15), _right_panel_scroll_value, 0.0f, 1.0f, 0.0f);

			if (GUI.Button (new Rect (_hint_editor_rect.width/4 - 115, 25, 95, 55), "Level\nEditor ")) {
				
				Application.LoadLevelAsync("Level Editor");
			}
			
			int i = 0;
			foreach (string scene_name in _scene_list) {
			
				if (GUI.Button (new Rect (Screen.width / 2 - 115, 50 + i * 30 + ((_right_panel_scroll_value - 1.0f) * 30 * _scene_list.Count), BUTTON_WIDTH, BUTTON_HEIGHT), scene_name)) {
					
					_selected_scene_name = scene_name;
					_window_name = scene_name;
					// Clearing before loading leaves quest_list holding only the chosen scene's
					// quests, and the quest list screen then shows those.
					_quest_manager.clearQuestManager();
					_quest_manager.loadQuestsFromScene(scene_name);
					_right_panel_scroll_value = 1.0f;
					SCREEN_ID = QUEST_LIST_SCREEN;
				}
				
				i++;
			}

			break;
	
		case QUEST_LIST_SCREEN:
			
			_right_panel_scroll_value = GUI.VerticalScrollbar (new Rect (_hint_editor_rect.width - 25, 30, 15, _hint_editor_rect.height - 15), _right_panel_scroll_value, 0.0f, 1.0f, 0.0f);
			
			uint j = 0;
			foreach (Quest quest in _quest_manager.quest_list.Values) {
					
				if (GUI.Button (new Rect (Screen.width / 2 - 115, 50 + j * 30 + ((_right_panel_scroll_value - 1.0f) * 30 * _quest_manager.quest_list.Values.Count), BUTTON_WIDTH, BUTTON_HEIGHT), quest.getQuestName())) {
					
					_selected_quest = quest;
					// The breadcrumb grows on each step, for example SceneA becomes SceneA /
					// QuestName.
					_window_name = _window_name + " / " + quest.getQuestName();
					_right_panel_scroll_value = 1.0f;
					SCREEN_ID = QUEST_STATE_SCREEN;
				}

				j++;
			}
			
			if (GUI.Button (new Rect (0, 0, 50, 25), "<--")) {
				
				_window_name = "Hint Editor";
				SCREEN_ID = SCENE_LIST_SCREEN;
			}

			break;

		case QUEST_STATE_SCREEN:
			
			// One button per QUEST_STATE; casting k back to the enum assumes its values are
			// numbered 0, 1, 2 and so on in declaration order.
			for (uint k = 0; k < Enum.GetValues(typeof(GameConstants.QUEST_STATE)).Length; k++) {

				string quest_state = Enum.GetName(typeof(GameConstants.QUEST_STATE), k);
				
				if (GUI.Button (new Rect (Screen.width / 2 - 115, 50 + k * 30, BUTTON_WIDTH, BUTTON_HEIGHT), quest_state)) {
					
					_selected_quest_state = (GameConstants.QUEST_STATE)k;
					_window_name = _window_name + " / " + quest_state;

					// Only PROGRESS hints are kept per quest item, so that state goes through the
					// item screen; other states use item ID 0.
					if(_selected_quest_state == GameConstants.QUEST_STATE.PROGRESS)
					{
						_selected_quest_items_info = getQuestItemsInfo();
						SCREEN_ID = QUEST_ITEM_SCREEN;
					}
					else
					{
						_selected_quest_item_id = 0;
						SCREEN_ID = HINT_TYPE_SCREEN;
					}
				}
			}

			// Opens the next-quest branch, which leaves the state and hint selections as they are.
			if (GUI.Button (new Rect (Screen.width - 230, 50, BUTTON_WIDTH, BUTTON_HEIGHT), "Set Next Quest")) {
						
				SCREEN_ID = NEXT_QUEST_SCENE_LIST_SCREEN;				
			}

			if (GUI.Button (new Rect (0, 0, 50, 25), "<--")) {
				
				_window_name = _selected_scene_name;
				SCREEN_ID = QUEST_LIST_SCREEN;
			}
			
			break;

		case QUEST_ITEM_SCREEN:

			_right_panel_scroll_value = GUI.VerticalScrollbar (new Rect (_hint_editor_rect.width - 25, 30, 15, _hint_editor_rect.height - 15), _right_panel_scroll_value, 0.0f, 1.0f, 0.0f);

			uint l = 0;
			foreach (KeyValuePair<uint, string> quest_item_info in _selected_quest_items_info) {
			
				// Labels show the name and then the ID, for example "Key - 12"; items not found
				// among the scene objects read "NA - 12".
				if (GUI.Button (new Rect (Screen.width / 2 - 115, 50 + l * 30, BUTTON_WIDTH, BUTTON_HEIGHT), quest_item_info.Value + " - " + quest_item_info.Key)) {
				
					_selected_quest_item_id = quest_item_info.Key;
					_window_name = _window_name + " / " + quest_item_info.Value;
					_right_panel_scroll_value = 1.0f;
					SCREEN_ID = HINT_TYPE_SCREEN;
				}

				l++;
			}

			if (GUI.Button (new Rect (0, 0, 50, 25), "<--")) {
				
				_window_name = _selected_scene_name + "/" + _selected_quest.getQuestName();
				SCREEN_ID = QUEST_STATE_SCREEN;
			}

			break;

		case NEXT_QUEST_SCENE_LIST_SCREEN:
			
			_right_panel_scroll_value = GUI.VerticalScrollbar (new Rect (_hint_editor_rect.width - 25, 30, 15, _hint_editor_rect.height - 15), _right_panel_scroll_value, 0.0f, 1.0f, 0.0f);
			
			int h = 0;
			foreach (string scene_name in _scene_list) {
				
				if (GUI.Button (new Rect (Screen.width / 2 - 115, 50 + h * 30 + ((_right_panel_scroll_value - 1.0f) * 30 * _scene_list.Count), BUTTON_WIDTH, BUTTON_HEIGHT), scene_name)) {
					
					// The candidates become the chosen scene's quests as read from its XML, not
					// the ones held by QuestManager.
					_quests_in_all_scenes = _scene_info_xml_reader.getQuestListFromScene(scene_name);
					_right_panel_scroll_value = 1.0f;
					SCREEN_ID = NEXT_QUEST_LIST_SCREEN;
				}
				
				h++;
			}

			if (GUI.Button (new Rect (0, 0, 50, 25), "<--")) {

				SCREEN_ID = QUEST_STATE_SCREEN;
			}
			
			break;

		case NEXT_QUEST_LIST_SCREEN:

			GUI.Box (new Rect (5, 25, _hint_editor_rect.width/2 - 5, _hint_editor_rect.height - 30), "Quests");
			GUI.Box (new Rect (_hint_editor_rect.width/2 + 5, 25, _hint_editor_rect.width/2 - 10, _hint_editor_rect.height - 30), "Added Next Quest");

			_left_panel_scroll_value = GUI.VerticalScrollbar (new Rect (_hint_editor_rect.width/2 - 20, 30, 15, _hint_editor_rect.height - 15), _left_panel_scroll_value, 0.0f, 1.0f, 0.0f);

			uint m = 0;
			// The selected quest itself is never offered. Its current next quest sits alone in the
			// right panel, and all others stack in the left panel, where only m counts rows.
			foreach(QuestStruct quest_struct in _quests_in_all_scenes) {
			
				if(quest_struct._quest_id != _selected_quest.getQuestId())
				{
					if(quest_struct._quest_id == _selected_quest.getNextQuest())
					{
						if(GUI.Button(new Rect( _hint_editor_rect.width/2 + (_hint_editor_rect.width/4 - 115), 50, BUTTON_WIDTH, BUTTON_HEIGHT), quest_struct._quest_type + " " + quest_struct._quest_id))
						{
							// Clicking the current next quest clears the link by storing 0, both
							// on the quest and in the scene XML.
							_selected_quest.setNextQuest(0);		
							saveNextQuestId(0);
						}
					}
					else
					{
						if (GUI.Button (new Rect (_hint_editor_rect.width / 4 - 115, 50 + 30 * m + ((_left_panel_scroll_value - 1.0f) * 30 * _quests_in_all_scenes.Count), BUTTON_WIDTH, BUTTON_HEIGHT), quest_struct._quest_type + " " + quest_struct._quest_id)) {
						
							// Picking another quest replaces any previous next quest, and the next
							// frame draws it in the right panel.
							_selected_quest.setNextQuest(quest_struct._quest_id);		
							saveNextQuestId(quest_struct._quest_id);
						}
					
						m++;
					}
				}
			}

			if (GUI.Button (new Rect (0, 0, 50, 25), "<--")) {
				
				_window_name = _selected_scene_name + "/" + _selected_quest.getQuestName();
				SCREEN_ID = QUEST_STATE_SCREEN;
			}
			
			break;
	
		case HINT_TYPE_SCREEN:
					
			for (uint n = 0; n < Enum.GetValues(typeof(GameConstants.HINT_TYPE)).Length; n++) {
				
				// TOOL_TIP is never offered here; its row is left empty because y is computed from
				// n.
				if((GameConstants.HINT_TYPE)n != GameConstants.HINT_TYPE.TOOL_TIP)
				{
					string hint_type = Enum.GetName(typeof(GameConstants.HINT_TYPE), n);

					if (GUI.Button (new Rect (Screen.width / 2 - 115, 50 + n * 30, 230, 25), hint_type)) {
						
						_selected_hint_type = (GameConstants.HINT_TYPE)n;
						
						// Loads the stored hint string for this state, item and type, so the hint
						// screen starts from the saved list.
						_added_hint = _selected_quest.hint_config.getHint (_selected_quest_state, _selected_quest_item_id, _selected_hint_type);
						
						_window_name = _window_name + " / " + hint_type;
						SCREEN_ID = HINT_SCREEN;
					}
				}
			}

			if (GUI.Button (new Rect (0, 0, 50, 25), "<--")) {
							
				if(_selected_quest_state == GameConstants.QUEST_STATE.PROGRESS)
				{
					_window_name = _selected_scene_name + "/" + _selected_quest.getQuestName() + "/" + _selected_quest_state;
					SCREEN_ID = QUEST_ITEM_SCREEN;
				}
				else
				{
					_window_name = _selected_scene_name + "/" + _selected_quest.getQuestName();
					SCREEN_ID = QUEST_STATE_SCREEN;
				}
			}

			break;
			
		case HINT_SCREEN:
			
			// The shared skin is switched to left-aligned text for the long hint buttons and set
			// back to centred before the back button, so other screens keep centred labels.
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
			
			GUI.Box (new Rect (5, 25, _hint_editor_rect.width/2 - 5, _hint_editor_rect.height - 30), "Hint List");
			
			GUI.Box (new Rect (_hint_editor_rect.width/2 + 5, 25, _hint_editor_rect.width/2 - 10, _hint_editor_rect.height - 30), "Added Hint");
			
			_left_panel_scroll_value = GUI.VerticalScrollbar (new Rect (_hint_editor_rect.width/2 - 20, 30, 15, _hint_editor_rect.height - 15), _left_panel_scroll_value, 0.0f, 1.0f, 0.0f);
			
			_right_panel_scroll_value = GUI.VerticalScrollbar (new Rect (_hint_editor_rect.width - 25, 30, 15, _hint_editor_rect.height - 15), _right_panel_scroll_value, 0.0f, 1.0f, 0.0f);
			
			// Splitting an empty string yields one empty token, which matches no hint ID, so with
			// no added hints every hint shows on the left.
			string[] tokens = _added_hint.Split(',');
        	List<string> added_hint_id_list = new List<string> ();
        	foreach (string token in tokens) {
           		 added_hint_id_list.Add (token);
        	}

			uint hint_on_left_count = 0;
			uint hint_on_right_count = 0;
			
			// The whole hint catalogue is reread from the Hints XML on each GUI event.
			List<HintStruct> hint_name_list = _scene_info_xml_reader.getHintNameList ("Hints");
			int total_hints_count = hint_name_list.Count;
			
			foreach (HintStruct hint_struct in hint_name_list) {
				
				uint id = hint_struct._id;
				
				// Hints whose ID is in the added list go to the right panel and the rest go to the
				// left; each panel keeps its own row count.
				if (added_hint_id_list.Contains (id.ToString())) {
					
					if (GUI.Button (new Rect (_hint_editor_rect.width / 2 + (_hint_editor_rect.width/4 - 230), 50 + hint_on_right_count * 30 + ((_right_panel_scroll_value - 1.0f) * 30 * total_hints_count), 460, 25), hint_struct._id + "-->" + hint_struct._hint)) {
						
						// Removing rebuilds the string from the remaining IDs in order: "3,7,9"
						// minus 7 gives "3,9", and removing the last ID gives an empty string.
						added_hint_id_list.Remove(id.ToString());
						
						_added_hint = string.Empty;							
						
						for (int idx = 0; idx < added_hint_id_list.Count; idx++) {

							if (_added_hint == string.Empty) {
								
								_added_hint = added_hint_id_list [idx];
							} else {
								
								_added_hint = _added_hint + "," + added_hint_id_list [idx];
							}
						}

						_selected_quest.hint_config.addNewHint (_selected_quest_state, _selected_quest_item_id, _selected_hint_type, _added_hint);
						
						// Reading the string back from hint_config makes the display match what
						// was stored; save then writes the scene file.
						_added_hint = _selected_quest.hint_config.getHint (_selected_quest_state, _selected_quest_item_id, _selected_hint_type);
						save ();
					}
					hint_on_right_count++;
				} else {					
					
					if (GUI.Button (new Rect (_hint_editor_rect.width / 4 - 230, 50 +  hint_on_left_count * 30 + ((_left_panel_scroll_value - 1.0f) * 30 * total_hints_count), 460, 25), hint_struct._id + "-->" + hint_struct._hint)) {
						
						// A specific hint holds one ID, so a click replaces it; other types
						// append, so "3" plus 9 gives "3,9".
						if (_selected_hint_type == GameConstants.HINT_TYPE.SPECIFIC_HINT) {
							
							_added_hint = id.ToString();
						} else {
							
							if (_added_hint == string.Empty) {
								
								_added_hint = id.ToString ();
							} else {
								
								_added_hint = _added_hint + "," + id.ToString ();
							}
						}
						_selected_quest.hint_config.addNewHint (_selected_quest_state, _selected_quest_item_id, _selected_hint_type, _added_hint);
						
						_added_hint = _selected_quest.hint_config.getHint (_selected_quest_state, _selected_quest_item_id, _selected_hint_type);
						
						save ();
					}
					hint_on_left_count++;
				}
			}
			
			GUI.skin.button.alignment = TextAnchor.MiddleCenter;
			
			if (GUI.Button (new Rect (0, 0, 50, 25), "<--")) {
							
				if(_selected_quest_state == GameConstants.QUEST_STATE.PROGRESS)
				{
					// For PROGRESS the item name is looked up in _selected_quest_items_info, which
					// holds the selected item ID because the item was picked from that dictionary.
					_window_name = _selected_scene_name + "/" + _selected_quest.getQuestName() + "/" + _selected_quest_state + "/" + _selected_quest_items_info[_selected_quest_item_id];				
				}
				else
				{
					_window_name = _selected_scene_name + "/" + _selected_quest.getQuestName() + "/" + _selected_quest_state;				
				}
				
				SCREEN_ID = HINT_TYPE_SCREEN;
				// Both scrollbars are reset so the next hint screen opens unscrolled.
				_left_panel_scroll_value = 1.0f;
				_right_panel_scroll_value = 1.0f;
			}
			
			break;
		}
	}

	/// <summary>
	/// Writes the selected quest's hints to its scene's XML; it does nothing until both a scene and
	/// a quest have been chosen.
	/// </summary>
	private void save () {
		
		if (_selected_scene_name != null && _selected_quest != null) {
			
			_scene_xml_writer.saveQuestHints (_selected_scene_name, _selected_quest);
		}
	}

	/// <summary>
	/// Writes the next-quest ID for the selected quest to its scene's XML; 0 clears the link, and
	/// nothing is written before a scene and a quest are chosen.
	/// </summary>
	private void saveNextQuestId (uint next_quest_id) {
		
		if (_selected_scene_name != null && _selected_quest != null) {
			
			_scene_xml_writer.saveNextQuestId (_selected_scene_name, _selected_quest, next_quest_id);
		}
	}

	/// <summary>
	/// Builds the item list for the selected quest from button-object names first, then
	/// hidden-object names, then "NA" for IDs found in neither. Dictionary.Add throws on a repeated
	/// key, so an ID must not appear among both button and hidden objects.
	/// </summary>
	private Dictionary<uint, string> getQuestItemsInfo() {
		
		Dictionary<uint, string> quest_items_info = new Dictionary<uint,string> ();

		// Button Objects
		List<ButtonObjectStruct> all_button_objects_in_scene = _scene_info_xml_reader.getAllButtonObjectsFromScene (_selected_scene_name);
		foreach (ButtonObjectStruct btn_obj_struct in all_button_objects_in_scene) {
						
			if(_selected_quest.quest_item_list.Contains(btn_obj_struct._id))
			{
				quest_items_info.Add(btn_obj_struct._id, btn_obj_struct._name);
			}
		}

		// Hidden Objects
		List<HiddenObjectStruct> all_hidden_objects_in_scene = _scene_info_xml_reader.getHiddenObjectsFromScene (_selected_scene_name);		
		foreach (HiddenObjectStruct hidden_obj_struct in all_hidden_objects_in_scene) {
			
			if(_selected_quest.quest_item_list.Contains(hidden_obj_struct._id))
			{
				quest_items_info.Add(hidden_obj_struct._id, hidden_obj_struct._name);
			}
		}

		// Quest items not found among the scene objects
		foreach (uint quest_item_id in _selected_quest.quest_item_list) {
		
			if(!quest_items_info.ContainsKey(quest_item_id))
			{
				quest_items_info.Add(quest_item_id, "NA");
			}
		}

		return quest_items_info;
	}
}
