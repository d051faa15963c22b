/*
 * Runs a Unity scene-editor screen. OnGUI draws immediate-mode controls on every GUI event: layer
 * controls, sprite palettes, sprite-sheet and saved-scene menus, and a draggable popup whose page
 * is picked by SCREEN_ID. Start first resolves the shared manager components by object name and
 * reads file lists from disk, and later methods rely on those references. The quest pages pass
 * state through fields such as _selected_quest, quest_event_id, _response_id, response_list,
 * _response_object and action, each page setting what the next one reads. save calls getHOnSOList
 * to sort the scene's sprites, then builds the whole scene as one XML string and writes it to a
 * file named after sceneName.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security;
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Holds all editor state in fields because the immediate-mode GUI keeps nothing between calls.
/// Menu flags, scroll positions, the current popup page and the quest response being edited all
/// persist here from one OnGUI call to the next.
/// </summary>
public class PlaceObjects : MonoBehaviour
{
	/// <summary>
	/// Page numbers stored in SCREEN_ID to pick what popup draws. Zero is not among them; it is set
	/// when a dialogue box is opened for editing, so no page matches then.
	/// ADD_SPRITE_TO_DIALOGUE_SCREEN has a case that draws nothing.
	/// </summary>
	private const uint QUEST_SCREEN 			= 1;
	private const uint ADD_QUEST_SCREEN 		= 2;
	private const uint QUEST_LIST_SCREEN 		= 3;
	private const uint QUEST_OPTION_SCREEN 		= 4;
	private const uint SCENE_LIST_SCREEN 		= 5;
	private const uint QUEST_ITEM_LIST_SCREEN 	= 6;
	private const uint QUEST_COMPLETE_REWARD_SCREEN = 7;
	private const uint HIDDEN_OBJECTS_IN_SCENE_SCREEN = 8;
	private const uint DIALOGUE_SCREEN = 9;
	private const uint ADD_SPRITE_TO_DIALOGUE_SCREEN = 10;
	private const uint QUEST_EVENT_LIST_MENU = 11;
	private const uint RESPONSE_LIST_MENU = 12;
	private const uint ACTION_LIST_MENU = 13;
	private const uint COMPLETE_OBJECT_BASE_MENU = 14;

	private const uint BUTTON_WIDTH 			= 230;
	private const uint BUTTON_HEIGHT 			= 25;

	public GameObject itemPrefab;
	public GameObject _load_scene_prefab;
	private LoadScene _load_scene;
	public GUISkin style;
	private MoveObjects moveObjects;
	private uint _current_layer_no = 1;
	private string xmlString;
	/// <summary>
	/// Written by save as the display_name attribute of the scene element. This class never changes
	/// it, so it keeps whatever value is given to it from outside.
	/// </summary>
	public uint _scene_display_name_id;
	private string _sprtie_sheet_list_path;
	/// <summary>
	/// Sprite-sheet file names with their ".png" extension, filled once in Start. The add menu
	/// strips the last four characters to get the key used in _sprite_sheet_info.
	/// </summary>
	private string[] _sprite_sheet_list;
	/// <summary>
	/// Saved scene file names. Start fills it with ".xml" kept, while choosing a LOAD_SCENE or
	/// TOGGLE_VISIBILITY response rebuilds it without extensions, so code reading it strips ".xml"
	/// only when present.
	/// </summary>
	private string[] _saved_scene_list;
	private string[] _video_list;
	/// <summary>
	/// Flags for the three sidebar menus. The button that opens one menu closes the other two, so
	/// those buttons leave at most one flag true at a time.
	/// </summary>
	private bool _draw_add_sprite_sheet_menu;
	private bool _draw_delete_sprite_sheet_menu;
	private bool _draw_load_saved_scene_menu;
	/// <summary>
	/// Whether the GUI.Window popup is drawn; _pop_up_name is its title. The Quests and Dialogues
	/// buttons set it together with moveObjects._is_popup_on, and the window's X button clears
	/// both.
	/// </summary>
	private bool _draw_popup_menu;
	private string _pop_up_name;
	private LoadAllSprites _load_JSON;
	private SpriteManager _sprite_manager;
	private DepthManager _depth_manager;
	private LayerManager _layer_manager;
	private QuestManager _quest_manager;
	private DialogueManager _dialogue_manager;
	private AnimManager _anim_manager;
	private SoundManager _sound_manager;
	private AnimationEditor _anim_editor;
	private MiniGameManager _mini_game_manager;
	/// <summary>
	/// Current popup page, one of the screen constants above. popup switches on it each call, and
	/// buttons inside a page change it so that another page is drawn on the next call.
	/// </summary>
	private uint SCREEN_ID;
	/// <summary>
	/// The quest that every quest page after QUEST_SCREEN reads and changes. It is set when a quest
	/// name is clicked, and those pages are reached only after that click, so it has been set by
	/// the time they draw.
	/// </summary>
	private Quest _selected_quest;
	/// <summary>
	/// Responses stored in the selected quest under quest_event_id, or null when that event has
	/// none yet. After each edit it is read back from _selected_quest._quest_event_reponse_list, so
	/// it refers to the quest's own list object.
	/// </summary>
	private List<ResponseObject> response_list;
	/// <summary>
	/// The response being edited, set as a side effect of containsResponse and by
	/// setResponseObject. Every X button on the response and action pages removes this object from
	/// response_list.
	/// </summary>
	private ResponseObject _response_object;
	/// <summary>
	/// Index of the QUEST_EVENT_ID value being edited. It is kept as uint and cast back to the enum
	/// wherever it is used as a dictionary key or passed to Enum.GetName.
	/// </summary>
	private uint quest_event_id;
	/// <summary>
	/// Index of the RESPONSE_ID chosen on RESPONSE_LIST_MENU. ACTION_LIST_MENU compares it with
	/// each response id to pick which block draws, and SCENE_LIST_SCREEN checks it for
	/// TOGGLE_VISIBILITY.
	/// </summary>
	private uint _response_id;
	/// <summary>
	/// Working copy of the chosen response's action text. Its format depends on the response: one
	/// name or id, "id,value" pairs, a comma list of ids, or "clip,option". ACTION_LIST_MENU splits
	/// it, edits the parts and joins them back.
	/// </summary>
	private string action;
	/// <summary>
	/// The option chosen on QUEST_OPTION_SCREEN. SCENE_LIST_SCREEN uses it to decide where a chosen
	/// scene leads, and HIDDEN_OBJECTS_IN_SCENE_SCREEN uses it to edit retained items instead of
	/// quest items.
	/// </summary>
	private GameConstants.QUEST_OPTION _selected_quest_option;

	/// <summary>
	/// Textures shown in the Normal Sprites palette. getSprites returns this same list object, so
	/// entries a caller adds or removes appear in the palette on the next OnGUI call;
	/// deleteSpriteSheet removes a sheet's textures from it.
	/// </summary>
	private List<Texture2D> sprites = new List<Texture2D>();

	/// <summary>
	/// Scrollbar values run from 0 to 1 and start at 1. Rows are placed at base + index*rowHeight +
	/// (value-1)*count*rowHeight, so 1 puts the first row at the base and 0 moves every row up by
	/// the whole list height. With 10 sprites in 55-pixel rows, 0.5 shifts the rows up 275 pixels.
	/// </summary>
	float spriteScrollValue 	= 1.0f;
	float layerScrollValue 		= 1.0f;
	float animSpriteScrollValue = 1.0f;
	float videoScrollValue 		= 1.0f;
	/// <summary>
	/// Typed into the text field beside Save and used both as the scene's n attribute and as the
	/// XML file name. Start sets it to the saved scene name when a scene was loaded.
	/// </summary>
	public string sceneName 	= string.Empty;
	float sprite_sheet_list_scroll_value = 1.0f;

	/// <summary>
	/// Loaded sprite sheets, keyed by sheet name without ".png", each with its textures. The add
	/// menu skips keys already present, deleteSpriteSheet removes one key with its textures, and
	/// save writes one library entry per key.
	/// </summary>
	public Dictionary<string,List<Texture2D>> _sprite_sheet_info = new Dictionary<string,List<Texture2D>>();

	/// <summary>
	/// Sound names without extension, listed once in Start; the PLAY_SOUND action page offers them
	/// as choices.
	/// </summary>
	private List<string> _sound_list = new List<string>();
	
	/// <summary>
	/// Objects of the scene chosen for a TOGGLE_VISIBILITY response. SCENE_LIST_SCREEN reads them
	/// and ACTION_LIST_MENU lists them; the list keeps its old contents until another scene is
	/// chosen.
	/// </summary>
	private List<ObjectStruct> _all_objects_in_scene_list = new List<ObjectStruct>();
	
	/// <summary>
	/// Position and size of the popup window. GUI.Window returns the dragged rectangle, which is
	/// stored back here. Every page lays out its panels from this width and height, with the left
	/// panel at x 5 and the right panel starting at half the width plus 5.
	/// </summary>
	private Rect _popup_rect = new Rect(50,110,600,600);
	private float _popup_scroll_value = 1.0f;
	
	/// <summary>
	/// Dialogue box being edited. While it is set, every sprite, animated sprite or button created
	/// from the palettes is also added to it, and OnGUI draws a Done button that ends editing.
	/// </summary>
	public DialogueBox _selected_dialogue_box;
	public GameObject _dialogue_box_backgeound;
	public bool _editing_dialogue_box;

	/// <summary>
	/// Reads other saved scene files: the mini-game and tutorial lists in Start, and a chosen
	/// scene's objects or hidden objects for the quest pages.
	/// </summary>
	private SceneInfoXMLReader _scene_info_xml_reader = new SceneInfoXMLReader();

	/// <summary>
	/// Top-level objects split by kind for save. getHOnSOList clears and refills these lists on
	/// each save and leaves out objects that belong to any dialogue box.
	/// </summary>
	private List<Sprite> _ho_items = new List<Sprite>();
	private List<Sprite> _so_items = new List<Sprite>();
	private List<Sprite> _button_items = new List<Sprite>();
	private List<Sprite> _video_items = new List<Sprite>();
	private Dictionary<uint,Layer> layers = new Dictionary<uint, Layer>();
	
	/// <summary>
	/// Mini games and tutorial screens offered by the LOAD_MINI_GAME and tutorial responses; both
	/// are read once in Start.
	/// </summary>
	private List<MiniGame> _mini_game_list = new List<MiniGame>();
	private List<string> _tutorial_screen_list = new List<string>();

	/// <summary>
	/// Scroll values for the popup's left and right panels, shared by every page. Most page changes
	/// on the quest event pages reset both to 1, so the new list starts at its top.
	/// </summary>
	private float _left_panel_scroll_value = 1.0f;
	private float _right_panel_scroll_value = 1.0f;

	/// <summary>
	/// Hidden objects of the scene chosen on SCENE_LIST_SCREEN; HIDDEN_OBJECTS_IN_SCENE_SCREEN
	/// lists them for quest items or retained items.
	/// </summary>
	private List<HiddenObjectStruct> _hidden_object_struct_list = new List<HiddenObjectStruct>();

	public uint layerCount = 1;

	XmlDocument _xml_doc = new XmlDocument();

	void Awake()
	{
		
	}
	/// <summary>
	/// Resolves the collaborating components and fills the file lists. It then either loads the
	/// scene named in PlayerPrefs or starts an empty scene with one layer.
	/// </summary>
	void Start () {

		// Each lookup goes by object name. If a named object is absent, GameObject.Find returns
		// null and the call made on it throws, so the scene must contain "Move Objects",
		// "GameGlobals", "ToolsGlobals" and "Load All Sprites".
		moveObjects 		= GameObject.Find("Move Objects").GetComponent("MoveObjects") as MoveObjects;
		_sprite_manager 	= GameObject.Find("GameGlobals").GetComponent<SpriteManager>();
		_depth_manager 		= GameObject.Find("GameGlobals").GetComponent<DepthManager>();
		_quest_manager 		= GameObject.Find("GameGlobals").GetComponent<QuestManager>();
		_dialogue_manager 	= GameObject.Find("GameGlobals").GetComponent<DialogueManager>();
		_anim_manager 		= GameObject.Find("GameGlobals").GetComponent<AnimManager>();
		_layer_manager 		= GameObject.Find("ToolsGlobals").GetComponent<LayerManager>();
		_sound_manager 		= GameObject.Find("GameGlobals").GetComponent<SoundManager>();
		_anim_editor 		= GameObject.Find("ToolsGlobals").GetComponent<AnimationEditor>();

		_load_JSON 			= GameObject.Find("Load All Sprites").GetComponent("LoadAllSprites") as LoadAllSprites;

		_mini_game_manager =  GameObject.Find("GameGlobals").GetComponent<MiniGameManager>();

		//	Get All Sprite Sheet Locations in Editor
		string[] _sprite_sheet_pngs = Directory.GetFiles(Application.dataPath + "/Resources/Sprite Sheets/", "*.png");
		// Only .png files in the sheet folder are listed. The names keep their extension, which
		// the add menu later removes by dropping the last four characters.
		_sprite_sheet_list = new string[_sprite_sheet_pngs.Length];
		
		for(int i=0;i<_sprite_sheet_pngs.Length;i++)
		{
			_sprite_sheet_list[i] = Path.GetFileName(_sprite_sheet_pngs[i]);
		}

		// Saved scenes come from the XML folder given by FileIO; here the names keep ".xml".
		string[] _saved_scenes_xmls = Directory.GetFiles(FileIO.getXMLFilesFolderPath()+"/XML Files/", "*.xml");
		_saved_scene_list = new string[_saved_scenes_xmls.Length];
		
		for(int i=0;i<_saved_scenes_xmls.Length;i++)
		{
			_saved_scene_list[i] = Path.GetFileName(_saved_scenes_xmls[i]);
		}

		// Every file in the videos folder is listed, whatever its extension, and stored by name
		// without extension.
		string[] _videos = Directory.GetFiles(Application.dataPath + "/Resources/Videos/");
		_video_list = new string[_videos.Length];

		for(int i=0;i<_videos.Length;i++)
		{
			_video_list[i] = Path.GetFileNameWithoutExtension(_videos[i]);
		}

		// Only .mp3 files are listed; these bare names are what a PLAY_SOUND action stores.
		string[] _sound_files = Directory.GetFiles(Application.dataPath + "/Resources/Sounds/", "*.mp3");

		for(int i=0;i<_sound_files.Length;i++)
		{
			_sound_list.Add(Path.GetFileNameWithoutExtension(_sound_files[i]));
		}

		// PlayerPrefs.GetString returns an empty string for a missing key, so a first run and a
		// run after OnApplicationQuit both take the else branch. The load menu sets the name just
		// before it reloads level 0.
		if(PlayerPrefs.GetString("_saved_scene_name")!=string.Empty)
		{
			_load_scene = GameObject.Find("GameGlobals").GetComponent<LoadScene>();
			_load_scene.loadSavedScene(PlayerPrefs.GetString("_saved_scene_name"));
			// sceneName takes the loaded name, so a later Save writes back to the same file.
			sceneName = PlayerPrefs.GetString("_saved_scene_name");
		}
		else
		{
			// addLayer receives one more than the current layer count. The layer buttons in OnGUI
			// number layers from 1 up to that count.
			_layer_manager.addLayer(_layer_manager.getLayerCount()+1);
		}

		// The lists offered by the LOAD_MINI_GAME and tutorial responses are read from
		// SceneInfoXMLReader once here and are not refreshed later.
		_mini_game_list = _scene_info_xml_reader.getMiniGameList();
		_tutorial_screen_list = _scene_info_xml_reader.getTutorialScreenList();
	}
	
	public List<Texture2D> getSprites()
	{
		return sprites;
	}
	
	/// <summary>
	/// Any Fire1 press clears the layer highlight, including a press that lands on a GUI button. A
	/// layer button click in OnGUI calls highlightSelectedLayer itself, so that highlight is set
	/// again.
	/// </summary>
	void Update () 
	{
		if(Input.GetButtonDown("Fire1")) {
			_layer_manager.deHighlightSelectedLayer();
		}
	}

	/// <summary>
	/// Clearing the stored name makes the next launch start a fresh scene instead of reloading the
	/// last one.
	/// </summary>
	void OnApplicationQuit()
	{
		PlayerPrefs.SetString("_saved_scene_name",string.Empty);
	}
	/// <summary>
	/// Unity calls OnGUI several times per frame, once per GUI event. Each GUI.Button returns true
	/// only on the event that completes a click, and every control is redrawn on each call from
	/// field state.
	/// </summary>
	void OnGUI () 
	{
		// Bumps _scene_count in PlayerPrefs, clears the stored scene name and reloads level 0, so
		// Start runs again and takes the fresh-scene branch.
		if (GUI.Button (new Rect (5, 5, 100, 40), "Add Scene")) 
		{
			//	LOADING THE SCENE WITH A FRESH ONE MEANS THAT THE NEW SCENE WILL HAVE A DHFFERENT PATH
			int _scene_count = PlayerPrefs.GetInt("_scene_count");
			_scene_count++;
			PlayerPrefs.SetInt("_scene_count",_scene_count);
			PlayerPrefs.SetString("_saved_scene_name",string.Empty);
			Application.LoadLevelAsync(0);
		}

		
		// A new layer is added only when the last one holds something, so empty layers cannot pile
		// up at the end.
		GUI.Label(new Rect(Screen.width-220,30,70,25),"Add Layer ");
		if (GUI.Button(new Rect(Screen.width-150,30,25,25), "+"))
		{
			if(!_layer_manager.isLastLayerEmpty())
				_layer_manager.addLayer(_layer_manager.getLayerCount()+1);
			else
				Debug.Log("Last layer u have added is empty!");
		}

		layerScrollValue = GUI.VerticalScrollbar(new Rect(Screen.width-120,90,15,Screen.height-100),layerScrollValue,0f,1.0f,0);
		GUI.Label(new Rect(Screen.width-200,75,120,25),"Select Layer ");
		
		// One numbered button per layer, counted from 1. Row y is 100 + i*30 + (v-1)*count*30:
		// with 4 layers and v at 1 the rows sit at 100, 130, 160 and 190, and at v 0 they all move
		// up 120 pixels.
		for(int i=0;i<_layer_manager.getLayerCount();i++)
		{
			if(GUI.Button(new Rect(Screen.width-200,100+i*30+(layerScrollValue-1)*_layer_manager.getLayerCount()*30,25,25),(i+1).ToString()))
			{
				// Sets the current layer, then clears any old highlight before highlighting the
				// new one.
				_layer_manager.setCurrentLayer((uint)(i+1));
				_layer_manager.deHighlightSelectedLayer();
				_layer_manager.highlightSelectedLayer();

			}
		}

		// Lock column. An invisible button takes the click, and a label with the lock or unlock
		// style draws the icon in the same rectangle. The flag is flipped first, then lockLayer or
		// unlockLayer applies the new value.
		for(uint i=0;i<_layer_manager.getLayerCount();i++)
		{
			Layer _layer = _layer_manager.getLayer(i+1);
			if(GUI.Button(new Rect(Screen.width-170,100+i*30+(layerScrollValue-1)*_layer_manager.getLayerCount()*30,25,25),"",style.GetStyle("TransparentButton")))
			{
				_layer._is_locked = !_layer._is_locked;
				
				if(_layer._is_locked)
				{
					_layer.lockLayer();
				}
				else
				{
					_layer.unlockLayer();
				}

			}
			if(_layer._is_locked)
			{
				GUI.Label(new Rect(Screen.width-170,100+i*30+(layerScrollValue-1)*_layer_manager.getLayerCount()*30,25,25),"",style.GetStyle("lock"));
			}
			else
			{
				GUI.Label(new Rect(Screen.width-170,100+i*30+(layerScrollValue-1)*_layer_manager.getLayerCount()*30,25,25),"",style.GetStyle("unlock"));
			}
		}

		// Visibility column, built like the lock column: flip _is_visible, call showLayer or
		// hideLayer, then draw the eye icon for the new state.
		for(uint i=0;i<_layer_manager.getLayerCount();i++)
		{
			Layer _layer = _layer_manager.getLayer(i+1);
			if(GUI.Button(new Rect(Screen.width-145,100+i*30+(layerScrollValue-1)*_layer_manager.getLayerCount()*30,25,25),"",style.GetStyle("TransparentButton")))
			{		
				_layer._is_visible = !_layer._is_visible;

				if(_layer._is_visible)
				{
					_layer.showLayer();
				}
				else
				{
					_layer.hideLayer();
				}
			}

			if(_layer._is_visible)
			{
				GUI.Label(new Rect(Screen.width-145,100+i*30+(layerScrollValue-1)*_layer_manager.getLayerCount()*30,25,25),"",style.GetStyle("visible_eye"));
			}
			else
			{
				GUI.Label(new Rect(Screen.width-145,100+i*30+(layerScrollValue-1)*_layer_manager.getLayerCount()*30,25,25),"",style.GetStyle("invisible_eye"));
			}
		}

		GUI.Label(new Rect(Screen.width-220,5,120,25),"Current Layer = "+_layer_manager.getCurrentLayerNo().ToString());
		GUI.Label(new Rect(Screen.width-100,75,120,25),"Normal Sprites");

		spriteScrollValue = GUI.VerticalScrollbar(new Rect(Screen.width-20,90,15,Screen.height-100),spriteScrollValue,0f,1.0f,0);

		// Each palette texture is drawn as a label with an invisible button over the same 50-pixel
		// square, so the image shows and the square is clickable.
		for(int i=0;i<sprites.Count;i++)
		{
			Texture2D tex = sprites[i];			
			GUI.Label(new Rect(Screen.width-70,100+i*55+(spriteScrollValue-1)*sprites.Count*55,50,50),tex);
			
			if(GUI.Button(new Rect(Screen.width-70,100+i*55+(spriteScrollValue-1)*sprites.Count*55,50,50),"",style.GetStyle("TransparentButton")))
			{
				// The new sprite starts at (512,-384) with the next highest depth, so it lies
				// above the existing sprites. It is selected for moving and added to the layer
				// numbered getLayerCount, the last layer.
				GameObject sprite = _sprite_manager.createSprite(tex.name,new Vector2(512,-384),_depth_manager.getNextHighestDepth(),0,0,Quaternion.Euler(90,-180,0),tex,false,true,null,null,null);
				moveObjects.setSelectedObject(sprite);
				_layer_manager.addSpriteToLayer(sprite,_layer_manager.getLayerCount());
				if(_selected_dialogue_box)
				{
					_selected_dialogue_box.addSprite(sprite);
				}

			}
		}

		//	Animated Sprites
		GUI.Label(new Rect(Screen.width-280,60,120,50),"Animated \n Sprites");

		animSpriteScrollValue = GUI.VerticalScrollbar(new Rect(Screen.width-230,90,15,Screen.height-100),animSpriteScrollValue,0f,1.0f,0);
		// m counts rows because a Dictionary foreach gives no index. The key is the animation name
		// passed to the frame loader and to createAnimSprite.
		int m = 0;
		foreach(KeyValuePair<string,Texture2D> _anim_sprite in _anim_manager.anim_sprite_list)
		{
			Texture2D tex = _anim_sprite.Value;
			GUI.Label(new Rect(Screen.width-275,100+m*55+(animSpriteScrollValue-1)*_anim_manager.anim_sprite_list.Values.Count*55,50,50),tex);
			
			if(GUI.Button(new Rect(Screen.width-275,100+m*55+(animSpriteScrollValue-1)*_anim_manager.anim_sprite_list.Values.Count*55,50,50),"",style.GetStyle("TransparentButton")))
			{
				// Loads every label with its frames for this animation before the sprite is built;
				// createAnimSprite receives them.
				Dictionary<string,List<Texture2D>> _loaded_frames = _anim_manager.loadAllLabelsAndFramesInAnimation(_anim_sprite.Key);

				GameObject sprite = _sprite_manager.createAnimSprite(_anim_sprite.Key,new Vector2(512,-384),_depth_manager.getNextHighestDepth(),0,0,Quaternion.Euler(90,-180,0),tex,_loaded_frames,true,false,true,null,null,null);
				moveObjects.setSelectedObject(sprite);
				_layer_manager.addSpriteToLayer(sprite,_layer_manager.getLayerCount());
				if(_selected_dialogue_box)
				{
					_selected_dialogue_box.addSprite(sprite);
				}

			}
			m++;
		}

		//	Video Sprites
		GUI.Label(new Rect(Screen.width-360,60,120,50),"Videos");
		videoScrollValue = GUI.VerticalScrollbar(new Rect(Screen.width-300,90,15,Screen.height-100),videoScrollValue,0f,1.0f,0);
		
		// The videos scrollbar is drawn, but no video rows are drawn against it.

		if (GUI.Button(new Rect(Screen.width/2+250,10,100,25), "Add Button")) 
		{
			// Buttons are created with the name "Button", a scale of 100 on each axis, and the
			// same start position and rotation as palette sprites. They are then placed on the
			// last layer and selected.
			GameObject _sprite = _sprite_manager.createButtonSprite("Button",new Vector2(512,-384),_depth_manager.getNextHighestDepth(),0,0,0,Quaternion.Euler(90,-180,0),new Vector2(0,0),new Vector3(100,100,100),true,null);
			_layer_manager.addSpriteToLayer(_sprite,_layer_manager.getLayerCount());
			moveObjects.setSelectedObject(_sprite);
			if(_selected_dialogue_box)
			{
				_selected_dialogue_box.addSprite(_sprite);
			}
		}

		// Holds at most 25 characters; the text is also the file name that save writes to.
		sceneName = GUI.TextField(new Rect(10,50,100,25),sceneName,25);
		if (GUI.Button (new Rect (120, 50, 70, 25), "Save")) 
		{
			save ();
		}

		// Each of the three menu buttons toggles its own menu, closes the other two and resets the
		// shared list scroll value to 1. It also tells MoveObjects through _is_popup_on whether a
		// menu is now open.
		if (GUI.Button (new Rect (200, 5, 95, 25), "Add Sprites")) 
		{
			_draw_add_sprite_sheet_menu = !_draw_add_sprite_sheet_menu;
			_draw_delete_sprite_sheet_menu = false;
			_draw_load_saved_scene_menu = false;
			sprite_sheet_list_scroll_value = 1.0f;
			moveObjects._is_popup_on = _draw_add_sprite_sheet_menu;

		}
		if (GUI.Button (new Rect (200, 35, 95, 25), "Delete Sprites")) 
		{
			_draw_delete_sprite_sheet_menu = !_draw_delete_sprite_sheet_menu;
			_draw_add_sprite_sheet_menu = false;
			_draw_load_saved_scene_menu = false;
			sprite_sheet_list_scroll_value = 1.0f;
			moveObjects._is_popup_on = _draw_delete_sprite_sheet_menu;

		}
		if (GUI.Button (new Rect (110, 5, 80, 40), "Load Saved\nScene")) 
		{
			_draw_load_saved_scene_menu = !_draw_load_saved_scene_menu;
			_draw_delete_sprite_sheet_menu = false;
			_draw_add_sprite_sheet_menu = false;
			sprite_sheet_list_scroll_value = 1.0f;
			moveObjects._is_popup_on = _draw_load_saved_scene_menu;

		}

		// Controls inside the group use coordinates relative to (-100,100). The menus are
		// therefore drawn 100 pixels left of and 100 pixels below the positions written, and are
		// clipped to a 1024 by 768 area.
		GUI.BeginGroup(new Rect(-100,100,1024,768));
		if(_draw_add_sprite_sheet_menu)
		{
			GUI.Box(new Rect(Screen.width/2-150,0,300,350),"Add Sprite Menu");

			sprite_sheet_list_scroll_value = GUI.VerticalScrollbar(new Rect(Screen.width/2+120,20,15,300),sprite_sheet_list_scroll_value,0f,1.0f,0);
			for(int i=0;i<_sprite_sheet_list.Length;i++)
			{
				if(GUI.Button(new Rect(Screen.width/2-75,25+30*i+(sprite_sheet_list_scroll_value-1)*30*_sprite_sheet_list.Length,150,25),_sprite_sheet_list[i]))
				{
					bool _is_sprite_sheet_added = false;
					// Drops ".png" from the listed file name, so "forest.png" becomes "forest",
					// the key form used by _sprite_sheet_info.
					string _sprite_sheet_name = _sprite_sheet_list[i].Substring(0, _sprite_sheet_list[i].Length-4);

					// Looks for the key among the loaded sheets, so a sheet that is already loaded
					// is not started again.
					foreach(KeyValuePair<string,List<Texture2D>> entry in _sprite_sheet_info)
					{
						if(entry.Key==_sprite_sheet_name)
						{
							_is_sprite_sheet_added = true;
							break;
						}
					}

					// The sheet is loaded by a coroutine on LoadAllSprites, so its work can
					// continue over later frames instead of finishing within this GUI call.
					if(!_is_sprite_sheet_added)
						StartCoroutine(_load_JSON.loadSpriteSheet(_sprite_sheet_name));
				}
			}
		}
		if(_draw_delete_sprite_sheet_menu)
		{
			GUI.Box(new Rect(Screen.width/2-150,0,300,350),"Delete Sprite Menu");
			
			sprite_sheet_list_scroll_value = GUI.VerticalScrollbar(new Rect(Screen.width/2+120,20,15,300),sprite_sheet_list_scroll_value,0f,1.0f,0);
			int xx = 0;
			// xx counts rows because the dictionary gives no index.
			foreach(KeyValuePair<string,List<Texture2D>> entry in _sprite_sheet_info)
			{
				if(GUI.Button(new Rect(Screen.width/2-75,25+30*xx+(sprite_sheet_list_scroll_value-1)*30*_sprite_sheet_info.Count,150,25),entry.Key))
				{
					// deleteSpriteSheet removes the key from the dictionary this loop walks, so the
					// loop ends here; the rest of the list is drawn again next frame.
					deleteSpriteSheet(entry.Key);
					break;
				}
				xx++;
			}
		}
		if(_draw_load_saved_scene_menu)
		{
			GUI.Box(new Rect(Screen.width/2-150,0,300,350),"Load Saved Scene Menu");
			
			sprite_sheet_list_scroll_value = GUI.VerticalScrollbar(new Rect(Screen.width/2+120,20,15,300),sprite_sheet_list_scroll_value,0f,1.0f,0);
			for(int i=0;i<_saved_scene_list.Length;i++)
			{
				if(GUI.Button(new Rect(Screen.width/2-75,25+30*i+(sprite_sheet_list_scroll_value-1)*30*_saved_scene_list.Length,150,25),_saved_scene_list[i]))
				{
					// The chosen name loses ".xml" and is stored in PlayerPrefs. Reloading level 0
					// runs Start again, which loads that scene.
					string _xml_string = _saved_scene_list[i];
					if(_xml_string.EndsWith(".xml"))
					{
						_xml_string = _xml_string.Substring(0,_xml_string.Length-4);
					}
					PlayerPrefs.SetString("_saved_scene_name",_xml_string);
					Application.LoadLevelAsync(0);
				}
			}

		}
		GUI.EndGroup();	

		// GUI.Button is evaluated first, so the button is drawn even while a popup is open; the
		// _is_popup_on test only drops its click. Opening a popup sets SCREEN_ID to that popup's
		// first page.
		if (GUI.Button (new Rect (300, 5, 95,25), "Quests") && !moveObjects._is_popup_on) 
		{
			_pop_up_name = "Quests";
			_draw_popup_menu = true;
			moveObjects._is_popup_on = true;
			SCREEN_ID = QUEST_SCREEN;
		}

		if (GUI.Button (new Rect (300, 35,95,25), "Dialogues") && !moveObjects._is_popup_on) 
		{
			_pop_up_name = "Dialogues";
			_draw_popup_menu = true;
			moveObjects._is_popup_on = true;
			SCREEN_ID = DIALOGUE_SCREEN;
		}

		// These buttons load other Unity scenes by name without saving, and _saved_scene_name is
		// left as it is.
		if (GUI.Button (new Rect (400, 5, 95,55), "Hint\nEditor ")) 
		{
			Application.LoadLevelAsync("Hint Editor");
		}

		if (GUI.Button (new Rect (500, 5, 95,55), "Sound\nEditor ")) 
		{
			Application.LoadLevelAsync("Sound Editor");
		}

		// Draws window id 1 with popup as its contents; the returned rectangle carries any drag.
		if (_draw_popup_menu) {
			_popup_rect = GUI.Window(1,_popup_rect,popup,_pop_up_name);
		}
		
		if(_selected_dialogue_box) 
		{
			// Ends dialogue editing. Objects outside the box are made active again, the selection
			// is cleared so new sprites no longer join it, and the backdrop is hidden.
			if(GUI.Button(new Rect(Screen.width/2-300,Screen.height/2-300,200,50),"Done Editing Dialogue Box\n"+_selected_dialogue_box._dialogue_name))
			{
				_dialogue_manager.activateObjectsNotInDialogueBox();
				_selected_dialogue_box = null;
				_dialogue_box_backgeound.SetActiveRecursively(false);
			}
		}

	}
	/// <summary>
	/// Window function for GUI.Window. It draws the close button, then the page chosen by
	/// SCREEN_ID, then makes the whole window a drag area. Buttons on a page change SCREEN_ID,
	/// _pop_up_name and the shared quest fields, and the new page shows on the next call.
	/// </summary>
	private void popup(int windowID)
	{
		// Closing hides the window and clears _is_popup_on but leaves SCREEN_ID. The Quests and
		// Dialogues buttons set SCREEN_ID again when they reopen the popup.
		if(GUI.Button(new Rect(_popup_rect.width-25,0,25,25),"X"))
		{
			_draw_popup_menu = false;
			moveObjects._is_popup_on = false;
		}
		switch(SCREEN_ID)
		{
		case QUEST_SCREEN:
			// Quest list page. Each quest has a delete button at the right edge and a name button
			// that opens it; "Add Quest" leads to the type list.
			GUI.Box(new Rect(_popup_rect.width/2+5,25,_popup_rect.width/2-10,_popup_rect.height-30),"ADDED QUESTS");
			_right_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width-25,30,15,_popup_rect.height-15),_right_panel_scroll_value,0f,1.0f,0);
			uint a = 0;
			foreach(KeyValuePair<uint,Quest> _quest in _quest_manager.quest_list)
			{
				Quest _quest_item = _quest.Value;
				// Delete is drawn and tested before the name button, so a removed quest's name is
				// not used later in this call.
				if(GUI.Button(new Rect(_popup_rect.width-60,50+a*30+(_right_panel_scroll_value-1)*30*_quest_manager.quest_list.Count,25,25),"X"))
				{
					// removeQuest changes the dictionary this loop walks, so the loop ends here;
					// the rest of the list is drawn again next frame.
					_quest_manager.removeQuest(_quest.Key);
					break;
				}
				// Picking a quest makes it the target of every later quest page and moves to its
				// options.
				if(GUI.Button(new Rect(_popup_rect.width/2+10,50+a*30+(_right_panel_scroll_value-1)*30*_quest_manager.quest_list.Count,230,25),_quest_item.getQuestName()))
				{
					_selected_quest = _quest_item;
					_pop_up_name = "Quest / "+_selected_quest.getQuestName();
					SCREEN_ID = QUEST_OPTION_SCREEN;
				}
				a++;
			}
			if(GUI.Button(new Rect(5,30,230,25),"Add Quest"))
			{
				_pop_up_name = "Add Quest";
				SCREEN_ID = ADD_QUEST_SCREEN;
			}
			break;
		case ADD_QUEST_SCREEN:
			_right_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width-25,30,15,_popup_rect.height-15),_right_panel_scroll_value,0f,1.0f,0);
			// Enum members are addressed by index i. This lines up only while QUEST_TYPE values
			// run 0, 1, 2 and so on without gaps, and the same holds for every enum looped this
			// way below.
			for(uint i=0;i<Enum.GetValues(typeof(GameConstants.QUEST_TYPE)).Length;i++)
			{
				string _quest_type = Enum.GetName(typeof(GameConstants.QUEST_TYPE),i);
				if(GUI.Button(new Rect(_popup_rect.width/2-115,30+i*30+(_right_panel_scroll_value-1)*30*Enum.GetValues(typeof(GameConstants.QUEST_TYPE)).Length,230,25),_quest_type))
				{
					// Adds a quest of the picked type, with 0 as the second argument, and returns
					// to the quest list at once.
					_quest_manager.addQuest((GameConstants.QUEST_TYPE)i,0);
					_pop_up_name = "Quest";
					SCREEN_ID = QUEST_SCREEN;
				}
			}
			if(GUI.Button(new Rect(0,0,50,25),"<--"))
			{
				SCREEN_ID = QUEST_SCREEN;
				_pop_up_name = "Quest";
			}
			break;
		case QUEST_OPTION_SCREEN:
			_right_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width-25,30,15,_popup_rect.height-15),_right_panel_scroll_value,0f,1.0f,0);
			for(uint i=0;i<Enum.GetValues(typeof(GameConstants.QUEST_OPTION)).Length;i++)
			{
				string _quest_option_type = Enum.GetName(typeof(GameConstants.QUEST_OPTION),i);

				// The base-object and retain-item options apply only to COMPLETE_OBJECT quests and
				// are skipped for other types. Row y uses i, so a skipped option leaves an empty
				// row.
				if(_selected_quest.getQuestType() != GameConstants.QUEST_TYPE.COMPLETE_OBJECT && (i == (uint)GameConstants.QUEST_OPTION.COMPLETE_OBJECT_BASE || i == (uint)GameConstants.QUEST_OPTION.RETAIN_QUEST_ITEM))
				{
					continue;
				}
				if(GUI.Button(new Rect(_popup_rect.width/2-115,30+i*30+(_right_panel_scroll_value-1)*30*Enum.GetValues(typeof(GameConstants.QUEST_OPTION)).Length,230,25),_quest_option_type))
				{
					// Where quest items come from depends on the quest type. COMPLETE_OBJECT picks
					// hidden objects from a saved scene, OTHER_QUESTS_COMPLETE picks other quests,
					// and any other type picks buttons of the current scene.
					if(i==(uint)GameConstants.QUEST_OPTION.QUEST_ITEMS)
					{
						if(_selected_quest.getQuestType() == GameConstants.QUEST_TYPE.COMPLETE_OBJECT)
						{
							SCREEN_ID = SCENE_LIST_SCREEN;
						}
						else if(_selected_quest.getQuestType() == GameConstants.QUEST_TYPE.OTHER_QUESTS_COMPLETE)
						{
							SCREEN_ID = QUEST_LIST_SCREEN;
						}
						else
						{
							SCREEN_ID = QUEST_ITEM_LIST_SCREEN;
						}
						 
					}
					else if (i==(uint)GameConstants.QUEST_OPTION.QUEST_COMPLETE_REWARD)
					{
						SCREEN_ID = QUEST_COMPLETE_REWARD_SCREEN;
					}
					else if (i==(uint)GameConstants.QUEST_OPTION.QUEST_EVENTS)
					{
						SCREEN_ID = QUEST_EVENT_LIST_MENU;
					}
					else if (i==(uint)GameConstants.QUEST_OPTION.COMPLETE_OBJECT_BASE)
					{
						SCREEN_ID = COMPLETE_OBJECT_BASE_MENU;
					}
					else if (i==(uint)GameConstants.QUEST_OPTION.RETAIN_QUEST_ITEM)
					{
						// Retained items also start from the scene list. _selected_quest_option,
						// set just below, tells the hidden-object page to edit retain_item_list
						// instead of quest_item_list.
						SCREEN_ID = SCENE_LIST_SCREEN;
					}
					_selected_quest_option = (GameConstants.QUEST_OPTION)i;
					_pop_up_name = "Quest/"+_selected_quest.getQuestName()+"/"+_quest_option_type;
				}
			}
			if(GUI.Button(new Rect(0,0,50,25),"<--"))
			{
				SCREEN_ID = QUEST_SCREEN;
				_pop_up_name = "Quest";
			}
			break;

		case QUEST_ITEM_LIST_SCREEN:
			// Two-panel pattern used by most pages. The left box lists candidates not yet added
			// and the right box lists added ones; clicking a row moves it across. aa and bb count
			// rows separately so each panel packs its rows from the top.
			GUI.Box(new Rect(5,25,_popup_rect.width/2-5,_popup_rect.height-30),"ITEMS");
			GUI.Box(new Rect(_popup_rect.width/2+5,25,_popup_rect.width/2-10,_popup_rect.height-30),"ADDED ITEMS");

			_left_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width/2-20,30,15,_popup_rect.height-15),_left_panel_scroll_value,0f,1.0f,0);
			_right_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width-25,30,15,_popup_rect.height-15),_right_panel_scroll_value,0f,1.0f,0);
			uint aa = 0;
			uint bb = 0;
			// Candidates are the scene's button objects, matched to the quest by Sprite._id. The
			// scroll offset is scaled by the count of all sprites.
			foreach(GameObject _sprite_object in _sprite_manager.getButtonObjectList().Values)
			{
				Sprite _sprite = _sprite_object.GetComponent<Sprite>();
				if(_selected_quest.quest_item_list.Contains(_sprite._id))
				{
					if(GUI.Button(new Rect(_popup_rect.width/2+5,50+aa*30+(_right_panel_scroll_value-1)*30*_sprite_manager.getSpriteList().Values.Count,230,25),_sprite._name+"-"+_sprite.getDepth()))
					{
						_selected_quest.removeItemFromQuestItemList(_sprite._id);
					}
					aa++;
				}
				else
				{
					if(GUI.Button(new Rect(5,50+bb*30+(_left_panel_scroll_value-1)*30*_sprite_manager.getSpriteList().Values.Count,230,25),_sprite._name+"-"+_sprite.getDepth()))
					{
						_selected_quest.addItemToQuestItemList(_sprite._id);
					}
					bb++;
				}
			}
			if(GUI.Button(new Rect(0,0,50,25),"<--"))
			{
				
				_pop_up_name = "Quest/"+_selected_quest.getQuestName();
				SCREEN_ID = QUEST_OPTION_SCREEN;
			}
			break;

		case SCENE_LIST_SCREEN:
			_right_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width-25,30,15,_popup_rect.height-15),_right_panel_scroll_value,0f,1.0f,0);
			// Lists the saved scenes. The chosen name is stripped of ".xml" when present, and
			// which reader call follows depends on why this page was opened.
			for(uint i=0;i<_saved_scene_list.Length;i++)
			{
				if(GUI.Button(new Rect(_popup_rect.width/2-115,30+i*30+(_right_panel_scroll_value-1)*30*_saved_scene_list.Length,230,25),_saved_scene_list[i]))
				{
					string _xml_string = _saved_scene_list[i];
					string _scene_name = _xml_string;
					if(_xml_string.EndsWith(".xml"))
					{
						_scene_name = _xml_string.Substring(0,_xml_string.Length-4);
					}
					// For a TOGGLE_VISIBILITY quest-event response, the chosen scene's objects are
					// read using the name as listed, and the action page opens. Otherwise the
					// scene's hidden objects are read by the stripped name, for the item pages.
					if(_selected_quest_option==GameConstants.QUEST_OPTION.QUEST_EVENTS && _response_id == (uint)GameConstants.RESPONSE_ID.TOGGLE_VISIBILITY)
					{
						_all_objects_in_scene_list = _scene_info_xml_reader.getAllObjectsFromScene(_xml_string);
						SCREEN_ID = ACTION_LIST_MENU;
					}
					else
					{
						_hidden_object_struct_list = _scene_info_xml_reader.getHiddenObjectsFromScene(_scene_name);
						SCREEN_ID = HIDDEN_OBJECTS_IN_SCENE_SCREEN;
					}
					// The title always names QUEST_ITEMS, whichever option led here.
					_pop_up_name = "Quest / "+_selected_quest.getQuestName()+" / "+GameConstants.QUEST_OPTION.QUEST_ITEMS+" / "+_saved_scene_list[i];
				}
			}
			if(GUI.Button(new Rect(0,0,50,25),"<--"))
			{
				_pop_up_name = "Quest/"+_selected_quest.getQuestName();
				SCREEN_ID = QUEST_OPTION_SCREEN;
			}
			break;

		case HIDDEN_OBJECTS_IN_SCENE_SCREEN:
			GUI.Box(new Rect(5,25,_popup_rect.width/2-5,_popup_rect.height-30),"ITEMS");
			GUI.Box(new Rect(_popup_rect.width/2+5,25,_popup_rect.width/2-10,_popup_rect.height-30),"ADDED ITEMS");
			
			_left_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width/2-20,30,15,_popup_rect.height-15),_left_panel_scroll_value,0f,1.0f,0);
			_right_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width-25,30,15,_popup_rect.height-15),_right_panel_scroll_value,0f,1.0f,0);
			uint aa1 = 0;
			uint bb1 = 0;
			// Retain mode lists only hidden objects already in quest_item_list and splits them by
			// retain_item_list. An object must be a quest item before it can be retained.
			if(_selected_quest_option == GameConstants.QUEST_OPTION.RETAIN_QUEST_ITEM)
			{
				foreach(HiddenObjectStruct _ho in _hidden_object_struct_list)
				{
					if(_selected_quest.quest_item_list.Contains(_ho._id))
					{
						if(_selected_quest.retain_item_list.Contains(_ho._id))
						{
							if(GUI.Button(new Rect(_popup_rect.width/2+5,50+aa1*30+(_right_panel_scroll_value-1)*30*_hidden_object_struct_list.Count,230,25),_ho._name+"-"+_ho._depth))
							{
								_selected_quest.removeItemFromRetainItemsList(_ho._id);
							}
							aa1++;
						}
						else
						{
							if(GUI.Button(new Rect(5,50+bb1*30+(_left_panel_scroll_value-1)*30*_hidden_object_struct_list.Count,230,25),_ho._name+"-"+_ho._depth))
							{
								_selected_quest.addItemToRetainItemsList(_ho._id);
							}
							bb1++;
						}
					}
				}
			}else{
				// Quest-item mode splits every hidden object of the chosen scene by
				// quest_item_list. The ids come from the other scene's file, not from this scene's
				// sprites.
				foreach(HiddenObjectStruct _ho in _hidden_object_struct_list)
				{
					if(_selected_quest.quest_item_list.Contains(_ho._id))
					{
						if(GUI.Button(new Rect(_popup_rect.width/2+5,50+aa1*30+(_right_panel_scroll_value-1)*30*_hidden_object_struct_list.Count,230,25),_ho._name+"-"+_ho._depth))
						{
							_selected_quest.removeItemFromQuestItemList(_ho._id);
						}
						aa1++;
					}
					else
					{
						if(GUI.Button(new Rect(5,50+bb1*30+(_left_panel_scroll_value-1)*30*_hidden_object_struct_list.Count,230,25),_ho._name+"-"+_ho._depth))
						{
							_selected_quest.addItemToQuestItemList(_ho._id);
						}
						bb1++;
					}
				}
			}
			// Back returns to the scene list, not to the options page.
			if(GUI.Button(new Rect(0,0,50,25),"<--"))
			{
				_pop_up_name = "Quest / "+_selected_quest.getQuestName()+"/"+GameConstants.QUEST_OPTION.QUEST_ITEMS;
				SCREEN_ID = SCENE_LIST_SCREEN;
			}
			break;

		case QUEST_LIST_SCREEN:
			GUI.Box(new Rect(5,25,_popup_rect.width/2-5,_popup_rect.height-30),"ITEMS");
			GUI.Box(new Rect(_popup_rect.width/2+5,25,_popup_rect.width/2-10,_popup_rect.height-30),"ADDED ITEMS");
			
			_left_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width/2-20,30,15,_popup_rect.height-15),_left_panel_scroll_value,0f,1.0f,0);
			_right_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width-25,30,15,_popup_rect.height-15),_right_panel_scroll_value,0f,1.0f,0);
			uint aa2 = 0;
			uint bb2 = 0;
			// Other quests are offered as items, so the ids stored in quest_item_list are quest
			// ids here. The selected quest is skipped so it cannot list itself, while cc2 still
			// counts it when scaling the scroll range.
			uint cc2 = (uint)_quest_manager.quest_list.Values.Count;
			foreach(Quest _quest in _quest_manager.quest_list.Values)
			{

				if(_quest.getQuestId()==_selected_quest.getQuestId())
				{
					continue;
				}

				if(_selected_quest.quest_item_list.Contains(_quest.getQuestId()))
				{
					if(GUI.Button(new Rect(_popup_rect.width/2+5,50+aa2*30+(_right_panel_scroll_value-1)*30*cc2,230,25),_quest.getQuestName()))
					{
						_selected_quest.removeItemFromQuestItemList(_quest.getQuestId());
					}
					aa2++;
				}
				else
				{
					if(GUI.Button(new Rect(5,50+bb2*30+(_left_panel_scroll_value-1)*30*cc2,230,25),_quest.getQuestName()))
					{
						_selected_quest.addItemToQuestItemList(_quest.getQuestId());
					}
					bb2++;
				}
			}
			if(GUI.Button(new Rect(0,0,50,25),"<--"))
			{
				
				_pop_up_name = "Quest/"+_selected_quest.getQuestName();
				SCREEN_ID = QUEST_OPTION_SCREEN;
			}
			break;

		case QUEST_COMPLETE_REWARD_SCREEN:
			GUI.Box(new Rect(5,25,_popup_rect.width/2-5,_popup_rect.height-30),"ITEMS");
			GUI.Box(new Rect(_popup_rect.width/2+5,25,_popup_rect.width/2-10,_popup_rect.height-30),"ADDED ITEMS");
			
			_left_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width/2-20,30,15,_popup_rect.height-15),_left_panel_scroll_value,0f,1.0f,0);
			_right_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width-25,30,15,_popup_rect.height-15),_right_panel_scroll_value,0f,1.0f,0);
			uint aa3 = 0;
			uint bb3 = 0;
			// Rewards can be any sprite of the scene; they are kept by id in _reward_list.
			foreach(GameObject _sprite_object in _sprite_manager.getSpriteList().Values)
			{
				Sprite _sprite = _sprite_object.GetComponent<Sprite>();
				uint _id = _sprite._id;
				if(_selected_quest._reward_list.Contains(_id))
				{
					if(GUI.Button(new Rect(_popup_rect.width/2+5,50+aa3*30+(_right_panel_scroll_value-1)*30*_sprite_manager.getSpriteList().Count,230,25),_sprite._name+"-"+_sprite.getDepth()))
					{
						_selected_quest.removeItemFromRewardList(_sprite._id);
					}
					aa3++;
				}
				else
				{
					if(GUI.Button(new Rect(5,50+bb3*30+(_left_panel_scroll_value-1)*30*_sprite_manager.getSpriteList().Count,230,25),_sprite._name+"-"+_sprite.getDepth()))
					{
						_selected_quest.addItemToRewardList(_sprite._id);
					}
					bb3++;
				}
			}
			if(GUI.Button(new Rect(0,0,50,25),"<--"))
			{
				
				_pop_up_name = "Quest/"+_selected_quest.getQuestName();
				SCREEN_ID = QUEST_OPTION_SCREEN;
			}
			break;

		case COMPLETE_OBJECT_BASE_MENU:
			GUI.Box(new Rect(5,25,_popup_rect.width/2-5,_popup_rect.height-30),"ITEMS");
			GUI.Box(new Rect(_popup_rect.width/2+5,25,_popup_rect.width/2-10,_popup_rect.height-30),"ADDED ITEMS");
			
			_left_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width/2-20,30,15,_popup_rect.height-15),_left_panel_scroll_value,0f,1.0f,0);
			_right_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width-25,30,15,_popup_rect.height-15),_right_panel_scroll_value,0f,1.0f,0);
			uint bb4 = 0;
			// A quest has a single base object. The matching button shows in the right panel at a
			// fixed row and does nothing when clicked; clicking any other button passes its id to
			// addCompleteObjectBase.
			uint cc4 = (uint)_sprite_manager.getButtonObjectList().Count;
			foreach(GameObject _sprite_object in _sprite_manager.getButtonObjectList().Values)
			{
				Sprite _sprite = _sprite_object.GetComponent<Sprite>();
				uint _id = _sprite._id;
				if(_selected_quest.complete_object_base==_id)
				{
					if(GUI.Button(new Rect(_popup_rect.width/2+5,50+(_right_panel_scroll_value-1)*30*cc4,230,25),_sprite._name+"-"+_sprite.getDepth()))
					{
					}
				}
				else
				{
					if(GUI.Button(new Rect(5,50+bb4*30+(_left_panel_scroll_value-1)*30*cc4,230,25),_sprite._name+"-"+_sprite.getDepth()))
					{
						_selected_quest.addCompleteObjectBase(_sprite._id);
					}
					bb4++;
				}
			}
			if(GUI.Button(new Rect(0,0,50,25),"<--"))
			{
				
				_pop_up_name = "Quest/"+_selected_quest.getQuestName();
				SCREEN_ID = QUEST_OPTION_SCREEN;
			}
			break;

		case DIALOGUE_SCREEN:
			GUI.Box(new Rect(_popup_rect.width/2+5,25,_popup_rect.width/2-10,_popup_rect.height-30),"ADDED DIALOGUES");
			_right_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width-25,30,15,_popup_rect.height-15),_right_panel_scroll_value,0f,1.0f,0);
			uint aa7 = 0;
			// Dialogue list: a delete button, then a name button that starts editing that dialogue
			// box.
			foreach(KeyValuePair<uint,DialogueBox> _dialogue in _dialogue_manager.dialogue_box_list)
			{
				DialogueBox _dialogue_item = _dialogue.Value;
				if(GUI.Button(new Rect(_popup_rect.width-60,50+aa7*30+(_right_panel_scroll_value-1)*30*_dialogue_manager.dialogue_box_list.Count,25,25),"X"))
				{
					// removeDialogue changes the dictionary this loop walks, so the loop ends here.
					_dialogue_manager.removeDialogue(_dialogue.Key);
					break;
				}
				if(GUI.Button(new Rect(_popup_rect.width/2+5,50+aa7*30+(_right_panel_scroll_value-1)*30*_dialogue_manager.dialogue_box_list.Count,230,25),_dialogue_item._dialogue_name))
				{
					// Opening a dialogue box for editing closes the popup and sets SCREEN_ID to 0,
					// so no page draws. It also shows the backdrop and hands the box to
					// editDialogueBox.
					_selected_dialogue_box = _dialogue_item;
					_dialogue_box_backgeound.SetActiveRecursively(true);
					SCREEN_ID = 0;
					_draw_popup_menu = false;
					moveObjects._is_popup_on = false;
					editDialogueBox(_selected_dialogue_box);
				}

				aa7++;
			}
			if(GUI.Button(new Rect(5,30,230,25),"Add Dialogue"))
			{
				// The new dialogue appears in the list on the next call.
				_dialogue_manager.addDialogue(0);
			}

			break;
		case ADD_SPRITE_TO_DIALOGUE_SCREEN:
			break;
		case QUEST_EVENT_LIST_MENU:
			// Events that have responses sit on the right and the others on the left. Both kinds
			// of row open RESPONSE_LIST_MENU for that event, with response_list set to the stored
			// list or to null for an event that has none.
			GUI.Box(new Rect(5,25,_popup_rect.width/2-5,_popup_rect.height-30),"QUEST EVENTS");
			GUI.Box(new Rect(_popup_rect.width/2+5,25,_popup_rect.width/2-10,_popup_rect.height-30),"ADDED QUEST EVENTS");
			
			_left_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width/2-20,30,15,_popup_rect.height-15),_left_panel_scroll_value,0f,1.0f,0);
			_right_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width-25,30,15,_popup_rect.height-15),_right_panel_scroll_value,0f,1.0f,0);
			uint bb7 = 0;
			uint cc7 = 0;
			for(uint i=0;i<Enum.GetValues (typeof(GameConstants.QUEST_EVENT_ID)).Length;i++)
			{
				string _quest_event_id = Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), i);
				if(_selected_quest._quest_event_reponse_list.ContainsKey((GameConstants.QUEST_EVENT_ID)i))
				{
					if(GUI.Button(new Rect(_popup_rect.width/2+5,50+bb7*30+(_right_panel_scroll_value-1)*30*Enum.GetValues (typeof(GameConstants.QUEST_EVENT_ID)).Length,230,25),_quest_event_id))
					{
						quest_event_id = i;

						if(_selected_quest._quest_event_reponse_list.ContainsKey((GameConstants.QUEST_EVENT_ID)quest_event_id))
						{
							// Inside this branch the key was just found, so response_list becomes
							// the quest's stored list for the event.
							response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
						}
						else
						{
							response_list = null;
						}
						_pop_up_name = "Quest/"+_selected_quest.getQuestName()+"/"+_quest_event_id;
						SCREEN_ID = RESPONSE_LIST_MENU;
						_left_panel_scroll_value = 1f;
						_right_panel_scroll_value = 1f;
					}
					// Removing the event key deletes all its responses at once. The loop walks
					// enum indices rather than the dictionary, so the removal does not disturb it
					// and no break is needed.
					if(GUI.Button(new Rect(_popup_rect.width-60,50+bb7*30+(_right_panel_scroll_value-1)*30*Enum.GetValues (typeof(GameConstants.QUEST_EVENT_ID)).Length,25,25),"X"))
					{
						_selected_quest._quest_event_reponse_list.Remove((GameConstants.QUEST_EVENT_ID)i);
					}
					bb7++;
				}
				else
				{
					if(GUI.Button(new Rect(5,50+cc7*30+(_left_panel_scroll_value-1)*30*Enum.GetValues (typeof(GameConstants.QUEST_EVENT_ID)).Length,230,25),_quest_event_id))
					{
						quest_event_id = i;
						response_list = null;
						_pop_up_name = "Quest/"+_selected_quest.getQuestName()+"/"+_quest_event_id;
						SCREEN_ID = RESPONSE_LIST_MENU;
						_left_panel_scroll_value = 1f;
						_right_panel_scroll_value = 1f;
					}
					cc7++;
				}
			}
			if(GUI.Button(new Rect(0,0,50,25),"<--"))
			{
				SCREEN_ID = QUEST_OPTION_SCREEN;
				_pop_up_name = "Quest / "+_selected_quest.getQuestName();
				
			}
			break;
		// Same two-panel layout for the response types of the chosen event. containsResponse also
		// sets _response_object to the matching response, so the X and name buttons on a
		// right-panel row refer to that row's response.
		case RESPONSE_LIST_MENU:
			GUI.Box(new Rect(5,25,_popup_rect.width/2-5,_popup_rect.height-30),"RESPONSES");
			GUI.Box(new Rect(_popup_rect.width/2+5,25,_popup_rect.width/2-10,_popup_rect.height-30),"ADDED RESPONSES");
			
			_left_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width/2-20,30,15,_popup_rect.height-15),_left_panel_scroll_value,0f,1.0f,0);
			_right_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width-25,30,15,_popup_rect.height-15),_right_panel_scroll_value,0f,1.0f,0);
			uint aa8 = 0;
			uint bb8 = 0;
			for(uint i=0;i<Enum.GetValues (typeof(GameConstants.RESPONSE_ID)).Length;i++)
			{
				string _response_name = Enum.GetName (typeof(GameConstants.RESPONSE_ID), i);
				if(containsResponse(response_list,(GameConstants.RESPONSE_ID)i))
				{
					if(GUI.Button(new Rect(_popup_rect.width-60,50+aa8*30+(_right_panel_scroll_value-1)*30*Enum.GetValues (typeof(GameConstants.RESPONSE_ID)).Length,25,25),"X"))
					{
						// Removing a LOAD_MINI_GAME response also takes the mini game out of the
						// scene. Its action text is the mini game id and must parse as uint.
						if(_response_object.id==GameConstants.RESPONSE_ID.LOAD_MINI_GAME)
						{
							_mini_game_manager.removeMinigameFromScene(uint.Parse(_response_object.action));
						}
						response_list.Remove(_response_object);
					}
					if(GUI.Button(new Rect(_popup_rect.width/2+5,50+aa8*30+(_right_panel_scroll_value-1)*30*Enum.GetValues (typeof(GameConstants.RESPONSE_ID)).Length,230,25),_response_name))
					{
						// Opening an existing response: setResponseObject and GetAction load its
						// stored action, so the action page starts from it.
						_response_id = i;
						setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
						// LOAD_SCENE and TOGGLE_VISIBILITY both need the saved scenes. The list is
						// read again from disk, this time without extensions, which is the form
						// LOAD_SCENE stores as its action.
						if(_response_id==(uint)GameConstants.RESPONSE_ID.LOAD_SCENE || _response_id==(uint)GameConstants.RESPONSE_ID.TOGGLE_VISIBILITY)
						{
							string[] _saved_scenes_xmls = Directory.GetFiles(FileIO.getXMLFilesFolderPath()+"/XML Files/","*.xml");
							_saved_scene_list = new string[_saved_scenes_xmls.Length];
							
							for(int j=0;j<_saved_scenes_xmls.Length;j++)
							{
								_saved_scene_list[j] = Path.GetFileNameWithoutExtension(_saved_scenes_xmls[j]);
							}
						}
						action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
						_pop_up_name = "Quest/"+_selected_quest.getQuestName()+"/"+Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), quest_event_id)+"/"+_response_name;
						// TOGGLE_VISIBILITY first asks for a scene on SCENE_LIST_SCREEN; every
						// other response goes straight to the action page.
						if(_response_id==(uint)GameConstants.RESPONSE_ID.TOGGLE_VISIBILITY)
						{
							SCREEN_ID = SCENE_LIST_SCREEN;
						}else{
							SCREEN_ID = ACTION_LIST_MENU;
						}
						_left_panel_scroll_value = 1f;
						_right_panel_scroll_value = 1f;
					}
					aa8++;
				}
				else
				{
					if(GUI.Button(new Rect(5,50+bb8*30+(_left_panel_scroll_value-1)*30*Enum.GetValues (typeof(GameConstants.RESPONSE_ID)).Length,230,25),_response_name))
					{
						// Starting a new response: nothing is stored yet, so action starts empty.
						// response_list can still be null here until the first choice on the
						// action page stores a response.
						_response_id = i;
						if(_response_id==(uint)GameConstants.RESPONSE_ID.LOAD_SCENE || _response_id==(uint)GameConstants.RESPONSE_ID.TOGGLE_VISIBILITY)
						{
							string[] _saved_scenes_xmls = Directory.GetFiles(FileIO.getXMLFilesFolderPath()+"/XML Files/","*.xml");
							_saved_scene_list = new string[_saved_scenes_xmls.Length];
							
							for(int j=0;j<_saved_scenes_xmls.Length;j++)
							{
								_saved_scene_list[j] = Path.GetFileNameWithoutExtension(_saved_scenes_xmls[j]);
							}
						}
						action = string.Empty;
						_pop_up_name = "Quest/"+_selected_quest.getQuestName()+"/"+Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), quest_event_id)+"/"+_response_name;
						if(_response_id==(uint)GameConstants.RESPONSE_ID.TOGGLE_VISIBILITY)
						{
							SCREEN_ID = SCENE_LIST_SCREEN;
						}else{
							SCREEN_ID = ACTION_LIST_MENU;
						}
						_left_panel_scroll_value = 1f;
						_right_panel_scroll_value = 1f;
					}
					bb8++;
				}
			}
			if(GUI.Button(new Rect(0,0,50,25),"<--"))
			{
				_pop_up_name = "Quest/"+_selected_quest.getQuestName();
				SCREEN_ID = QUEST_EVENT_LIST_MENU;
				_left_panel_scroll_value = 1f;
				_right_panel_scroll_value = 1f;
			}
			break;
		// Action page; one block below draws, chosen by _response_id. In each block, choosing a
		// left row passes the whole new action to addNewQuestEvent. response_list,
		// _response_object and action are then read back from the quest, so the working copy is
		// what GetAction returns from the stored list.
		case ACTION_LIST_MENU:
			GUI.Box(new Rect(5,25,_popup_rect.width/2-5,_popup_rect.height-30),"ACTIONS");
			GUI.Box(new Rect(_popup_rect.width/2+5,25,_popup_rect.width/2-10,_popup_rect.height-30),"ACTION ADDED");
			
			_left_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width/2-20,30,15,_popup_rect.height-15),_left_panel_scroll_value,0f,1.0f,0);
			_right_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_popup_rect.width-25,30,15,_popup_rect.height-15),_right_panel_scroll_value,0f,1.0f,0);
			uint cc8 = 0;
			if(_response_id==(uint)GameConstants.RESPONSE_ID.LOAD_SCENE)
			{
				// LOAD_SCENE holds one scene name. The matching scene sits on the right with an X,
				// and every other saved scene is a left row whose click passes its name to
				// addNewQuestEvent.
				for(int i=0;i<_saved_scene_list.Length;i++)
				{
					if(action==_saved_scene_list[i])
					{
						if(GUI.Button(new Rect(_popup_rect.width-60,50,25,25),"X"))
						{
							// Removal pattern used by every block: drop _response_object from
							// response_list and clear action. If the list is now empty, the event
							// key is removed from the quest and the page returns to the event
							// list; otherwise it returns to the response list.
							response_list.Remove(_response_object);
							action = string.Empty;
							//	THIS MEANS THIS IS THE LAST ACTION IN THE LIST
							if(response_list.Count<=0)
							{
								_selected_quest._quest_event_reponse_list.Remove((GameConstants.QUEST_EVENT_ID)quest_event_id);
								_pop_up_name = "Quest/"+_selected_quest.getQuestName();
								SCREEN_ID = QUEST_EVENT_LIST_MENU;
								_left_panel_scroll_value = 1f;
								_right_panel_scroll_value = 1f;
							}
							else
							{
								_pop_up_name = "Quest/"+_selected_quest.getQuestName()+Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), quest_event_id);
								SCREEN_ID = RESPONSE_LIST_MENU;
								_left_panel_scroll_value = 1f;
								_right_panel_scroll_value = 1f;
							}
						}
						// The chosen row is a button only for display; clicking it does nothing.
						if(GUI.Button(new Rect(_popup_rect.width/2+5,50,230,25),_saved_scene_list[i]))
						{
							
						}
					}
					else
					{
						if(GUI.Button(new Rect(5,50+cc8*30+(_left_panel_scroll_value-1)*30*_saved_scene_list.Length,230,25),_saved_scene_list[i]))
						{
							_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,_saved_scene_list[i]);
							response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
							setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
							action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
						}
						cc8++;
					}
				}
			}
			else if(_response_id==(uint)GameConstants.RESPONSE_ID.SHOW_DIALOGUE)
			{
				// SHOW_DIALOGUE: the action is a single dialogue id as text.
				foreach(DialogueBox _dialogue in _dialogue_manager.dialogue_box_list.Values)
				{
					if(action==_dialogue.getDialogueID().ToString())
					{
						if(GUI.Button(new Rect(_popup_rect.width-60,50,25,25),"X"))
						{
							response_list.Remove(_response_object);
							action = string.Empty;
							//	THIS MEANS THIS IS THE LAST ACTION IN THE LIST
							if(response_list.Count<=0)
							{
								_selected_quest._quest_event_reponse_list.Remove((GameConstants.QUEST_EVENT_ID)quest_event_id);
								_pop_up_name = "Quest/"+_selected_quest.getQuestName();
								SCREEN_ID = QUEST_EVENT_LIST_MENU;
								_left_panel_scroll_value = 1f;
								_right_panel_scroll_value = 1f;
							}
							else
							{
								_pop_up_name = "Quest/"+_selected_quest.getQuestName()+Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), quest_event_id);
								SCREEN_ID = RESPONSE_LIST_MENU;
								_left_panel_scroll_value = 1f;
								_right_panel_scroll_value = 1f;
							}
						}
						if(GUI.Button(new Rect(_popup_rect.width/2+5,50,230,25),_dialogue._dialogue_name))
						{
							
						}
					}
					else{
						if(GUI.Button(new Rect(5,50+cc8*30+(_left_panel_scroll_value-1)*30*_dialogue_manager.dialogue_box_list.Values.Count,230,25),_dialogue._dialogue_name))
						{
							_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,_dialogue.getDialogueID().ToString());
							response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
							setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
							action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
						}
						cc8++;
					}
				}
			}
			else if(_response_id==(uint)GameConstants.RESPONSE_ID.CLOSE_DIALOGUE)
			{
				// CLOSE_DIALOGUE stores a dialogue id as text in the same way as SHOW_DIALOGUE and
				// is edited the same way.
				foreach(DialogueBox _dialogue in _dialogue_manager.dialogue_box_list.Values)
				{
					if(action==_dialogue.getDialogueID().ToString())
					{
						if(GUI.Button(new Rect(_popup_rect.width-60,50,25,25),"X"))
						{
							response_list.Remove(_response_object);
							action = string.Empty;
							//	THIS MEANS THIS IS THE LAST ACTION IN THE LIST
							if(response_list.Count<=0)
							{
								_selected_quest._quest_event_reponse_list.Remove((GameConstants.QUEST_EVENT_ID)quest_event_id);
								_pop_up_name = "Quest/"+_selected_quest.getQuestName();
								SCREEN_ID = QUEST_EVENT_LIST_MENU;
								_left_panel_scroll_value = 1f;
								_right_panel_scroll_value = 1f;
							}
							else
							{
								_pop_up_name = "Quest/"+_selected_quest.getQuestName()+Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), quest_event_id);
								SCREEN_ID = RESPONSE_LIST_MENU;
								_left_panel_scroll_value = 1f;
								_right_panel_scroll_value = 1f;
							}
						}
						if(GUI.Button(new Rect(_popup_rect.width/2+5,50,230,25),_dialogue._dialogue_name))
						{
							
						}
					}
					else{
						if(GUI.Button(new Rect(5,50+cc8*30+(_left_panel_scroll_value-1)*30*_dialogue_manager.dialogue_box_list.Values.Count,230,25),_dialogue._dialogue_name))
						{
							_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,_dialogue.getDialogueID().ToString());
							response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
							setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
							action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
						}
						cc8++;
					}
				}
			}
			else if(_response_id==(uint)GameConstants.RESPONSE_ID.PLAY_ANIMATION)
			{
				// PLAY_ANIMATION holds "id,state" pairs. For example, "12,idle,15,walk" splits by
				// position into ids 12 and 15 and states idle and walk. An empty action splits
				// into one empty string, which matches no sprite id.
				Dictionary<uint,GameObject> _anim_sprite_objects = _sprite_manager.getAnimSpriteList();
				
				string[] _saved_action = action.Split(new char[] {','});
				List<string> _added_objects = new List<string>();
				List<string> _added_objects_states = new List<string>();
				for(int i=0;i<_saved_action.Length;i++)
				{
					if(i%2==0)
						_added_objects.Add(_saved_action[i]);
					else
						_added_objects_states.Add(_saved_action[i]);
				}

				uint dd = 0;
				foreach(GameObject _object in _anim_sprite_objects.Values)
				{
					AnimSprite _AnimSprite = _object.GetComponent<AnimSprite>();
					// One row per state of each animated sprite. When the sprite's id is in the
					// action, all its state rows go to the right panel with an X, and each row's
					// label shows that row's state rather than the stored one.
					foreach(string _state in _AnimSprite._anim_info.Keys)
					{
						if(_added_objects.Contains(_AnimSprite._id.ToString()))
						{
							if(GUI.Button(new Rect(_popup_rect.width-60,50+dd*30+(_right_panel_scroll_value-1)*30*_anim_sprite_objects.Values.Count,25,25),"X"))
							{
								// The id and the state are removed at the same index, so the two
								// lists stay paired. The remaining pairs are then joined back into
								// action.
								int index = _added_objects.IndexOf(_AnimSprite._id.ToString());
								_added_objects.RemoveAt(index);
								_added_objects_states.RemoveAt(index);

								// When no pair is left, the whole response is removed as in the
								// single-choice blocks.
								if(_added_objects.Count<=0)
								{

									response_list.Remove(_response_object);
									action = string.Empty;
									//	THIS MEANS THIS IS THE LAST ACTION IN THE LIST
									if(response_list.Count<=0)
									{
										_selected_quest._quest_event_reponse_list.Remove((GameConstants.QUEST_EVENT_ID)quest_event_id);
										_pop_up_name = "Quest/"+_selected_quest.getQuestName();
										SCREEN_ID = QUEST_EVENT_LIST_MENU;
										_left_panel_scroll_value = 1f;
										_right_panel_scroll_value = 1f;
									}
									else
									{
										_pop_up_name = "Quest/"+_selected_quest.getQuestName()+Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), quest_event_id);
										SCREEN_ID = RESPONSE_LIST_MENU;
										_left_panel_scroll_value = 1f;
										_right_panel_scroll_value = 1f;
									}
								}
								else
								{
									action = string.Empty;
									for(int i=0;i<_added_objects.Count;i++)
									{
										if(action==string.Empty)
										{
											action = _added_objects[i]+","+_added_objects_states[i];
										}
										else
										{
											action = action+","+_added_objects[i]+","+_added_objects_states[i];
										}
									}
									
									_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,action);
									response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
									setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
									action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
								}
							}
							if(GUI.Button(new Rect(_popup_rect.width/2+5,50+dd*30+(_right_panel_scroll_value-1)*30*_anim_sprite_objects.Values.Count,150,25),_AnimSprite._name+"-"+_AnimSprite.getDepth()+"-"+_state))
							{
								
							}
							dd++;
						}
						else
						{
							if(GUI.Button(new Rect( 5,50+cc8*30+(_left_panel_scroll_value-1)*30*_anim_sprite_objects.Values.Count,230,25),_AnimSprite._name+"-"+_AnimSprite.getDepth()+"-"+_state))
							{
								// Appends the new pair: "12,idle" plus sprite 15 in state walk
								// becomes "12,idle,15,walk".
								if(action==string.Empty)
								{
									action = _AnimSprite._id+","+_state;
								}
								else
								{
									action = action+","+_AnimSprite._id+","+_state;
								}
								
								_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,action);
								response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
								setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
								action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
							}
							cc8++;
						}
					}
				}
			}
			else if(_response_id==(uint)GameConstants.RESPONSE_ID.TOGGLE_VISIBILITY)
			{
				// TOGGLE_VISIBILITY holds "id,True" or "id,False" pairs for objects of the scene
				// picked on SCENE_LIST_SCREEN, which are kept in _all_objects_in_scene_list.
				string[] _saved_action = action.Split(new char[] {','});
				List<string> _added_objects = new List<string>();
				List<string> _added_objects_visibility = new List<string>();
				for(int i=0;i<_saved_action.Length;i++)
				{
					if(i%2==0)
						_added_objects.Add(_saved_action[i]);
					else
						_added_objects_visibility.Add(_saved_action[i]);
				}

					uint dd = 0;
				foreach(ObjectStruct _object in _all_objects_in_scene_list)
				{
					if(_added_objects.Contains(_object._id.ToString()))
					{
						if(GUI.Button(new Rect(_popup_rect.width-60,50+dd*30+(_right_panel_scroll_value-1)*30*_all_objects_in_scene_list.Count,25,25),"X"))
						{
							int index = _added_objects.IndexOf(_object._id.ToString());
							_added_objects.RemoveAt(index);
							_added_objects_visibility.RemoveAt(index);
							
							if(_added_objects.Count<=0)
							{
								
								response_list.Remove(_response_object);
								action = string.Empty;
								//	THIS MEANS THIS IS THE LAST ACTION IN THE LIST
								if(response_list.Count<=0)
								{
									_selected_quest._quest_event_reponse_list.Remove((GameConstants.QUEST_EVENT_ID)quest_event_id);
									_pop_up_name = "Quest/"+_selected_quest.getQuestName();
									SCREEN_ID = QUEST_EVENT_LIST_MENU;
									_left_panel_scroll_value = 1f;
									_right_panel_scroll_value = 1f;
								}
								else
								{
									_pop_up_name = "Quest/"+_selected_quest.getQuestName()+Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), quest_event_id);
									SCREEN_ID = RESPONSE_LIST_MENU;
									_left_panel_scroll_value = 1f;
									_right_panel_scroll_value = 1f;
								}
							}
							else
							{
								action = string.Empty;
								for(int i=0;i<_added_objects.Count;i++)
								{
									if(action==string.Empty)
									{
										action = _added_objects[i]+","+_added_objects_visibility[i];
									}
									else
									{
										action = action+","+_added_objects[i]+","+_added_objects_visibility[i];
									}
								}
								
								_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,action);
								response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
								setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
								action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
							}
						}
						if(GUI.Button(new Rect(_popup_rect.width/2+5,50+dd*30+(_right_panel_scroll_value-1)*30*_all_objects_in_scene_list.Count,150,25),_object._name+"-"+_object._depth))
						{
							
						}

						// The stored text for this object is shown on a second button. bool.Parse
						// reads the "True" or "False" that bool.ToString writes, so one click
						// turns "7,True" into "7,False". The full action is then rebuilt and
						// stored.
						string _visibility = _added_objects_visibility[_added_objects.IndexOf(_object._id.ToString())];
						if(GUI.Button(new Rect(_popup_rect.width/2+155,50+dd*30+(_right_panel_scroll_value-1)*30*_all_objects_in_scene_list.Count,80,25),_visibility))
						{
							bool _visibility_bool = !bool.Parse(_visibility);
							_added_objects_visibility[_added_objects.IndexOf(_object._id.ToString())] = _visibility_bool.ToString();
							action = string.Empty;
							for(int i=0;i<_added_objects.Count;i++)
							{
								if(action==string.Empty)
								{
									action = _added_objects[i]+","+_added_objects_visibility[i];
								}
								else
								{
									action = action+","+_added_objects[i]+","+_added_objects_visibility[i];
								}
							}
							
							_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,action);
							response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
							setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
							action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
						}
						dd++;
					}
					else
					{
						if(GUI.Button(new Rect(5,50+cc8*30+(_left_panel_scroll_value-1)*30*_all_objects_in_scene_list.Count,230,25),_object._name+"-"+_object._depth))
						{
							// A new pair takes the object's visibility as saved in its scene file.
							if(action==string.Empty)
							{
								action = _object._id.ToString()+","+_object._is_visible.ToString();
							}
							else
							{
								action = action+","+_object._id.ToString()+","+_object._is_visible.ToString();
							}
							
							_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,action);
							response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
							setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
							action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
						}
						cc8++;
					}
					
				}
			}
			else if(_response_id==(uint)GameConstants.RESPONSE_ID.CHANGE_STATE)
			{
				// CHANGE_STATE holds "id,STATE" pairs for hidden objects of this scene, with
				// states named by HiddenObject.STATES.
				Dictionary<uint,GameObject> _hidden_objects_list = _sprite_manager.getHiddenObjectList();
				
				string[] _saved_action = action.Split(new char[] {','});
				List<string> _added_objects = new List<string>();
				List<string> _added_objects_states = new List<string>();
				for(int i=0;i<_saved_action.Length;i++)
				{
					if(i%2==0)
						_added_objects.Add(_saved_action[i]);
					else
						_added_objects_states.Add(_saved_action[i]);
				}
				
				uint dd = 0;
				foreach(GameObject _object in _hidden_objects_list.Values)
				{
					Sprite _sprite = _object.GetComponent<Sprite>();
					HiddenObject _hidden_object_config = _object.GetComponent<HiddenObject>();
					if(_added_objects.Contains(_sprite._id.ToString()))
					{
						if(GUI.Button(new Rect(_popup_rect.width-60,50+dd*30+(_right_panel_scroll_value-1)*30*_hidden_objects_list.Values.Count,25,25),"X"))
						{
							int index = _added_objects.IndexOf(_sprite._id.ToString());
							_added_objects.RemoveAt(index);
							_added_objects_states.RemoveAt(index);
							
							if(_added_objects.Count<=0)
							{
								
								response_list.Remove(_response_object);
								action = string.Empty;
								//	THIS MEANS THIS IS THE LAST ACTION IN THE LIST
								if(response_list.Count<=0)
								{
									_selected_quest._quest_event_reponse_list.Remove((GameConstants.QUEST_EVENT_ID)quest_event_id);
									_pop_up_name = "Quest/"+_selected_quest.getQuestName();
									SCREEN_ID = QUEST_EVENT_LIST_MENU;
									_left_panel_scroll_value = 1f;
									_right_panel_scroll_value = 1f;
								}
								else
								{
									_pop_up_name = "Quest/"+_selected_quest.getQuestName()+Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), quest_event_id);
									SCREEN_ID = RESPONSE_LIST_MENU;
									_left_panel_scroll_value = 1f;
									_right_panel_scroll_value = 1f;
								}
							}
							else
							{
								action = string.Empty;
								for(int i=0;i<_added_objects.Count;i++)
								{
									if(action==string.Empty)
									{
										action = _added_objects[i]+","+_added_objects_states[i];
									}
									else
									{
										action = action+","+_added_objects[i]+","+_added_objects_states[i];
									}
								}
								
								_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,action);
								response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
								setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
								action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
							}
						}
						if(GUI.Button(new Rect(_popup_rect.width/2+5,50+dd*30+(_right_panel_scroll_value-1)*30*_hidden_objects_list.Values.Count,150,25),_sprite._name+"-"+_sprite.getDepth()))
						{
							
						}
						string _state = _added_objects_states[_added_objects.IndexOf(_sprite._id.ToString())];
						if(GUI.Button(new Rect(_popup_rect.width/2+155,50+dd*30+(_right_panel_scroll_value-1)*30*_hidden_objects_list.Values.Count,80,25),_state))
						{
							// Advances to the next state and wraps. With three states, index 2
							// becomes 3, which is above 2, so it goes back to 0. This depends on
							// STATES values running from 0 upward without gaps, because
							// Enum.GetName is called with the index.
							int _state_enum = (int)(HiddenObject.STATES)Enum.Parse(typeof(HiddenObject.STATES),_state);
							_state_enum++;
							if(_state_enum>Enum.GetValues(typeof(HiddenObject.STATES)).Length-1)
							{
								_state_enum = 0;
							}
							_added_objects_states[_added_objects.IndexOf(_sprite._id.ToString())] = Enum.GetName(typeof(HiddenObject.STATES),_state_enum);
							action = string.Empty;
							for(int i=0;i<_added_objects.Count;i++)
							{
								if(action==string.Empty)
								{
									action = _added_objects[i]+","+_added_objects_states[i];
								}
								else
								{
									action = action+","+_added_objects[i]+","+_added_objects_states[i];
								}
							}
							
							_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,action);
							response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
							setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
							action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
						}
						dd++;
					}
					else
					{
						if(GUI.Button(new Rect(5,50+cc8*30+(_left_panel_scroll_value-1)*30*_hidden_objects_list.Values.Count,230,25),_sprite._name+"-"+_sprite.getDepth()))
						{
							if(action==string.Empty)
							{
								// A new pair starts from the object's current_state.
								action = _sprite._id.ToString()+","+Enum.GetName(typeof(HiddenObject.STATES),_hidden_object_config.current_state);
							}
							else
							{
								action = action+","+_sprite._id.ToString()+","+Enum.GetName(typeof(HiddenObject.STATES),_hidden_object_config.current_state);
							}
							
							_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,action);
							response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
							setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
							action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
						}
						cc8++;
					}
					
				}
			}
			else if(_response_id==(uint)GameConstants.RESPONSE_ID.START_QUEST)
			{
				// START_QUEST holds quest ids separated by commas, for example "4,9". On removal,
				// List.Remove drops the first matching id and the rest are joined again.
				string[] _saved_action = action.Split(new char[] {','});
				List<string> _added_objects = new List<string>();

				foreach(string _id_string in _saved_action)
				{
					_added_objects.Add(_id_string);
				}

				uint cc5 = 0;
				int _quest_count = _quest_manager.quest_list.Values.Count;
				foreach(Quest _quest in _quest_manager.quest_list.Values)
				{
					uint _id = _quest.getQuestId();
					if(_added_objects.Contains(_id.ToString()))
					{
						if(GUI.Button(new Rect(_popup_rect.width-60,50+cc5*30+(_right_panel_scroll_value-1)*30*_quest_count,25,25),"X"))
						{
							_added_objects.Remove(_id.ToString());
							if(_added_objects.Count<=0)
							{
								response_list.Remove(_response_object);
								action = string.Empty;
								//	THIS MEANS THIS IS THE LAST ACTION IN THE LIST
								if(response_list.Count<=0)
								{
									_selected_quest._quest_event_reponse_list.Remove((GameConstants.QUEST_EVENT_ID)quest_event_id);
									_pop_up_name = "Quest/"+_selected_quest.getQuestName();
									SCREEN_ID = QUEST_EVENT_LIST_MENU;
									_left_panel_scroll_value = 1f;
									_right_panel_scroll_value = 1f;
								}
								else
								{
									_pop_up_name = "Quest/"+_selected_quest.getQuestName()+Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), quest_event_id);
									SCREEN_ID = RESPONSE_LIST_MENU;
									_left_panel_scroll_value = 1f;
									_right_panel_scroll_value = 1f;
								}
							}
							else
							{
								action = string.Empty;
								for(int i=0;i<_added_objects.Count;i++)
								{
									if(action==string.Empty)
									{
										action = _added_objects[i];
									}
									else
									{
										action = action+","+_added_objects[i];
									}
								}
								
								_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,action);
								response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
								setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
								action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
							}
						}
						if(GUI.Button(new Rect(_popup_rect.width/2+5,50+cc5*30+(_right_panel_scroll_value-1)*30*_quest_count,230,25),_quest.getQuestName()))
						{
							
						}
						cc5++;
					}
					else
					{
						if(GUI.Button(new Rect(5,50+cc8*30+(_left_panel_scroll_value-1)*30*_quest_count,230,25),_quest.getQuestName()))
						{
							if(action==string.Empty)
							{
								action = _id.ToString();
							}
							else
							{
								action = action+","+_id.ToString();
							}
							_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,action);
							response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
							setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
							action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
						}
						cc8++;
					}
					
				}
			}
			else if(_response_id==(uint)GameConstants.RESPONSE_ID.ADD_TO_INVENTORY)
			{
				
				// ADD_TO_INVENTORY holds hidden object ids separated by commas. Its rows are
				// labelled with the GameObject name rather than Sprite._name.
				string[] _saved_action = action.Split(new char[] {','});
				List<string> _added_objects = new List<string>();
				
				foreach(string _id_string in _saved_action)
				{
					_added_objects.Add(_id_string);
				}
				
				uint cc6 = 0;
				int _hidden_objects_count = _sprite_manager.getHiddenObjectList().Values.Count;
				foreach(GameObject _object in _sprite_manager.getHiddenObjectList().Values)
				{
					Sprite _sprite = _object.GetComponent<Sprite>();
					HiddenObject _hidden_object = _object.GetComponent<HiddenObject>();
					uint _id = _sprite._id;
					if(_added_objects.Contains(_id.ToString()))
					{
						if(GUI.Button(new Rect(_popup_rect.width-60,50+cc6*30+(_right_panel_scroll_value-1)*30*_hidden_objects_count,25,25),"X"))
						{
							_added_objects.Remove(_id.ToString());
							if(_added_objects.Count<=0)
							{
								response_list.Remove(_response_object);
								action = string.Empty;
								//	THIS MEANS THIS IS THE LAST ACTION IN THE LIST
								if(response_list.Count<=0)
								{
									_selected_quest._quest_event_reponse_list.Remove((GameConstants.QUEST_EVENT_ID)quest_event_id);
									_pop_up_name = string.Empty;
									SCREEN_ID = QUEST_EVENT_LIST_MENU;
									_left_panel_scroll_value = 1f;
									_right_panel_scroll_value = 1f;
								}
								else
								{
									_pop_up_name = Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), quest_event_id);
									SCREEN_ID = RESPONSE_LIST_MENU;
									_left_panel_scroll_value = 1f;
									_right_panel_scroll_value = 1f;
								}
							}
							else
							{
								action = string.Empty;
								for(int i=0;i<_added_objects.Count;i++)
								{
									if(action==string.Empty)
									{
										action = _added_objects[i];
									}
									else
									{
										action = action+","+_added_objects[i];
									}
								}
								
								_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,action);
								response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
								setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
								action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
							}
						}
						if(GUI.Button(new Rect(_popup_rect.width/2+5,50+cc6*30+(_right_panel_scroll_value-1)*30*_hidden_objects_count,150,25),_sprite.name))
						{
							
						}
						cc6++;
					}
					else
					{
						if(GUI.Button(new Rect(5,50+cc8*30+(_left_panel_scroll_value-1)*30*_hidden_objects_count,230,25),_sprite.name))
						{
							if(action==string.Empty)
							{
								action = _id.ToString();
							}
							else
							{
								action = action+","+_id.ToString();
							}
							
							_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,action);
							response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
							setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
							action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
						}
						cc8++;
					}
					
				}
			}
			else if(_response_id==(uint)GameConstants.RESPONSE_ID.CHANGE_CURSOR)
			{
				// CHANGE_CURSOR holds one CURSOR_STYLE name; clicking another style passes that
				// name to addNewQuestEvent.
				for(uint i=0;i<Enum.GetValues(typeof(GameConstants.CURSOR_STYLE)).Length;i++)
				{
					string _cursor_style = Enum.GetName(typeof(GameConstants.CURSOR_STYLE),i);
					if(action==_cursor_style)
					{
						if(GUI.Button(new Rect(_popup_rect.width-60,50,25,25),"X"))
						{
							response_list.Remove(_response_object);
							action = string.Empty;
							//	THIS MEANS THIS IS THE LAST ACTION IN THE LIST
							if(response_list.Count<=0)
							{
								_selected_quest._quest_event_reponse_list.Remove((GameConstants.QUEST_EVENT_ID)quest_event_id);
								_pop_up_name = "Quest/"+_selected_quest.getQuestName();
								SCREEN_ID = QUEST_EVENT_LIST_MENU;
								_left_panel_scroll_value = 1f;
								_right_panel_scroll_value = 1f;
							}
							else
							{
								_pop_up_name = "Quest/"+_selected_quest.getQuestName()+Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), quest_event_id);
								SCREEN_ID = RESPONSE_LIST_MENU;
								_left_panel_scroll_value = 1f;
								_right_panel_scroll_value = 1f;
							}
						}
						if(GUI.Button(new Rect(_popup_rect.width/2+5,50,150,25),_cursor_style))
						{
							
						}
					}
					else{
						if(GUI.Button(new Rect(5,50+cc8*30+(_left_panel_scroll_value-1)*30*Enum.GetValues(typeof(GameConstants.CURSOR_STYLE)).Length,230,25),_cursor_style))
						{
							_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,_cursor_style);
							response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
							setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
							action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
						}
						cc8++;
					}
				}
			}
			else if(_response_id==(uint)GameConstants.RESPONSE_ID.PLAY_FIX_SPARKLE)
			{
				// PLAY_FIX_SPARKLE has one possible action, "True". The left row adds it, and on
				// the right the button labelled True removes the response.
				if(action=="True")
				{
					if(GUI.Button(new Rect(_popup_rect.width-60,50,25,25),"True"))
					{
						response_list.Remove(_response_object);
						action = string.Empty;
						//	THIS MEANS THIS IS THE LAST ACTION IN THE LIST
						if(response_list.Count<=0)
						{
							_selected_quest._quest_event_reponse_list.Remove((GameConstants.QUEST_EVENT_ID)quest_event_id);
							_pop_up_name = "Quest/"+_selected_quest.getQuestName();
							SCREEN_ID = QUEST_EVENT_LIST_MENU;
							_left_panel_scroll_value = 1f;
							_right_panel_scroll_value = 1f;
						}
						else
						{
							_pop_up_name = "Quest/"+_selected_quest.getQuestName()+Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), quest_event_id);
							SCREEN_ID = RESPONSE_LIST_MENU;
							_left_panel_scroll_value = 1f;
							_right_panel_scroll_value = 1f;
						}
					}
				}
				else
				{
					if(GUI.Button(new Rect(5,50+cc8*30+(_left_panel_scroll_value-1)*30*Enum.GetValues(typeof(GameConstants.CURSOR_STYLE)).Length,230,25),"True"))
					{
						_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,"True");
						response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
						setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
						action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
					}
					cc8++;
				}
			}else if(_response_id==(uint)GameConstants.RESPONSE_ID.ADD_SPRITE_TO_MIXING_POT)
			{
				// ADD_SPRITE_TO_MIXING_POT holds movie sprite ids separated by commas and is
				// edited like START_QUEST.
				string[] _added_sprite_id = action.Split(new char[] {','});
				List<string> _added_sprite_id_list = new List<string>();
				
				foreach(string _id_string in _added_sprite_id)
				{
					_added_sprite_id_list.Add(_id_string);
				}
				
				uint cc5 = 0;
				int _movie_sprite_count = _sprite_manager.getMovieObjectList().Values.Count;
				foreach(GameObject _sprite_object in _sprite_manager.getMovieObjectList().Values)
				{
					Sprite _sprite = _sprite_object.GetComponent<Sprite>();
					uint _id = _sprite._id;
					
					if(_added_sprite_id_list.Contains(_id.ToString()))
					{
						if(GUI.Button(new Rect(_popup_rect.width-60,50+cc5*30+(_right_panel_scroll_value-1)*30*_movie_sprite_count,25,25),"X"))
						{
							_added_sprite_id_list.Remove(_id.ToString());
							if(_added_sprite_id_list.Count<=0)
							{
								response_list.Remove(_response_object);
								action = string.Empty;
								//	THIS MEANS THIS IS THE LAST ACTION IN THE LIST
								if(response_list.Count<=0)
								{
									_selected_quest._quest_event_reponse_list.Remove((GameConstants.QUEST_EVENT_ID)quest_event_id);
									_pop_up_name = string.Empty;
									SCREEN_ID = QUEST_EVENT_LIST_MENU;
									_left_panel_scroll_value = 1f;
									_right_panel_scroll_value = 1f;
								}
								else
								{
									_pop_up_name = Enum.GetName (typeof(GameConstants.EVENT_ID), quest_event_id);
									SCREEN_ID = RESPONSE_LIST_MENU;
									_left_panel_scroll_value = 1f;
									_right_panel_scroll_value = 1f;
								}
							}
							else
							{
								action = string.Empty;
								for(int i=0;i<_added_sprite_id_list.Count;i++)
								{
									if(action==string.Empty)
									{
										action = _added_sprite_id_list[i];
									}
									else
									{
										action = action+","+_added_sprite_id_list[i];
									}
								}
								
								_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,action);
								response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
								setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
								action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
							}
						}
						if(GUI.Button(new Rect(_popup_rect.width/2+5,50+cc5*30+(_right_panel_scroll_value-1)*30*_movie_sprite_count,150,25),_sprite.name+"-"+_sprite.getDepth()))
						{
							
						}
						cc5++;
					}
					else
					{
						if(GUI.Button(new Rect(5,50+cc8*30+(_left_panel_scroll_value-1)*30*_movie_sprite_count,230,25),_sprite.name+"-"+_sprite.getDepth()))
						{
							if(action==string.Empty)
							{
								action = _id.ToString();
							}
							else
							{
								action = action+","+_id.ToString();
							}
							_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,action);
							response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
							setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
							action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
						}
						cc8++;
					}
					
				}
			}
			// This block starts a new if rather than continuing the else-if chain, as do the
			// tutorial blocks; each tests a different response id. Picking a mini game also adds
			// it to the scene, and clicking the chosen one removes it from the scene and removes
			// the response.
			if(_response_id == (uint)GameConstants.RESPONSE_ID.LOAD_MINI_GAME)
			{
				foreach(MiniGame _mini_game in _mini_game_list)
				{
					if(action==_mini_game.id.ToString())
					{
						if(GUI.Button(new Rect(_popup_rect.width/2+5,50,230,25),_mini_game.name))
						{
							_mini_game_manager.removeMinigameFromScene(_mini_game.id);
							response_list.Remove(_response_object);
							action = string.Empty;
							//	THIS MEANS THIS IS THE LAST ACTION IN THE LIST
							if(response_list.Count<=0)
							{
								_selected_quest._quest_event_reponse_list.Remove((GameConstants.QUEST_EVENT_ID)quest_event_id);
								_pop_up_name = string.Empty;
								SCREEN_ID = QUEST_EVENT_LIST_MENU;
								_left_panel_scroll_value = 1f;
								_right_panel_scroll_value = 1f;
							}
							else
							{
								_pop_up_name = Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), quest_event_id);
								SCREEN_ID = RESPONSE_LIST_MENU;
								_left_panel_scroll_value = 1f;
								_right_panel_scroll_value = 1f;
							}

						}
					}
					else{
						if(GUI.Button(new Rect(5,50+cc8*30+(_left_panel_scroll_value-1)*30*_mini_game_list.Count,230,25),_mini_game.name))
						{
							_mini_game_manager.addMinigameToScene(_mini_game.id);
							_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,_mini_game.id.ToString());
							response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
							setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
							action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
						}
						cc8++;
					}
				}
			}
			else if(_response_id==(uint)GameConstants.RESPONSE_ID.PLAY_SOUND)
			{
				string[] _play_sound_split = null;
				string _sound_name = null;
				string _play_option = null;
				
				// PLAY_SOUND: the action is "clip,option", for example "theme,LOOP". An empty
				// action leaves _sound_name null, so no clip matches.
				if(action != string.Empty)
				{
					_play_sound_split = action.Split(new char[] {','});
					_sound_name = _play_sound_split[0];
					// The action must contain a comma here, because a split with a single part has
					// no index 1 and throws.
					_play_option = _play_sound_split[1];
				}

				foreach(string _clip in _sound_list)
				{
					if(_clip==_sound_name)
					{
						if(GUI.Button(new Rect(_popup_rect.width-60,50,25,25),"X"))
						{
							response_list.Remove(_response_object);
							action = string.Empty;
							//	THIS MEANS THIS IS THE LAST ACTION IN THE LIST
							if(response_list.Count<=0)
							{
								_selected_quest._quest_event_reponse_list.Remove((GameConstants.QUEST_EVENT_ID)quest_event_id);
								_pop_up_name = string.Empty;
								SCREEN_ID = QUEST_EVENT_LIST_MENU;
								_left_panel_scroll_value = 1f;
								_right_panel_scroll_value = 1f;
							}
							else
							{
								_pop_up_name = Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), quest_event_id);
								SCREEN_ID = RESPONSE_LIST_MENU;
								_left_panel_scroll_value = 1f;
								_right_panel_scroll_value = 1f;
							}
						}
						if(GUI.Button(new Rect(_popup_rect.width/2+5,50,150,25),_clip))
						{
							
						}

						// Flips between ONE_SHOT and LOOP and stores "clip,option" again; any
						// other stored option becomes ONE_SHOT.
						if(GUI.Button(new Rect(_popup_rect.width/2+155,50,80,25),_play_option))
						{
							if(_play_option == "ONE_SHOT")
								_play_option = "LOOP";
							else
								_play_option = "ONE_SHOT";

							_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,_clip+","+_play_option);
							response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
							setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
							action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
						}

					}
					else{
						if(GUI.Button(new Rect(5,50+cc8*30+(_left_panel_scroll_value-1)*30*_sound_list.Count,230,25),_clip))
						{
							// A newly chosen clip starts as ONE_SHOT.
							_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,_clip+","+"ONE_SHOT");
							response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
							setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
							action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
						}
						cc8++;
					}
				}
			}
			if(_response_id == (uint)GameConstants.RESPONSE_ID.SHOW_TUTORIAL_SCREEN)
			{
				
				foreach(string _tutorial_screen_name in _tutorial_screen_list)
				{
					if(action==_tutorial_screen_name)
					{
						// Clicking the chosen tutorial screen removes the response; this block has
						// no separate X button.
						if(GUI.Button(new Rect(_popup_rect.width/2+5,50,230,25),_tutorial_screen_name))
						{
							response_list.Remove(_response_object);
							action = string.Empty;
							//	THIS MEANS THIS IS THE LAST ACTION IN THE LIST
							if(response_list.Count<=0)
							{
								_selected_quest._quest_event_reponse_list.Remove((GameConstants.QUEST_EVENT_ID)quest_event_id);
								_pop_up_name = string.Empty;
								SCREEN_ID = QUEST_EVENT_LIST_MENU;
								_left_panel_scroll_value = 1f;
								_right_panel_scroll_value = 1f;
							}
							else
							{
								_pop_up_name = Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), quest_event_id);
								SCREEN_ID = RESPONSE_LIST_MENU;
								_left_panel_scroll_value = 1f;
								_right_panel_scroll_value = 1f;
							}

						}
					}
					else{
						if(GUI.Button(new Rect(5,50+cc8*30+(_left_panel_scroll_value-1)*30*_tutorial_screen_list.Count,230,25),_tutorial_screen_name))
						{
							_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,_tutorial_screen_name);
							response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
							setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
							action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
						}
						cc8++;
					}
				}
			}
			// CLOSE_TUTORIAL_SCREEN uses the same single-name format and removal as
			// SHOW_TUTORIAL_SCREEN.
			if(_response_id == (uint)GameConstants.RESPONSE_ID.CLOSE_TUTORIAL_SCREEN)
			{
				foreach(string _tutorial_screen_name in _tutorial_screen_list)
				{
					if(action==_tutorial_screen_name)
					{
						if(GUI.Button(new Rect(_popup_rect.width/2+5,50,230,25),_tutorial_screen_name))
						{
							response_list.Remove(_response_object);
							action = string.Empty;
							//	THIS MEANS THIS IS THE LAST ACTION IN THE LIST
							if(response_list.Count<=0)
							{
								_selected_quest._quest_event_reponse_list.Remove((GameConstants.QUEST_EVENT_ID)quest_event_id);
								_pop_up_name = string.Empty;
								SCREEN_ID = QUEST_EVENT_LIST_MENU;
								_left_panel_scroll_value = 1f;
								_right_panel_scroll_value = 1f;
							}
							else
							{
								_pop_up_name = Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), quest_event_id);
								SCREEN_ID = RESPONSE_LIST_MENU;
								_left_panel_scroll_value = 1f;
								_right_panel_scroll_value = 1f;
							}

						}
					}
					else{
						if(GUI.Button(new Rect(5,50+cc8*30+(_left_panel_scroll_value-1)*30*_tutorial_screen_list.Count,230,25),_tutorial_screen_name))
						{
							_selected_quest.addNewQuestEvent((GameConstants.QUEST_EVENT_ID)quest_event_id,(GameConstants.RESPONSE_ID)_response_id,_tutorial_screen_name);
							response_list = _selected_quest._quest_event_reponse_list[(GameConstants.QUEST_EVENT_ID)quest_event_id];
							setResponseObject(response_list,(GameConstants.RESPONSE_ID)_response_id);
							action = GetAction(response_list,(GameConstants.RESPONSE_ID)_response_id);
						}
						cc8++;
					}
				}
			}
			// Back returns to the response list of the same event.
			if(GUI.Button(new Rect(0,0,50,25),"<--"))
			{
				_pop_up_name = "Quest/"+_selected_quest.getQuestName()+"/"+Enum.GetName (typeof(GameConstants.QUEST_EVENT_ID), quest_event_id)+"/"+Enum.GetName (typeof(GameConstants.RESPONSE_ID), _response_id);
				SCREEN_ID = RESPONSE_LIST_MENU;
				_left_panel_scroll_value = 1f;
				_right_panel_scroll_value = 1f;
			}
			break;
		}
		// Called with no rectangle, GUI.DragWindow makes the whole window draggable. It comes last
		// so the page's buttons get their clicks first.
		GUI.DragWindow();
	}

	/// <summary>
	/// Finds the first response with this id. Besides the answer, it stores the match in
	/// _response_object, which the response page's X buttons depend on. A null list counts as no
	/// match.
	/// </summary>
	private bool containsResponse(List<ResponseObject> response_list, GameConstants.RESPONSE_ID response_id)
	{
		if(response_list == null)
		{
			return false;
		}
		foreach(ResponseObject _response_obj in response_list)
		{
			if(response_id == _response_obj.id)
			{
				_response_object = _response_obj;
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns the action of the first response with this id, or null when there is none. The list
	/// must not be null; callers pass the list just read from the quest.
	/// </summary>
	private string GetAction(List<ResponseObject> response_list, GameConstants.RESPONSE_ID response_id)
	{
		foreach(ResponseObject _response_obj in response_list)
		{
			if(response_id == _response_obj.id)
			{
				return _response_obj.action;
			}
		}
		return null;
	}
	/// <summary>
	/// Stores the last response with this id, since the loop has no early exit. containsResponse
	/// keeps the first match, so the two agree while each id appears only once in the list.
	/// </summary>
	private void setResponseObject(List<ResponseObject> response_list, GameConstants.RESPONSE_ID response_id)
	{
		foreach(ResponseObject _response_obj in response_list)
		{
			if(response_id == _response_obj.id)
			{
				_response_object = _response_obj;
			}
		}
	}
	/// <summary>
	/// Marks editing as on and has DialogueManager deactivate the objects outside this box. The
	/// Done button in OnGUI calls activateObjectsNotInDialogueBox when editing ends.
	/// </summary>
	private void editDialogueBox(DialogueBox dialogue_box)
	{
		_editing_dialogue_box = true;
		_dialogue_manager.deActivateObjectsNotInDialogueBox(dialogue_box);

	}

	/// <summary>
	/// Removes a sheet's textures from the palette list, then the sheet itself. The key is removed
	/// after the loop because a Dictionary cannot change while it is being enumerated. An unknown
	/// name changes nothing.
	/// </summary>
	private void deleteSpriteSheet(string sprite_sheet_name)
	{
		string _remove_key = null;
		foreach(KeyValuePair<string,List<Texture2D>> entry in _sprite_sheet_info)
		{
			if(entry.Key == sprite_sheet_name)
			{
				foreach(Texture2D _tex in entry.Value)
				{
					sprites.Remove(_tex);
				}
				_remove_key = entry.Key;
			}
		}
		if(_remove_key != null)
		{
			_sprite_sheet_info.Remove(_remove_key);
		}
	}

	/// <summary>
	/// Looks up the sprite at the given depth. With an object selected, it turns this sprite white
	/// unless it is the selected one; with none selected, it turns it gray. getSpriteAtDepth must
	/// find a sprite, because its component is used at once.
	/// </summary>
	private void HighlightSelectedLayer(uint layer)
	{
		GameObject _sprite = _sprite_manager.getSpriteAtDepth(layer);
		Sprite sprite = _sprite.GetComponent<Sprite>();
		
		if(moveObjects.selectedObject)
		{
			if(sprite.gameObject.name != moveObjects.selectedObject.name)
			{
				sprite.gameObject.renderer.material.color = Color.white;
			}
		}
		else
		{
			sprite.gameObject.renderer.material.color = Color.gray;
		}
	}
	
	/// <summary>
	/// Grays every sprite and sets the selected object white. Sprites are matched to the selection
	/// by name, so another sprite with the selected object's name keeps its current color.
	/// </summary>
	public void deHighlightAll()
	{
		foreach(KeyValuePair<uint,GameObject> entry in _sprite_manager.getSpriteList())
		{
			GameObject sprite = entry.Value;
			
			if(moveObjects.selectedObject)
			{
				if(sprite.name == moveObjects.selectedObject.name)
				{
					moveObjects.selectedObject.renderer.material.color = Color.white;
				}
				else
				{
					sprite.renderer.material.color = Color.gray;
				}
			}
			else
			{
				sprite.renderer.material.color = Color.gray;
			}
		}
	}
	
	/// <summary>
	/// Writes the scene by string concatenation, in this section order: library, sceneObjects,
	/// hiddenObjects, movieObjects, buttonObjects, layers, quests, dialogues, sounds, miniGames,
	/// animationData. The loader reads the same short attribute names (n, dn, d, rx...). Text values
	/// are escaped as XML, so they read back as written.
	/// </summary>
	private void save()
	{
		// Must run first, because it fills the four lists the sections below walk. It leaves out
		// objects that belong to dialogue boxes; those are written under their dialogues instead.
		getHOnSOList();
		// The am attribute names the animation file by appending "_anim.xml" to the scene name.
		// Names go through SecurityElement.Escape, so quotes, ampersands and angle brackets become
		// entities.
		xmlString = "<root>\n\t\t" +
			"<scene "+"n = \""+SecurityElement.Escape(sceneName)+"\" display_name = \""+_scene_display_name_id+"\" am = \""+SecurityElement.Escape(sceneName)+"_anim.xml\"> "+"\n";

		xmlString += "\t\t\t"+"<library>"+"\n";
		foreach(	KeyValuePair<string,List<Texture2D>>entry in _sprite_sheet_info)
		{
			
			// One library entry per loaded sheet, naming its .png image and .json data file after
			// the sheet key.
			xmlString+="\t\t\t\t"+"<sprite n = \""+SecurityElement.Escape(entry.Key)+".png\" m = \""+SecurityElement.Escape(entry.Key)+".json\" />"+"\n";
		}
		xmlString += "\t\t\t"+"</library>"+"\n";

		xmlString += "\t\t\t" + "<sceneObjects>\n";
		foreach(Sprite s in _so_items)
		{
			bool _is_looping = false;
			// Only animated sprites carry a looping flag; all others are written as not looping.
			if(s._is_animated)
			{
				AnimSprite _anim_sprite = s.gameObject.GetComponent("AnimSprite") as AnimSprite;
				_is_looping = _anim_sprite._loop_animation;
			}
			
			// bool values are written with ToString, so they appear as "True" or "False".
			xmlString+="\t\t\t\t"+"<object id = \""+s._id+"\" n = \""+SecurityElement.Escape(s._name)+"\" dn = \""+s._display_name_id+"\" isAn = \""+s._is_animated+"\" lpAn = \""+_is_looping+"\" isVs = \""+s._is_visible+"\"";
			
			// Position is saved as world x and y only, with stacking kept through the depth
			// attribute d instead of z. Rotation is saved as local Euler angles.
			float _position_x = s.transform.position.x;
			float _position_y = s.transform.position.y;
			
			float _rotation_x = s.transform.localEulerAngles.x;
			float _rotation_y = s.transform.localEulerAngles.y;
			float _rotation_z = s.transform.localEulerAngles.z;
			
			

			// Numbers are written with the invariant culture, as SceneInfoXMLReader reads them.
			xmlString+=" x = \""+_position_x.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" y = \""+_position_y.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" d = \""+s.getDepth()+"\"";

			xmlString+=" rx = \""+_rotation_x.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" ry = \""+_rotation_y.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" rz = \""+_rotation_z.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" layer = \""+s.getLayerNo()+"\"";
			xmlString+=" />\n";
		}
		xmlString += "\t\t\t" + "</sceneObjects>\n";

		xmlString += "\t\t\t"+"<hiddenObjects>\n";
		foreach(Sprite s in _ho_items)
		{
			HiddenObject _ho_config = s.gameObject.GetComponent("HiddenObject") as HiddenObject;
			
			bool _is_looping = false;
			if(s._is_animated)
			{
				AnimSprite _anim_sprite = s.gameObject.GetComponent("AnimSprite") as AnimSprite;
				_is_looping = _anim_sprite._loop_animation;
			}
			// With no inventory icon the name stays null. SecurityElement.Escape returns null for
			// null, and string concatenation treats null as empty, so invName is written empty.
			string _inventory_icon_type = null;
			if(_ho_config.inventory_icon!=null)
			{
				_inventory_icon_type = _ho_config.inventory_icon.name;
			}
			xmlString+="\t\t\t\t"+"<object id = \""+s._id+"\" n = \""+SecurityElement.Escape(s._name)+"\" dn = \""+s._display_name_id+"\" hst = \""+_ho_config.current_state+"\" isAn = \""+s._is_animated+"\" lpAn = \""+_is_looping+"\" isVs = \""+s._is_visible+"\" invName = \""+SecurityElement.Escape(_inventory_icon_type)+"\"";
			
			float _position_x = s.transform.position.x;
			float _position_y = s.transform.position.y;
			
			float _rotation_x = s.transform.localEulerAngles.x;
			float _rotation_y = s.transform.localEulerAngles.y;
			float _rotation_z = s.transform.localEulerAngles.z;
			
			xmlString+=" x = \""+_position_x.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" y = \""+_position_y.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" d = \""+s.getDepth()+"\"";
			xmlString+=" rx = \""+_rotation_x.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" ry = \""+_rotation_y.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" rz = \""+_rotation_z.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" layer = \""+s.getLayerNo()+"\" >\n";

			// Each event type becomes an event element with its responses nested inside, each
			// carrying its id and escaped action.
			Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> _response_list =  _ho_config.config.getEventResponseList();
			foreach(KeyValuePair<GameConstants.EVENT_ID, List<ResponseObject>> response_object in _response_list)
			{
				xmlString += "\t\t\t\t\t<event type = \""+response_object.Key+"\" >\n";
				List<ResponseObject> responses = response_object.Value;
				foreach(ResponseObject response in responses)
				{
					xmlString += "\t\t\t\t\t\t<response id = \""+response.id+"\" action = \""+SecurityElement.Escape(response.action)+"\" />\n";
				}
				xmlString += "\t\t\t\t\t</event>\n";
			}

			xmlString+="\t\t\t\t"+"</object>\n";
		}
		xmlString += "\t\t\t"+"</hiddenObjects>\n";
		
		xmlString += "\t\t\t"+"<movieObjects>\n";
		foreach(Sprite s in _video_items)
		{
			// Movie objects record their loop flag, and each of their responses carries a
			// pauseTime taken from ResponseObject.time.
			MovieSprite _movie_sprite = s.gameObject.GetComponent<MovieSprite>();
			
			xmlString+="\t\t\t\t"+"<object id = \""+s._id+"\" n = \""+SecurityElement.Escape(s._name)+"\" dn = \""+s._display_name_id+"\" isMov = \""+s._is_movie+"\" lpMov = \""+_movie_sprite._loop_movie+"\" isVs = \""+s._is_visible+"\"";
			float _position_x = s.transform.position.x;
			float _position_y = s.transform.position.y;
			
			float _rotation_x = s.transform.localEulerAngles.x;
			float _rotation_y = s.transform.localEulerAngles.y;
			float _rotation_z = s.transform.localEulerAngles.z;
			
			xmlString+=" x = \""+_position_x.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" y = \""+_position_y.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" d = \""+s.getDepth()+"\"";
			xmlString+=" rx = \""+_rotation_x.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" ry = \""+_rotation_y.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" rz = \""+_rotation_z.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" layer = \""+s.getLayerNo()+"\" >\n";
			
			Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> _response_list =  _movie_sprite.config.getEventResponseList();
			foreach(KeyValuePair<GameConstants.EVENT_ID, List<ResponseObject>> response_object in _response_list)
			{
				xmlString += "\t\t\t\t\t<event type = \""+response_object.Key+"\" >\n";
				List<ResponseObject> responses = response_object.Value;
				foreach(ResponseObject response in responses)
				{
					xmlString += "\t\t\t\t\t\t<response id = \""+response.id+"\" pauseTime = \""+response.time+"\" action = \""+SecurityElement.Escape(response.action)+"\" />\n";
				}
				xmlString += "\t\t\t\t\t</event>\n";
			}
			xmlString+="\t\t\t\t"+"</object>\n";
		}
		xmlString += "\t\t\t"+"</movieObjects>\n";

		//****SAVE BUTTONS
		xmlString += "\t\t\t"+"<buttonObjects>\n";
		foreach(Sprite s in _button_items)
		{
			// Each button's tooltip id and current state are taken from its Button component and
			// written with the rest of its attributes.
			Button _button = s.gameObject.GetComponent("Button") as Button;
			// Every button must have a child named "BUTTON_BASE"; its world position and world
			// scale are saved as bx/by and sx/sy/sz, which the loader gives the button itself.
			GameObject _button_base = s.transform.FindChild("BUTTON_BASE").gameObject;
			bool _is_looping = false;
			if(s._is_animated)
			{
				AnimSprite _anim_sprite = s.gameObject.GetComponent("AnimSprite") as AnimSprite;
				_is_looping = _anim_sprite._loop_animation;
			}
			
			xmlString+="\t\t\t\t"+"<object id = \""+s._id+"\" n = \""+SecurityElement.Escape(s._name)+"\" dn = \""+s._display_name_id+"\" tt = \""+_button._tooltip_message_id+"\" hst = \""+_button.current_state+"\" isVs = \""+s._is_visible+"\"";
			
			float _position_x = s.transform.position.x;
			float _position_y = s.transform.position.y;
			
			float _rotation_x = s.transform.localEulerAngles.x;
			float _rotation_y = s.transform.localEulerAngles.y;
			float _rotation_z = s.transform.localEulerAngles.z;
			
			xmlString+=" x = \""+_position_x.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" y = \""+_position_y.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" d = \""+s.getDepth()+"\"";
			xmlString+=" rx = \""+_rotation_x.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" ry = \""+_rotation_y.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" rz = \""+_rotation_z.ToString(CultureInfo.InvariantCulture)+"\"";

			xmlString+=" bx = \""+_button_base.transform.position.x.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" by = \""+_button_base.transform.position.y.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" sx = \""+_button_base.transform.lossyScale.x.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" sy = \""+_button_base.transform.lossyScale.y.ToString(CultureInfo.InvariantCulture)+"\"";
			xmlString+=" sz = \""+_button_base.transform.lossyScale.z.ToString(CultureInfo.InvariantCulture)+"\"";

			xmlString+=" layer = \""+s.getLayerNo()+"\" >\n";

			Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> _response_list =  _button.config.getEventResponseList();
			foreach(KeyValuePair<GameConstants.EVENT_ID, List<ResponseObject>> response_object in _response_list)
			{
				xmlString += "\t\t\t\t\t<event type = \""+response_object.Key+"\" >\n";
				List<ResponseObject> responses = response_object.Value;
				foreach(ResponseObject response in responses)
				{
					xmlString += "\t\t\t\t\t\t<response id = \""+response.id+"\" action = \""+SecurityElement.Escape(response.action)+"\" />\n";
				}
				xmlString += "\t\t\t\t\t</event>\n";
			}
			xmlString+="\t\t\t\t"+"</object>\n";
		}
		xmlString += "\t\t\t"+"</buttonObjects>\n";
		
		//****SAVE LAYERS
		xmlString += "\t\t\t"+"<layers>\n";
		// Each layer records its number, depth range and lock flag; visibility is not written.
		foreach(Layer _layer in _layer_manager.getLayerList().Values)
		{
			xmlString += "\t\t\t\t "+"<layer no = \""+_layer.getLayerNo()+"\"";
			xmlString += " min_depth = \""+_layer.getMinDepth()+"\"";
			xmlString += " max_depth = \""+_layer.getMaxDepth()+"\"";
			xmlString += " is_locked = \""+_layer._is_locked+"\"";
			xmlString += " />\n";
		}
		xmlString += "\t\t\t"+"</layers>\n";


		xmlString += "\t\t\t"+"<quests>\n";
		foreach(Quest quest in _quest_manager.quest_list.Values)
		{
			// Quest header: id, type, state and next quest, each written with ToString.
			xmlString += "\t\t\t\t"+"<quest id = \""+quest.getQuestId().ToString()+"\" type = \""+quest.getQuestType().ToString()+"\" state = \""+quest.getQuestState().ToString()+"\" next_quest = \""+quest.getNextQuest().ToString()+"\">\n";
			
			foreach(uint item in quest.quest_item_list)
			{
				xmlString += "\t\t\t\t\t<quest_item id = \""+item.ToString()+"\"/>\n";
			}

			// completeObjectBase and retainItems are written only for COMPLETE_OBJECT quests, the
			// same type for which the options page offers them. Rewards are written for every
			// quest.
			if(quest.getQuestType()==GameConstants.QUEST_TYPE.COMPLETE_OBJECT)
			{
				xmlString += "\t\t\t\t\t<completeObjectBase id = \""+quest.complete_object_base+"\"/>\n";
			}
			xmlString += "\t\t\t\t\t<rewards>\n";
			foreach(uint item in quest._reward_list)
			{
				xmlString += "\t\t\t\t\t\t<reward_item id = \""+item.ToString()+"\"/>\n";
			}
			xmlString += "\t\t\t\t\t</rewards>\n";
			
			if(quest.getQuestType()==GameConstants.QUEST_TYPE.COMPLETE_OBJECT)
			{
				xmlString += "\t\t\t\t\t<retainItems>\n";
				foreach(uint item in quest.retain_item_list)
				{
					xmlString += "\t\t\t\t\t\t<retain_item id = \""+item+"\"/>\n";
				}
				xmlString += "\t\t\t\t\t</retainItems>\n";
			}

			// Each event that has responses becomes a questEvent element, with actions in the
			// formats built on the action page.
			Dictionary<GameConstants.QUEST_EVENT_ID, List<ResponseObject>> _quest_event_list =  quest._quest_event_reponse_list;
			foreach(KeyValuePair<GameConstants.QUEST_EVENT_ID, List<ResponseObject>> response_object in _quest_event_list)
			{
				xmlString += "\t\t\t\t\t<questEvent type = \""+response_object.Key+"\" >\n";
				List<ResponseObject> responses = response_object.Value;
				foreach(ResponseObject response in responses)
				{
					xmlString += "\t\t\t\t\t\t<response id = \""+response.id+"\" action = \""+SecurityElement.Escape(response.action)+"\" />\n";
				}
				xmlString += "\t\t\t\t\t</questEvent>\n";
			}

			Dictionary<GameConstants.QUEST_STATE,List<QuestHint>>_hints =  quest.hint_config._quest_hint_list;
			xmlString += "\t\t\t\t\t<hints>\n";
			foreach(KeyValuePair<GameConstants.QUEST_STATE, List<QuestHint>> hint_object in _hints)
			{
				// PROGRESS hints are grouped by quest item: hints sharing a quest_item_id become
				// one element with one attribute per hint_type. With (item 5, type text, "a") and
				// (item 5, type voice, "b"), the output is one quest_item with id 5, text "a" and
				// voice "b". _duplicates holds hints already written in an earlier group, so they
				// are not written twice.
				if(hint_object.Key == GameConstants.QUEST_STATE.PROGRESS)
				{
					xmlString += "\t\t\t\t\t\t<hint st = \""+hint_object.Key+"\">\n";
					List<QuestHint> hint_list = hint_object.Value;
					List<QuestHint> _duplicates = new List<QuestHint>();
					foreach(QuestHint hint in hint_list)
					{
						if(!_duplicates.Contains(hint))
						{
							xmlString += "\t\t\t\t\t\t\t<quest_item id = \""+hint.quest_item_id+"\" ";
							// hint_type is written as an attribute name without escaping, so it
							// must be a valid XML name; only the hint text is escaped.
							xmlString += hint.hint_type+"= \""+SecurityElement.Escape(hint.hint)+"\" ";
							foreach(QuestHint _duplicate_hints in hint_list)
							{
								if(!_duplicate_hints.Equals(hint) && _duplicate_hints.quest_item_id == hint.quest_item_id)
								{
									xmlString += _duplicate_hints.hint_type+"= \""+SecurityElement.Escape(_duplicate_hints.hint)+"\" ";
									_duplicates.Add(_duplicate_hints);
								}
							}
							xmlString += " />\n";
						}
					}
					xmlString += "\t\t\t\t\t\t</hint>\n";
				}
				else
				{
					// Every state other than PROGRESS becomes a single hint element carrying one
					// attribute per hint, named by hint_type.
					xmlString += "\t\t\t\t\t\t<hint st = \""+hint_object.Key+"\" ";
					List<QuestHint> hint_list = hint_object.Value;
					foreach(QuestHint hint in hint_list)
					{
						xmlString += hint.hint_type+"= \""+SecurityElement.Escape(hint.hint)+"\" ";
					}
					xmlString += " />\n";
				}
			}
			xmlString += "\t\t\t\t\t</hints>\n";
			
			xmlString += "\t\t\t\t"+"</quest>\n";
		}
		xmlString += "\t\t\t"+"</quests>\n";


		// Each dialogue writes its own sprite_list in the four sections used at the top level.
		// Buttons go to buttonObjects, movies that are not buttons to movieObjects, hidden objects
		// that are neither to hiddenObjects, and the rest to sceneObjects. This is the same
		// precedence getHOnSOList uses.
		xmlString += "\t\t\t"+"<dialogues>\n";
		foreach(DialogueBox _dialogue_box in _dialogue_manager.dialogue_box_list.Values)
		{
			xmlString += "\t\t\t\t<dialogue id = \""+_dialogue_box.getDialogueID().ToString()+"\">\n";
			xmlString += "\t\t\t\t\t\t<sceneObjects>\n";
			foreach(GameObject _object in _dialogue_box.sprite_list)
			{
				Sprite _sprite = _object.GetComponent<Sprite>();
				bool _is_looping = false;
				if(_sprite._is_animated)
				{
					AnimSprite _anim_sprite = _object.GetComponent("AnimSprite") as AnimSprite;
					_is_looping = _anim_sprite._loop_animation;
				}
				
				if(!_sprite._is_ho && !_sprite._is_button && !_sprite._is_movie)
				{
					xmlString+="\t\t\t\t\t\t"+"<object id = \""+_sprite._id+"\" n = \""+SecurityElement.Escape(_sprite._name)+"\" dn = \""+_sprite._display_name_id+"\" isAn = \""+_sprite._is_animated+"\" lpAn = \""+_is_looping+"\" isVs = \""+_sprite._is_visible+"\"";
					
					float _position_x = _sprite.transform.position.x;
					float _position_y = _sprite.transform.position.y;
					
					float _rotation_x = _sprite.transform.localEulerAngles.x;
					float _rotation_y = _sprite.transform.localEulerAngles.y;
					float _rotation_z = _sprite.transform.localEulerAngles.z;
					
					
					xmlString+=" x = \""+_position_x.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" y = \""+_position_y.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" d = \""+_sprite.getDepth()+"\"";
					xmlString+=" rx = \""+_rotation_x.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" ry = \""+_rotation_y.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" rz = \""+_rotation_z.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" layer = \""+_sprite.getLayerNo()+"\" />\n";
				}
			}
			xmlString += "\t\t\t\t\t</sceneObjects>\n";

			xmlString += "\t\t\t\t\t<hiddenObjects>\n";
			foreach(GameObject _object in _dialogue_box.sprite_list)
			{
				Sprite _sprite = _object.GetComponent<Sprite>();
				bool _is_looping = false;
				if(_sprite._is_animated)
				{
					AnimSprite _anim_sprite = _object.GetComponent("AnimSprite") as AnimSprite;
					_is_looping = _anim_sprite._loop_animation;
				}
				
				if(_sprite._is_ho && !_sprite._is_button && !_sprite._is_movie)
				{
					HiddenObject _hidden_object = _object.GetComponent<HiddenObject>();
					string _inventory_icon_type = null;
					if(_hidden_object.inventory_icon!=null)
					{
						_inventory_icon_type = _hidden_object.inventory_icon.name;
					}
					xmlString+="\t\t\t\t\t\t"+"<object id = \""+_sprite._id+"\" n = \""+SecurityElement.Escape(_sprite._name)+"\" dn = \""+_sprite._display_name_id+"\" isAn = \""+_sprite._is_animated+"\" lpAn = \""+_is_looping+"\" hst = \""+_hidden_object.current_state+"\" isVs = \""+_sprite._is_visible+"\" invName = \""+SecurityElement.Escape(_inventory_icon_type)+"\"";
					
					float _position_x = _sprite.transform.position.x;
					float _position_y = _sprite.transform.position.y;
					
					float _rotation_x = _sprite.transform.localEulerAngles.x;
					float _rotation_y = _sprite.transform.localEulerAngles.y;
					float _rotation_z = _sprite.transform.localEulerAngles.z;
					
					xmlString+=" x = \""+_position_x.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" y = \""+_position_y.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" d = \""+_sprite.getDepth()+"\"";
					xmlString+=" rx = \""+_rotation_x.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" ry = \""+_rotation_y.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" rz = \""+_rotation_z.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" layer = \""+_sprite.getLayerNo()+"\" >\n";

					Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> _response_list =  _hidden_object.config.getEventResponseList();
					foreach(KeyValuePair<GameConstants.EVENT_ID, List<ResponseObject>> response_object in _response_list)
					{
						xmlString += "\t\t\t\t\t\t\t<event type = \""+response_object.Key+"\" >\n";
						List<ResponseObject> responses = response_object.Value;
						foreach(ResponseObject response in responses)
						{
							xmlString += "\t\t\t\t\t\t\t\t<response id = \""+response.id+"\" action = \""+SecurityElement.Escape(response.action)+"\" />\n";
						}
						xmlString += "\t\t\t\t\t\t\t</event>\n";
					}
					xmlString+="\t\t\t\t\t\t</object>\n";
				}
			}
			xmlString += "\t\t\t\t\t</hiddenObjects>\n";

			xmlString += "\t\t\t\t\t<movieObjects>\n";
			foreach(GameObject _object in _dialogue_box.sprite_list)
			{
				Sprite _sprite = _object.GetComponent<Sprite>();
				if(_sprite._is_movie && !_sprite._is_button)
				{
					MovieSprite _movie_sprite = _object.GetComponent<MovieSprite>();
					// These attributes come from the MovieSprite component, while visibility and
					// the transform values come from the Sprite.
					xmlString+="\t\t\t\t\t\t"+"<object id = \""+_movie_sprite._id+"\" n = \""+SecurityElement.Escape(_movie_sprite._name)+"\" dn = \""+_movie_sprite._display_name_id+"\" isMov = \""+_movie_sprite._is_movie+"\" lpMov = \""+_movie_sprite._loop_movie+"\" isVs = \""+_sprite._is_visible+"\"";

					float _position_x = _sprite.transform.position.x;
					float _position_y = _sprite.transform.position.y;

					float _rotation_x = _sprite.transform.localEulerAngles.x;
					float _rotation_y = _sprite.transform.localEulerAngles.y;
					float _rotation_z = _sprite.transform.localEulerAngles.z;


					xmlString+=" x = \""+_position_x.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" y = \""+_position_y.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" d = \""+_sprite.getDepth()+"\"";
					xmlString+=" rx = \""+_rotation_x.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" ry = \""+_rotation_y.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" rz = \""+_rotation_z.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" layer = \""+_sprite.getLayerNo()+"\" >\n";

					Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> _response_list =  _movie_sprite.config.getEventResponseList();
					foreach(KeyValuePair<GameConstants.EVENT_ID, List<ResponseObject>> response_object in _response_list)
					{
						xmlString += "\t\t\t\t\t\t\t<event type = \""+response_object.Key+"\" >\n";
						List<ResponseObject> responses = response_object.Value;
						foreach(ResponseObject response in responses)
						{
							xmlString += "\t\t\t\t\t\t\t\t<response id = \""+response.id+"\" pauseTime = \""+response.time+"\" action = \""+SecurityElement.Escape(response.action)+"\" />\n";
						}
						xmlString += "\t\t\t\t\t\t\t</event>\n";
					}
										xmlString+="\t\t\t\t\t\t</object>\n";
				}
			}
			xmlString += "\t\t\t\t\t</movieObjects>\n";

			xmlString += "\t\t\t\t\t<buttonObjects>\n";
			foreach(GameObject _object in _dialogue_box.sprite_list)
			{
				Sprite _sprite = _object.GetComponent<Sprite>();
				bool _is_looping = false;
				if(_sprite._is_animated)
				{
					AnimSprite _anim_sprite = _object.GetComponent("AnimSprite") as AnimSprite;
					_is_looping = _anim_sprite._loop_animation;
				}
				if(_sprite._is_button)
				{
					Button _button = _object.GetComponent<Button>();
					GameObject _button_base = _object.transform.FindChild("BUTTON_BASE").gameObject;
					xmlString+="\t\t\t\t\t\t"+"<object id = \""+_sprite._id+"\" n = \""+SecurityElement.Escape(_sprite._name)+"\" dn = \""+_sprite._display_name_id+"\" tt = \""+_button._tooltip_message_id+"\" hst = \""+_button.current_state+"\" isVs = \""+_sprite._is_visible+"\"";
					
					float _position_x = _sprite.transform.position.x;
					float _position_y = _sprite.transform.position.y;
					
					float _rotation_x = _sprite.transform.localEulerAngles.x;
					float _rotation_y = _sprite.transform.localEulerAngles.y;
					float _rotation_z = _sprite.transform.localEulerAngles.z;
					
					xmlString+=" x = \""+_position_x.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" y = \""+_position_y.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" d = \""+_sprite.getDepth()+"\"";
					xmlString+=" rx = \""+_rotation_x.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" ry = \""+_rotation_y.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" rz = \""+_rotation_z.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" bx = \""+_button_base.transform.position.x.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" by = \""+_button_base.transform.position.y.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" sx = \""+_button_base.transform.lossyScale.x.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" sy = \""+_button_base.transform.lossyScale.y.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" sz = \""+_button_base.transform.lossyScale.z.ToString(CultureInfo.InvariantCulture)+"\"";
					xmlString+=" layer = \""+_sprite.getLayerNo()+"\" >\n";

					Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> _response_list =  _button.config.getEventResponseList();
					foreach(KeyValuePair<GameConstants.EVENT_ID, List<ResponseObject>> response_object in _response_list)
					{
						xmlString += "\t\t\t\t\t\t\t<event type = \""+response_object.Key+"\" >\n";
						List<ResponseObject> responses = response_object.Value;
						foreach(ResponseObject response in responses)
						{
							xmlString += "\t\t\t\t\t\t\t\t<response id = \""+response.id+"\" action = \""+SecurityElement.Escape(response.action)+"\" />\n";
						}
						xmlString += "\t\t\t\t\t\t\t</event>\n";
					}
					xmlString+="\t\t\t\t\t\t</object>\n";
				}
			}
			xmlString += "\t\t\t\t\t</buttonObjects>\n";

			xmlString += "\t\t\t\t</dialogue>\n";
		}
		xmlString += "\t\t\t"+"</dialogues>\n";

		xmlString += "\t\t\t"+"<sounds>\n";

			xmlString += "\t\t\t\t"+"<eventSounds>\n";
		
			// Event sounds map each event type to a sound name, one element per entry.
			foreach(KeyValuePair<GameConstants.EVENT_ID,string> _event_sound in _sound_manager.getEventSoundList())
			{
				xmlString += "\t\t\t\t\t"+"<sound etype = \""+_event_sound.Key+"\" snd = \""+SecurityElement.Escape(_event_sound.Value)+"\"/>\n";
			}
			
			xmlString += "\t\t\t\t"+"</eventSounds>\n";
		xmlString += "\t\t\t"+"</sounds>\n";
		//END OF SAVING SOUND XML
		
		//SAVE MINI GAMES XML
		xmlString += "\t\t\t"+"<miniGames>\n";
		
		// Mini games added to the scene are written with their event responses, in the same nested
		// form as objects.
		foreach(MiniGame _mini_game in _mini_game_manager.mini_game_list.Values)
		{
			
			xmlString += "\t\t\t\t\t"+"<miniGame id = \""+_mini_game.id+"\" n = \""+SecurityElement.Escape(_mini_game.name)+"\">\n";
			
			Dictionary<GameConstants.EVENT_ID,List<ResponseObject>> _event_response_object_list = _mini_game.config.getEventResponseList();
			
			foreach(KeyValuePair<GameConstants.EVENT_ID, List<ResponseObject>> response_object in _event_response_object_list)
			{
				xmlString += "\t\t\t\t\t\t\t"+"<event type = \""+response_object.Key+"\" >\n";
				List<ResponseObject> responses = response_object.Value;
				foreach(ResponseObject response in responses)
				{
					xmlString += "\t\t\t\t\t\t\t\t"+"<response id = \""+response.id+"\" action = \""+SecurityElement.Escape(response.action)+"\" />\n";
				}
				xmlString += "\t\t\t\t\t\t\t"+"</event>\n";
			}
			
			xmlString += "\t\t\t\t\t"+"</miniGame>\n";
		}
		
		xmlString += "\t\t\t"+"</miniGames>\n";
		
		//END SAVE MINI GAMES XML

		xmlString += "\t\t\t"+"<animationData>\n";
		foreach(uint _id in _anim_editor.animation_list.Keys)
		{
			AnimationData _anim_data = _anim_editor.animation_list[_id];

			//If the object doesn't have any other frames other than itself, we need not save it
			if(_anim_data.frame_list.Count>1)
			{
				xmlString += "\t\t\t\t"+"<animationObject id = \""+_id+"\">\n";
				foreach(GameObject _object in _anim_data.frame_list)
				{
					if(_object != _anim_data.base_sprite)
					{
						// Frame values use the default ToString, so their decimal separator
						// follows the current culture, unlike the invariant-culture numbers above.
						// Frames also keep z and local scale.
						xmlString += "\t\t\t\t\t"+"<frame " + 
							" x = \"" + _object.transform.position.x +"\"" +
							" y = \"" + _object.transform.position.y +"\"" +
							" z = \"" + _object.transform.position.z +"\"" +
							" rx = \"" + _object.transform.localEulerAngles.x +"\"" +
							" ry = \"" + _object.transform.localEulerAngles.y +"\"" +
							" rz = \"" + _object.transform.localEulerAngles.z +"\"" +
							" sx = \"" + _object.transform.localScale.x +"\"" +
							" sy = \"" + _object.transform.localScale.y +"\"" +
							" sz = \"" + _object.transform.localScale.z +"\"" +
							"/>\n";
						
					}
				}
				xmlString += "\t\t\t\t"+"</animationObject>\n";
			}
		}
		xmlString += "\t\t\t"+"</animationData>\n";
		xmlString += "\t\t"+"</scene>\n</root>";
		// The file is named by sceneName exactly as typed, and File.WriteAllText replaces any
		// existing file of that name.
		string _xml_file_path = FileIO.getXMLFilesFolderPath()+"/XML Files/"+sceneName+".xml";
		
		File.WriteAllText(_xml_file_path,xmlString);

		// Reads the file back; the text read is not used.
		File.ReadAllText(_xml_file_path);
	}

	/// <summary>
	/// Sorts every sprite into one of four lists by precedence: button, then movie, then hidden
	/// object, otherwise scene object. Objects in any dialogue box's sprite_list are skipped. Each
	/// sprite is checked against each dialogue box, so the work grows with sprites times boxes.
	/// </summary>
	private void getHOnSOList()
	{
		// The lists are cleared first, so a repeated save does not write objects twice.
		_ho_items.Clear();
		_so_items.Clear();
		_button_items.Clear();
		_video_items.Clear();
		
		foreach(GameObject _object in _sprite_manager.getSpriteList().Values)
		{
			Sprite _sprite = _object.GetComponent<Sprite>();
			bool _is_object_in_dialogue_box = false;
			
			foreach(DialogueBox _dialogiue_box in _dialogue_manager.dialogue_box_list.Values)
			{
				if(_dialogiue_box.sprite_list.Contains(_object))
				{
					_is_object_in_dialogue_box = true;
					break;
				}
			}
			
			if(!_is_object_in_dialogue_box)
			{
				if(_sprite._is_button)
				{
					_button_items.Add(_sprite);
				}
				else if(_sprite._is_movie)
				{
					_video_items.Add(_sprite);
				}
				else
				{
					if(_sprite._is_ho)
						_ho_items.Add(_sprite);
					else
						_so_items.Add(_sprite);
				}
			}
		}
	}

}
