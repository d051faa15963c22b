/*
 * Holds the game's shared constants in nested types: numeric enums for screen mode, platform,
 * cursor, events, responses, quests, purchases, difficulty and hints, plus fixed name lists for
 * data files, checkpoints, scenes and cinematics. Other code uses the enums as dictionary keys.
 * MiniGame looks up response lists by EVENT_ID, Quest by QUEST_EVENT_ID, and QuestHintConfig
 * groups hints by QUEST_STATE. Each enum member carries an explicit integer, so renaming a member
 * is harmless but changing its number changes what stored data means.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GameConstants 
{
	//INDEXED ENUM - USED ACROSS CONFIG FILES and CODE - If any changes are made the order of the Constants must be updated in all the files...
							
	public enum SCREEN_MODE
	{
		
		FULL_SCREEN=0,
		WIDE_SCREEN=1,
		WINDOWED=2
	}
	
	public enum HOSTED_PLATFORM
	{
		DESKTOP=0,
		DEVICE=1
	}
	
	public enum CURSOR_STYLE
	{
		NORMAL_CURSOR = 0,
		EXPLORE_CURSOR = 1, 
		TALK_CURSOR = 2,
		PICK_CURSOR = 3, 
		HIDE_CURSOR = 4,
		ROTATE_CURSOR = 5,
	}
	
	/// <summary>
	/// Members are grouped by where the event comes from: pointer input is 0–3, scene and animation
	/// 4–7, movie playback 8–10 and mini-game outcome 11–14. MiniGame's four handlers each look up
	/// one of 11–14.
	/// </summary>
	public enum EVENT_ID
	{
		
		MOUSE_OVER=0,
		CLICK=1,
		MOUSE_OUT=2,
		MOUSE_UP=3,
		
		ANIM_COMPLETE=4,
		SCENE_LOAD=5,
		SCENE_INTIALIZE=6,
		ANIM_START=7,
		
		MOVIE_START=8,
		MOVIE_PAUSE=9,
		MOVIE_END=10,
		
		MINI_GAME_START=11,
		MINI_GAME_SKIP=12,
		MINI_GAME_WIN=13,
		MINI_GAME_LOOSE=14


	}
	
	/// <summary>
	/// Each ResponseObject carries one of these ids. Quest.addNewQuestEvent treats the id as the
	/// identity of a response within an event's list, so a list holds at most one response per id
	/// added through that method.
	/// </summary>
	public enum RESPONSE_ID
	{
		LOAD_SCENE=0,	
		SHOW_DIALOGUE=1,
		PLAY_ANIMATION=2,
		PLAY_ANIMATION_RANDOM_DELAY_LOOP=3,
		TOGGLE_VISIBILITY=4,
		START_QUEST=5, 
		ADD_TO_INVENTORY=6,
		CHANGE_CURSOR=7,
		CLOSE_DIALOGUE=8,
		CHANGE_STATE=9,
		PLAY_VIDEO=10,
		STOP_VIDEO=11,
		PLAY_SOUND=12,
		STOP_SOUND=13,
		CHNGE_BG_SOUND=14,
		PLAY_CUSTOM_ANIMATION=15,
		COIN_FOUND=16,
		LOAD_MINI_GAME=17,
		COPPER_PLATE_FOUND=18,
		SHOW_HUD=19,
		HIDE_HUD=20,
		SHOW_HINT=21,
		PLAY_FIX_SPARKLE=22,
		ADD_INFO_TO_JOURNAL=23,
		SHOW_TUTORIAL_SCREEN=24,
		CLOSE_TUTORIAL_SCREEN=25,
		SHOW_VOICE_OVER_TEXT=26,
		CLOSE_VOICE_OVER_TEXT=27,
		SHOW_CREDIT_SCREEN = 28,
		CHANGE_TEXTURE = 29,
		SHOW_SCENE_NAME = 30,
		SAVE_GAME = 31,
		LOAD_GAME = 32,
		QUICK_LOAD = 33,
		ADD_SPRITE_TO_MIXING_POT = 34,
	}

	/// <summary>
	/// Quest runs the QUEST_START list when startQuest moves a CLOSED quest to ACTIVATED. It runs
	/// the QUEST_COMPLETE list inside executeQuestCompleteResponses.
	/// </summary>
	public enum QUEST_EVENT_ID
	{
		QUEST_START=0
		,QUEST_COMPLETE=1,
	}
	
	//Screen Depths
	
	public struct GUI_DEPTH
	{
		public const int LOADING_SCREEN = 0;
		public const int CAMERA_FADE = 0;
		public const int CUSTOM_CURSOR = 0;
		public const int VIDEO = 0;
		public const int INVENTORY = 0;
		public const int TASK = 0;		
		public const int HUD_BACK = 0;
		public const int HUD_GUIDE_SCREEN = 0;
	}
	
	/// <summary>
	/// Values of Inventory.addItemToInventory's animate_item: 1 animates the item and saves at a
	/// checkpoint item; NOT_ENABLE_EVENTS restores an item quietly.
	/// </summary>
	public struct INVENTORY_MANAGEMENT
	{
		public const int NOT_ENABLE_EVENTS = 0;
	}
	
	/// <summary>
	/// Native size of the game in pixels; the screen is scaled by Screen size / this.
	/// </summary>
	public const float WIDTH_OF_GAME = 1024f;
	/// <summary>
	/// Together with WIDTH_OF_GAME this gives a 4:3 layout. Quest places new reward items at (512,
	/// 384), the centre of 1024 × 768.
	/// </summary>
	public const float HEIGHT_OF_GAME = 768f;
	
	/// <summary>
	/// Quest starts a CLOSED quest as ACTIVATED, and FIND_OBJECT clicks set PROGRESS. Completion
	/// sets FINISHED, after which Quest's click and drop handlers ignore input. QuestHintConfig
	/// matches PROGRESS hints by item as well as by type.
	/// </summary>
	public enum QUEST_STATE
	{
		CLOSED=0,
		ACTIVATED=1,
		PROGRESS=2,
		FINISHED=3
	}
	
	public enum QUEST_OPTION
	{
		QUEST_ITEMS=0,
		QUEST_COMPLETE_REWARD=1,
		QUEST_EVENTS=2,
		COMPLETE_OBJECT_BASE = 3,
		RETAIN_QUEST_ITEM = 4,
	}
	
	/// <summary>
	/// Decides how Quest.startQuest wires listeners. HO and FIND_OBJECT listen for clicks on each
	/// quest item, and COMPLETE_OBJECT listens for item drops on one base object.
	/// OTHER_QUESTS_COMPLETE gets no listener; it advances only through Quest.onOtherQuestComplete,
	/// with quest ids as its items.
	/// </summary>
	public enum QUEST_TYPE
	{
		HO=0,
		COMPLETE_OBJECT=1,
		OTHER_QUESTS_COMPLETE=2,
		FIND_OBJECT=3,
	}
	
	/// <summary>
	/// Shares names with PURCHASE_SCREEN but not numbers: FULL_GAME is 4 here and 3 there. A value
	/// cannot be passed from one enum to the other by casting through int.
	/// </summary>
	public enum PURCHASE_ITEM
	{
		EPISODE_2 = 0,
		EPISODE_3 = 1,
		EPISODE_4 = 2,
		MINI_GAME_SKIP = 3,
		FULL_GAME = 4,
		REMOVE_ADS = 5,
	}
	
	
	/// <summary>
	/// NOT_SELECTED is 0, so a field of this type that was never assigned reads as NOT_SELECTED.
	/// </summary>
	public enum DIFFICULTY
	{
		NOT_SELECTED = 0,	
		EASY = 1,
		MEDIUM = 2,
		HARD = 3,
	}
	
	/// <summary>
	/// QuestHintConfig stores at most one hint of each type per quest state. In PROGRESS the limit
	/// is one per type for each quest item.
	/// </summary>
	public enum HINT_TYPE
	{
		SPECIFIC_HINT = 0,
		CLICK_HINT = 1,
		NORMAL_HINT = 2,
		TOOL_TIP = 3,
	}

	public enum PURCHASE_SCREEN
	{
		EPISODE_2 = 0,
		EPISODE_3 = 1,
		EPISODE_4 = 2,
		FULL_GAME = 3,
	}
	//FILE READING
	
	public static class FILE_LIST
	{
		public static string[] GAME_DATA_FILES= new string[4]{"commands.xml", "gameData.xml", "inventory.xml", "questInfo.xml"};
		public static string[] PROFILES_XML= new string[1]{"profiles.xml"};
		/// <summary>
		/// The declared length must equal the number of initialisers or the compiler rejects the
		/// array. Adding or removing a scene file means changing 43 as well.
		/// </summary>
		public static string[] SCENE_XML_FILES = new string [43] {
			"storeroom.xml"
			,"village.xml"
			,"jungle.xml"
			,"Jungle 2.xml"
			,"Jungle 3.xml"
			,"Jungle 4.xml"
			,"scene05.xml"
			,"scene05a.xml"
			,"scene05b.xml"
			,"scene06.xml"
			,"scene07.xml"
			,"scene08.xml"
			,"scene08a.xml"
			,"scene09.xml"
			,"scene10.xml"
			,"scene11.xml"
			,"scene16.xml"
			,"scene17.xml"
			,"scene18.xml"
			,"scene19.xml"
			,"scene19a.xml"
			,"scene20.xml"
			,"scene21.xml"
			,"scene22.xml"
			,"scene23.xml"
			,"scene24.xml"
			,"scene25.xml"
			,"scene26.xml"
			,"scene27.xml"
			,"scene28.xml"
			,"scene28a.xml"
			,"scene29.xml"
			,"scene30.xml"
			,"scene31.xml"
			,"scene32.xml"
			,"scene32a.xml"
			,"scene33.xml"
			,"scene33a.xml"
			,"scene34.xml"
			,"scene35.xml"
			,"scene36.xml"
			,"scene37.xml"
			,"scene38.xml"
		
		
		
		};
	}
	
	 
	public static class ASSETS_PATH
	{
		public static string PC_ASSETS_PATH = @"/Users/devuser/My Work/SORT/trunk/Platform_Dependent_Assets/PC";
		public static string DEVICE_ASSETS_PATH = @"/Users/devuser/My Work/SORT/trunk/Platform_Dependent_Assets/Device";
	}
	
	public static class FOLDER_NAME
	{
		public static string original_xml_files = "Original XML Files";
	}
	
	/// <summary>
	/// Lists of inventory item ids and scene names. The scene names are written without the .xml
	/// extension that SCENE_XML_FILES entries carry, e.g. "jungle" here and "jungle.xml" there.
	/// </summary>
	public static class SAVE_PROFILE_CHECK_POINT
	{
		public static List<uint> INVENTORY_ITEM_LIST = new List<uint>()
		{
			290,
			1068,
			3521,
			1802,
			3711,
		};
		
		public static List<string> SCENE_LIST = new List<string>()
		{
			"jungle",
			"scene05",
			"scene07",
			"scene09",
			"scene21",
			"scene30"
		};
	}

	public static class DEITY_CINEMATICS_NAME_LIST
	{
		public static List<string> DEITY_CINEMETICS_LIST = new List<string>()
		{
			"cs_vihanga_revive",
			"cs_annapurna_revive",
			"cs_death_revive",
			"cs_lavanya_revive",
			"cs_niti_revive",
			"cs_sneha_revive",
			"cs_swarna_revive",
			"cs_veera_revive",
			"jala_revive"
		};
	}

	public static class ANALYTICS_DATA
	{
		public const string ANALYTICS_TRACKER_ID = "YOUR_ANALYTICS_TRACKER_ID";
		
		public const string MAIN_MENU = "Main Menu";	
	}
}
