/*
 * Lets the user pick, move, rotate, restack and delete scene sprites with the mouse and keyboard
 * each frame, and edit which responses an object runs for each event, in a draggable popup window.
 * Update handles picking and keys. OnGUI draws the side controls and opens the window.
 * objectPropertyPopup draws the window page that SCREEN_ID names. The event pages run as a chain:
 * event list, then pause times for movie pauses, then the response list, then an action page. Each
 * step leaves its choice in shared fields (_event_id, _pause_time, _response_id, response_list,
 * _response_object, action) for the next page to read. Event and response edits go straight into
 * _hidden_object_config, and the event pages are reached only through the right-click and
 * mini-game paths, which set that config first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System;


/// <summary>
/// Holds one selection at a time. All popup state lives in the fields below and persists between
/// frames, because the immediate-mode GUI redraws the whole window on every OnGUI call and keeps
/// nothing itself.
/// </summary>
public class MoveObjects : MonoBehaviour {
	private Texture2D sprite;
	
	/// <summary>
	/// Public, but Update reads the lock and type flags from _selected_sprtie_class. Change it
	/// through setSelectedObject, which keeps both fields in step. A direct assignment leaves the
	/// cached Sprite pointing at the previous object.
	/// </summary>
	public GameObject selectedObject;
	/// <summary>
	/// Found by name in Start. It supplies the selected dialogue box, which Update moves with WASD
	/// when no sprite is selected. It also holds the scene display name id edited on the scene name
	/// page.
	/// </summary>
	private PlaceObjects placeObject;
	
	/// <summary>
	/// Recomputed every frame from the selection's z by GetLayerNoOfSelectedObject. It is set to 0
	/// when nothing is selected.
	/// </summary>
	private uint layerOfSelectedObject;
	private GameObject hitObject;
	
	/// <summary>
	/// These four values form the world-space box used for click deselection and for clamping
	/// moves: x from leftLimit to rightLimit, y from bottomLimit to topLimit. leftLimit and
	/// topLimit default to 0, so the box runs x 0 to 1024 and y -768 to 0.
	/// </summary>
	private float rightLimit = 1024;
	private float leftLimit;
	private float bottomLimit = -768;
	private float topLimit;
	
	/// <summary>
	/// Grows by Time.deltaTime each frame a WASD key is held and is multiplied by 0.1 to give that
	/// frame's step. It starts at 2, but releasing a key resets it to 1, so only the first hold
	/// starts from 2.
	/// </summary>
	private float object_movement_speed = 2;

	/// <summary>
	/// Collaborators found in Start and shared by the pages. The sprite manager lists sprites by
	/// kind, the layer and depth managers restack them, and the quest, dialogue and mini-game
	/// managers supply choices for action pages.
	/// </summary>
	private SpriteManager _sprite_manager;
	private LayerManager _layer_manager;
	private DepthManager _depth_manager;
	private QuestManager _quest_manager;
	private DialogueManager _dialogue_manager;
	private AnimManager _anim_manager;
	/// <summary>
	/// Sprite component of selectedObject, or null when nothing is selected. Update reads
	/// _is_locked and the _is_ho, _is_button and _is_movie flags from it. The event list page uses
	/// the same flags to decide which events to offer.
	/// </summary>
	private Sprite _selected_sprtie_class;
	private AnimationEditor _animation_editor;
	/// <summary>
	/// Created in Start. Its coin_list supplies the choices on the COIN_FOUND action page.
	/// </summary>
	private CopperPlate _copper_plate;
	private MiniGameManager _mini_game_manager;
	
	/// <summary>
	/// True while the property window is shown. Update then ignores left clicks for picking and
	/// right clicks that would reopen the window. OnGUI and the window's close button set and clear
	/// it together with _show_object_property_popup.
	/// </summary>
	public bool _is_popup_on = false;
	/// <summary>
	/// Decides whether OnGUI draws the window at all on this frame.
	/// </summary>
	private bool _show_object_property_popup = false;
	/// <summary>
	/// Position and size of the property window. GUI.Window returns the dragged rect each frame and
	/// it is stored back here. Every page reads its width and height to split the window into a
	/// left panel of choices and a right panel of saved values.
	/// </summary>
	private Rect _object_property_popup_rect = new Rect(10,110,750,550);
	/// <summary>
	/// Title passed to GUI.Window. The pages set it to a path such as event name, pause time and
	/// response name. While a sprite is selected, OnGUI resets it to the object's name before each
	/// GUI.Window call.
	/// </summary>
	private string _object_propert_popup_name;
	
	/// <summary>
	/// Config being edited by the event pages. It comes from the HiddenObject, Button or
	/// MovieSprite on right-click, or from a mini game on the mini-game page. Its
	/// _event_reponse_list maps each event to a list of ResponseObjects, each with an id, a time
	/// and an action string.
	/// </summary>
	private HiddenObjectConfig _hidden_object_config;
	/// <summary>
	/// The response that the X buttons remove. containsResponse sets it while drawing the response
	/// page, and setResponseObject resets it after every add. It tracks the response last tested or
	/// saved, not necessarily the one on screen.
	/// </summary>
	private ResponseObject _response_object;
	/// <summary>
	/// Responses of the current event; for MOVIE_PAUSE getResponseListOfEvent cuts it down to
	/// _pause_time. It is null while the event has nothing saved. After removeResponseObject
	/// empties the event it is an empty list, which is what the action pages test with Count &lt;=
	/// 0.
	/// </summary>
	private List<ResponseObject> response_list;
		
	private string _button_name = "Button";
	
	/// <summary>
	/// Index into _state_list picked in the hidden-object state grid. OnGUI turns it back into a
	/// STATES value by name on every draw.
	/// </summary>
	private int _selected_state_id = 0;
	/// <summary>
	/// Names of HiddenObject.STATES in declaration order, filled in Start. The state grid uses a
	/// state's numeric value as its index here, so the two must line up.
	/// </summary>
	private string[] _state_list;

	private int _hot_control_id;
	
	/// <summary>
	/// Scene file names without extension from the XML Files folder. They are reread when a
	/// TOGGLE_VISIBILITY or LOAD_SCENE response is chosen. The LOAD_SCENE action page and the scene
	/// list screen both read this list, so they depend on that choice having been made first.
	/// </summary>
	private string[] _saved_scene_list;

	/// <summary>
	/// Bare names of every file in Resources/Videos, listed once in Start.
	/// </summary>
	private string[] _video_list;
	
	/// <summary>
	/// Distinct pause times shown on the pause time page. setPauseTimes rebuilds it from the config
	/// each time MOVIE_PAUSE is opened, and Add Pause Time appends to it. A time added here but
	/// given no response never reaches the config, so it is gone the next time the event is opened.
	/// </summary>
	private List<uint> _pause_time_list = new List<uint>();
	/// <summary>
	/// Bare names of the .mp3 files in Resources/Sounds, filled in Start. The play, stop and
	/// background sound action pages list these.
	/// </summary>
	private List<string> _sound_list = new List<string>();
	/// <summary>
	/// Every object of the scene picked on the scene list screen, read from that scene's XML. Only
	/// the TOGGLE_VISIBILITY action page lists it. It stays empty until a scene is picked.
	/// </summary>
	private List<ObjectStruct> _all_objects_in_scene_list = new List<ObjectStruct>();
	
	/// <summary>
	/// Textures loaded from the Inventory Icons resources folder in Start. The inventory icon page
	/// matches a hidden object's icon against these by reference.
	/// </summary>
	private List<Texture> _inventory_icon_list = new List<Texture>();

	/// <summary>
	/// Mini games from the scene info reader, listed on the LOAD_MINI_GAME action page. The Mini
	/// Games Events window lists _mini_game_manager.mini_game_list instead.
	/// </summary>
	private List<MiniGame> _mini_game_list = new List<MiniGame>();
	/// <summary>
	/// Set when a game is picked on the mini-game page. While it is non-null, the event list also
	/// offers the four mini-game events.
	/// </summary>
	private MiniGame _selected_mini_game;
	
	/// <summary>
	/// Hints read in Start for the SHOW_HINT page; each row shows the hint id and text.
	/// </summary>
	private List<HintStruct> _hint_list = new List<HintStruct>();
	
	/// <summary>
	/// Journal pages read in Start. The ADD_INFO_TO_JOURNAL page matches on _page_id.
	/// </summary>
	private List<JournalPage> _journal_page_list = new List<JournalPage>();
	
	/// <summary>
	/// Tutorial screen ids read in Start, shared by the show and close tutorial screen pages.
	/// </summary>
	private List<string> _tutorial_screen_list = new List<string>();
	
	/// <summary>
	/// Voice-over entries read in Start, shared by the show and close voice-over pages.
	/// </summary>
	private List<VoiceOverTextStruct> _voice_over_list = new List<VoiceOverTextStruct>();
	
	/// <summary>
	/// Scene names read in Start for the SHOW_SCENE_NAME action page. The scene display name page
	/// rereads its own list on each draw.
	/// </summary>
	private List<SceneNameStruct> _scene_name_list = new List<SceneNameStruct>();
	
	/// <summary>
	/// Cycle order for the CHANGE_TEXTURE value button. Each click moves a sprite's entry to the
	/// next name, wrapping from the last back to the first. A newly added entry starts at the first
	/// name.
	/// </summary>
	private List<string> _change_texture_list = new List<string>() { "img_btn_close_over", "img_btn_close_up", "img_btn_ok_over", "img_btn_ok_up" };
	
	private const uint BUTTON_WIDTH = 300;
	private const uint BUTTON_HEIGHT = 25;
	/// <summary>
	/// Values for SCREEN_ID, which picks the popup page.
	/// </summary>
	private const uint EVENT_LIST_MENU = 0;
	private const uint CLICK_MENU = 1;
	private const uint MOUSE_OVER_MENU = 2;
	private const uint RESPONSE_LIST_MENU = 3;
	private const uint ACTION_LIST_MENU = 4;
	private const uint ANIM_LABEL_LISTMENU = 5;
	private const uint LOAD_SCENE_MENU = 11;
	private const uint SET_DISPLAY_NAME_MENU = 12;
	private const uint SET_TOOLTIP_NAME_MENU = 13;	
	private const uint SET_SCENE_DISPLAY_NAME_MENU = 16;	
	private const uint PAUSE_TIME_MENU = 14;
	private const uint SET_INVENTORY_ICON_MENU = 15;
	/// <summary>
	/// No case in the page switch matches this value, so only the scroll bars and the close button
	/// would draw for it.
	/// </summary>
	private const uint HIDE_MENU = 20;
	private const uint SCENE_LIST_SCREEN = 21;
	private const uint MINI_GAMES_LIST_MENU = 22;

	/// <summary>
	/// Page the window draws. The switch in objectPropertyPopup reads it, and buttons on each page
	/// set it to move on. A change shows on the next draw of the window.
	/// </summary>
	private uint SCREEN_ID;
		
	/// <summary>
	/// Both scroll bars run from 0 to 1 and start at 1. Every list places item n at y 50 + n*30 +
	/// (value - 1)*30*count, so at 1 the list starts at y 50 and at 0 it moves up by its whole
	/// height. With 20 items and a value of 0.5, the offset is -300 and item 10 sits at y 50.
	/// </summary>
	private float _left_panel_scroll_value = 1;
	private float _right_panel_scroll_value = 1;
	
	/// <summary>
	/// Stored as uint and cast to GameConstants.EVENT_ID where used. GetAction, setResponseObject,
	/// getResponseListOfEvent and the remove helpers read this field to decide on MOVIE_PAUSE
	/// handling, so set it before calling any of them.
	/// </summary>
	private uint _event_id;	//selected event	
	private uint _response_id; //selected response
	/// <summary>
	/// Working copy of the chosen response's saved action string, which the action pages draw from.
	/// Its format depends on the response: a single id or name, a comma list of ids, or id,value
	/// pairs. An empty string means nothing is chosen yet. After each add the value is read back
	/// with GetAction.
	/// </summary>
	private string action; //action/value for the selected response
	/// <summary>
	/// Stays 0 outside MOVIE_PAUSE. For MOVIE_PAUSE every add and lookup is keyed on it, so
	/// responses saved at different times stay apart.
	/// </summary>
	private uint _pause_time; //stores a specific pause time
	/// <summary>
	/// Number shown in the pause time text field. It is kept here because an immediate-mode text
	/// field holds no value between frames.
	/// </summary>
	private uint pause_time_in_text_field;
	
	/// <summary>
	/// Loaded in Start from the HONameList text asset for the selected language.
	/// </summary>
	private XmlDocument _display_name_xml_doc = new XmlDocument();
	private SceneInfoXMLReader _scene_info_xml_reader = new SceneInfoXMLReader();
	private LanguageManager _language_manager;
	// Use this for initialization
	void Start () {	  
		// Collaborators are looked up by GameObject name, so the scene needs objects named Place
		// Objects, GameGlobals and ToolsGlobals. If one is missing, Find returns null and the
		// GetComponent call on it throws.
		placeObject = GameObject.Find("Place Objects").GetComponent<PlaceObjects>();
		
		_sprite_manager 		= GameObject.Find("GameGlobals").GetComponent<SpriteManager>();
		_depth_manager			= GameObject.Find("GameGlobals").GetComponent<DepthManager>();
		_dialogue_manager 		= GameObject.Find("GameGlobals").GetComponent<DialogueManager>();
		_quest_manager   		= GameObject.Find("GameGlobals").GetComponent<QuestManager>();
		_anim_manager    		= GameObject.Find("GameGlobals").GetComponent<AnimManager>();
		_layer_manager   		= GameObject.Find("ToolsGlobals").GetComponent<LayerManager>();
		_animation_editor  		= GameObject.Find("ToolsGlobals").GetComponent<AnimationEditor>();
		_mini_game_manager      = GameObject.Find("GameGlobals").GetComponent<MiniGameManager>(); 
		// Created directly rather than found in the scene. Its selected_lang_folder_name picks the
		// text folder used next.
		_language_manager       = new LanguageManager();

		// Names come out in declaration order, which the state grid and the state lookups in OnGUI
		// depend on.
		_state_list = Enum.GetNames (typeof (HiddenObject.STATES));
        _copper_plate = new CopperPlate();
		// With a folder name of en, for example, the path is Texts/en/HONameList. Resources.Load
		// takes it relative to a Resources folder and without an extension.
		string path_of_honames_xml = "Texts/"+_language_manager.selected_lang_folder_name+"/"+"HONameList";
        TextAsset xml_text_asset = (TextAsset)Resources.Load(path_of_honames_xml, typeof(TextAsset));
        // Resources.Load returns null when the asset does not exist, so a missing name list makes
        // Start throw here before the file lists below are built.
        _display_name_xml_doc.LoadXml(xml_text_asset.text);
              
        // Reads the real folder under Application.dataPath rather than loading through Resources.
        // Directory.GetFiles with no pattern returns every file in that folder.
        string[] files = System.IO.Directory.GetFiles(Application.dataPath+"/Resources/Videos/");
        _video_list = new string[files.Length];
        for (int i = 0; i < files.Length; ++i)
        {
            _video_list[i] = System.IO.Path.GetFileNameWithoutExtension(files[i]);
        }
        
        // Only .mp3 files are taken; each is stored as its bare name, so a file sound.mp3 is
        // listed as sound.
        string[] sound_files = System.IO.Directory.GetFiles(Application.dataPath+"/Resources/Sounds/", "*.mp3");
        for (int i = 0; i < sound_files.Length; ++i)
        {
            _sound_list.Add(System.IO.Path.GetFileNameWithoutExtension(sound_files[i]));
        }
        
        // LoadAll returns every Texture under that resources folder. Each is cast and kept in load
        // order, which is the order of the inventory icon page.
        UnityEngine.Object[] inv_icon_txt_list = Resources.LoadAll("Inventory Icons", typeof(Texture));
        for (int i = 0; i < inv_icon_txt_list.Length; i++)
        {
        	_inventory_icon_list.Add((Texture)inv_icon_txt_list[i]);
        }
        
        // All lists the action pages choose from are read once here. The display name, tooltip and
        // scene name pages reread theirs on every draw instead.
        _mini_game_list = _scene_info_xml_reader.getMiniGameList();
        _hint_list = _scene_info_xml_reader.getHintNameList("Hints");
        _journal_page_list = _scene_info_xml_reader.getJournalPageList();
        _tutorial_screen_list = _scene_info_xml_reader.getTutorialScreenList();
        _voice_over_list = _scene_info_xml_reader.getVoiceOverTextList();
        _scene_name_list = _scene_info_xml_reader.getSceneNameList();
	}
	
	// Update is called once per frame
	void Update () {
		// Left-click picking runs only while the property window is closed, so clicks inside the
		// window never change the selection.
		if(Input.GetButtonDown("Fire1") && !_is_popup_on) {
			Ray myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			// RaycastAll returns hits in no fixed order, so they are sorted by z next.
			RaycastHit[] hits = Physics.RaycastAll(myRay);
			int i = 0;
			if(hits.Length > 0) {
				// Bubble sort on each hit object's z, smallest first. Hits at z 3, 1 and 2 end up
				// as 1, 2, 3, and the loop below tries the smallest z first.
				for (int j = 0; j < hits.Length; j++) {
					for (int k = 0; k < hits.Length-1; k++) {
						if(hits[k].transform.position.z > hits[k+1].transform.position.z) {
							RaycastHit temp = hits[k+1];
							hits[k+1] = hits[k];
							hits[k] = temp;	
						}
						
					}
				}
				// Walks the sorted hits and stops at the first one that is drawn and opaque at the
				// clicked point. Clicks therefore fall through transparent pixels to the objects
				// behind them.
				for(; i < hits.Length; i++) {		
                    Texture2D tex = null;
                    Color color = new Color(0,0,0,0);
                    RaycastHit hit = hits[i];
                    GameObject game_object = hit.collider.gameObject;
                    // Samples the texture at the hit's UV, rounded to the nearest texel. UV (0.5,
                    // 0.25) on a 64 by 32 texture gives 32.5 and 8.5, truncated to pixel (32, 8).
                    // An object with no Texture2D keeps tex null and always counts as hit.
                    if (game_object.renderer.material.mainTexture != null && game_object.renderer.material.mainTexture is Texture2D  ) {
                        tex = (Texture2D)hit.collider.renderer.material.mainTexture;
                        color = tex.GetPixel((int)(hit.textureCoord.x * tex.width + 0.5f),(int)(hit.textureCoord.y * tex.height + 0.5f));
                        
                    }
					// A hit counts when its sampled alpha is above 0 or it has no texture. A
					// transparent hit is skipped without touching the selection, and the loop
					// moves to the next object.
					if((tex != null && color.a > 0.0) || tex == null) {
						// A hit whose renderer is switched off clears the selection, but the loop
						// goes on, so a drawn object behind it can still be picked by the same
						// click.
						if(hit.transform.renderer.enabled) {
							if(selectedObject) {
								// The previous selection goes back to gray and the new one is
								// tinted white below, which marks the selected sprite in the
								// scene.
								selectedObject.renderer.material.color = Color.gray;
							}
                            // A collider tagged BUTTON belongs to a child of the object that
                            // carries the Sprite, so its parent is selected instead. The layer
                            // change below reads the Sprite from the selection.
                            if (hit.transform.gameObject.tag == "BUTTON")
                            {
                                setSelectedObject(hit.transform.parent.gameObject);
                            }
                            else
                            {
						        setSelectedObject(hit.transform.gameObject);
                            }
						    // Passes the picked sprite's depth to the layer manager as its current
						    // layer. The arrow key layer swaps and the Shift depth swaps act on
						    // that layer afterwards.
						    _layer_manager.changeCurrentLayer(selectedObject.GetComponent<Sprite>().getDepth());
						    selectedObject.renderer.material.color = Color.white;
                            break;
						}
						else {
						    if(selectedObject) {
							   selectedObject.renderer.material.color = Color.gray;
						    }
	                        setSelectedObject(null);
						}
					}
				}
			}
			else {
				// Nothing was hit. The click deselects only inside the limits box, so clicks
				// outside it keep the selection. With the default limits, a world point of (500,
				// -300) deselects and (1100, -300) does not.
				Vector3 mousePoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
				
				
				if(mousePoint.x < rightLimit && mousePoint.x > leftLimit 
						&& mousePoint.y < topLimit && mousePoint.y > bottomLimit) {
					
					if(selectedObject) {
						selectedObject.renderer.material.color = Color.gray;
					}
					setSelectedObject(null);
				}
			}
			
			
		}
		
		// Runs every frame while something is selected: depth and rotation keys first, then WASD
		// moves, then right-click to open the window and Delete.
		if(selectedObject) {
			ChangeDepthOfItems(selectedObject);
			RotateItem(selectedObject);
			
			// Stored every frame, but the on-screen layer label reads the Sprite's own layer
			// number instead.
			layerOfSelectedObject = GetLayerNoOfSelectedObject(selectedObject);
            // A locked sprite ignores WASD. RotateItem checks the same lock on its own.
            if (!_selected_sprtie_class._is_locked)
            {
                // Only one key moves the sprite per frame, tested in the order A, D, W, S. Holding
                // A for one second at 60 frames per second raises the speed from 2 to about 3, so
                // the step grows from 0.2 to about 0.3 units per frame.
                if (Input.GetKey(KeyCode.A))
                {
				    object_movement_speed = object_movement_speed + Time.deltaTime;
                    selectedObject.transform.position += new Vector3(-0.1f * object_movement_speed, 0, 0);
                    // The left clamp allows 100 units past leftLimit, unlike the other three
                    // sides. With leftLimit at 0 the object stops at x -100.
                    if (selectedObject.transform.position.x < leftLimit - 100 )
                    {
                        selectedObject.transform.position = new Vector3(leftLimit-100, selectedObject.transform.position.y, selectedObject.transform.position.z);
                    }
                }
                else if (Input.GetKey(KeyCode.D))
                {
			    	object_movement_speed = object_movement_speed + Time.deltaTime;
				    selectedObject.transform.position += new Vector3(0.1f * object_movement_speed, 0, 0);
                    // D clamps at rightLimit, so the object's x never passes 1024.
                    if (selectedObject.transform.position.x > rightLimit )
                    {
                        selectedObject.transform.position = new Vector3(rightLimit, selectedObject.transform.position.y, selectedObject.transform.position.z);
                    }
                }
                else if (Input.GetKey(KeyCode.W))
                {
				    object_movement_speed = object_movement_speed + Time.deltaTime;
				    selectedObject.transform.position += new Vector3(0, 0.1f * object_movement_speed, 0);
                    // W clamps at topLimit and S at bottomLimit, keeping y between -768 and 0 with
                    // the defaults.
                    if (selectedObject.transform.position.y > topLimit )
                    {
                        selectedObject.transform.position = new Vector3(selectedObject.transform.position.x, topLimit, selectedObject.transform.position.z);
                    }
                }
                else if (Input.GetKey(KeyCode.S))
                {
				    object_movement_speed = object_movement_speed + Time.deltaTime;
				    selectedObject.transform.position += new Vector3(0, -0.1f * object_movement_speed, 0);
                    if(selectedObject.transform.position.y < bottomLimit ) 
                    {
                        selectedObject.transform.position = new Vector3(selectedObject.transform.position.x, bottomLimit, selectedObject.transform.position.z);                    
                    }
                }
			}
			
			// Releasing any of the four keys sets the speed back to 1, the start value of the next
			// hold.
			if (Input.GetKeyUp (KeyCode.A) || Input.GetKeyUp (KeyCode.D) || Input.GetKeyUp (KeyCode.W) || Input.GetKeyUp (KeyCode.S))
			{
				object_movement_speed = 1;
			}

			
			
			
			
			// Right-click opens the event list for the selection. Each of the three tests needs
			// the window closed, so when a sprite carries several flags the first match of HO,
			// button and movie wins. That match decides which component's config gets edited.
			if(Input.GetMouseButtonDown(1) && _selected_sprtie_class._is_ho && !_is_popup_on ) {
				SCREEN_ID = EVENT_LIST_MENU;
				_show_object_property_popup = true;
				_is_popup_on = true;
				
				// Needs the HiddenObject component that the is HO toggle in OnGUI adds when the
				// flag is switched on.
				_hidden_object_config = selectedObject.GetComponent<HiddenObject>().config;
			}
			if(Input.GetMouseButtonDown(1) && _selected_sprtie_class._is_button && !_is_popup_on) {
				SCREEN_ID = EVENT_LIST_MENU;
				_show_object_property_popup = true;
				_is_popup_on = true;
				
				// The same page edits a Button's config here, and a MovieSprite's config in the
				// next test.
				_hidden_object_config = selectedObject.GetComponent<Button>().config;
			}
			if(Input.GetMouseButtonDown(1) && _selected_sprtie_class._is_movie && !_is_popup_on) {
				SCREEN_ID = EVENT_LIST_MENU;
				_show_object_property_popup = true;
				_is_popup_on = true;
				
				_hidden_object_config = selectedObject.GetComponent<MovieSprite>().config;
			}
            // Delete and Backspace both remove the selected object, but not while a text field has
            // keyboard focus, where they edit the text.
            if (GUIUtility.keyboardControl == 0 && (Input.GetKeyDown(KeyCode.Delete) || Input.GetKeyDown(KeyCode.Backspace)))
            {
                _sprite_manager.removeSprite(selectedObject);
            }
		}
		else {
			// With no selection the stored layer number drops to 0.
			layerOfSelectedObject = 0;
		}
		
		// Plain Up and Down move the whole current layer; Shift with the arrows is left to
		// ChangeDepthOfItems. Nothing happens while the current layer is 0, and a swap needs both
		// the current layer and its neighbour to hold sprites.
		if(_layer_manager.getCurrentLayerNo() > 0) {
			uint current_layer_no = _layer_manager.getCurrentLayerNo();
			if(Input.GetKeyDown(KeyCode.UpArrow) && !Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift)) {
				// Up swaps layer n with n + 1 and keeps the moved layer current. From layer 2 it
				// swaps 2 and 3, and layer 3 becomes current.
				if(current_layer_no < _layer_manager.getLayerCount() && _layer_manager.getLayerList()[current_layer_no].getSprites().Count > 0 &&  _layer_manager.getLayerList()[current_layer_no+1].getSprites().Count > 0) {					
					_layer_manager.swapLayer(current_layer_no,current_layer_no + 1);
					_layer_manager.setCurrentLayer(current_layer_no + 1);
				}
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) && !Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift) && current_layer_no > 1 
                    && _layer_manager.getLayerList()[current_layer_no - 1].getSprites().Count > 0 && _layer_manager.getLayerList()[current_layer_no].getSprites().Count > 0) 
            {
					// Down needs the current layer above 1, so layer 1 never moves down. From
					// layer 3 it swaps 2 and 3, and layer 2 becomes current.
					_layer_manager.swapLayer(current_layer_no-1, current_layer_no);
					_layer_manager.setCurrentLayer(current_layer_no - 1);
			}
		}

        // With no sprite selected, WASD moves the dialogue box selected in PlaceObjects instead.
        // It moves one unit per frame with no speed-up and is clamped to the limits box on every
        // side, with no extra margin on the left.
        if (!selectedObject && placeObject._selected_dialogue_box)
        {
            if (Input.GetKey(KeyCode.A))
            {
                placeObject._selected_dialogue_box.transform.position += new Vector3(-1, 0, 0);
                if (placeObject._selected_dialogue_box.transform.position.x < leftLimit)
                {
                    placeObject._selected_dialogue_box.transform.position = new Vector3(leftLimit, placeObject._selected_dialogue_box.transform.position.y, placeObject._selected_dialogue_box.transform.position.z);
                }
            }
            else if (Input.GetKey(KeyCode.D))
            {
                placeObject._selected_dialogue_box.transform.position += new Vector3(1, 0, 0);
                if (placeObject._selected_dialogue_box.transform.position.x > rightLimit)
                {
                    placeObject._selected_dialogue_box.transform.position = new Vector3(rightLimit, placeObject._selected_dialogue_box.transform.position.y, placeObject._selected_dialogue_box.transform.position.z);
                }
            }
            else if (Input.GetKey(KeyCode.W))
            {
                placeObject._selected_dialogue_box.transform.position += new Vector3(0, 1, 0);
                if (placeObject._selected_dialogue_box.transform.position.y > topLimit)
                {
                    placeObject._selected_dialogue_box.transform.position = new Vector3(placeObject._selected_dialogue_box.transform.position.x, topLimit, placeObject._selected_dialogue_box.transform.position.z);
                }
            }
            else if (Input.GetKey(KeyCode.S))
            {
                placeObject._selected_dialogue_box.transform.position += new Vector3(0, -1, 0);
                if (placeObject._selected_dialogue_box.transform.position.y < bottomLimit)
                {
                    placeObject._selected_dialogue_box.transform.position = new Vector3(placeObject._selected_dialogue_box.transform.position.x, bottomLimit, placeObject._selected_dialogue_box.transform.position.z);
                }
            }
        }
	}
	
	/// <summary>
	/// Sets the selection and its cached Sprite together; null clears both. The string form of
	/// GetComponent cast with as gives null when no Sprite is present, so the cached Sprite can be
	/// null even for a non-null object.
	/// </summary>
	public void setSelectedObject(GameObject selected_object) {
	    selectedObject = selected_object;
		if(selectedObject) {
			_selected_sprtie_class = selectedObject.GetComponent("Sprite") as Sprite;
		}
		else {
		    _selected_sprtie_class = null;
		}
    }
	
	/// <summary>
	/// Shift with Up or Down swaps the sprite's depth with the next one up or down through the
	/// depth manager, staying inside the current layer's min and max. If the layer spans depths 10
	/// to 14, a sprite at 14 cannot go up and one at 10 cannot go down.
	/// </summary>
	private void ChangeDepthOfItems(GameObject item) {
		Sprite item_sprite = item.GetComponent<Sprite>();
		// Uses the layer manager's current layer, which a left-click sets from the picked sprite,
		// not a layer looked up from this sprite.
		Layer current_layer = _layer_manager.getLayer(_layer_manager.getCurrentLayerNo());
		
		if(Input.GetKeyDown(KeyCode.UpArrow)) {
			if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) {
				if(item_sprite.getDepth() < current_layer.getMaxDepth()) {
					_depth_manager.swapDepth(item_sprite.getDepth(),item_sprite.getDepth() + 1);	
				}
			}
		}
		else if(Input.GetKeyDown(KeyCode.DownArrow)) {
			if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) {
				if(item_sprite.getDepth() > current_layer.getMinDepth()) {
					_depth_manager.swapDepth(item_sprite.getDepth(),item_sprite.getDepth()-1);		
				}	
			}
		}
	}
	
	/// <summary>
	/// Right and Left arrows turn an unlocked item around its own up axis by 0.01 for each frame
	/// the key is held. Up and Down are left to the layer and depth code.
	/// </summary>
	private void RotateItem(GameObject item) {
		Sprite item_sprite = item.GetComponent<Sprite>();
		if (!item_sprite._is_locked)
		{
			if(Input.GetKey(KeyCode.RightArrow)) {
				item.transform.RotateAroundLocal(item.transform.up, 0.01f);
			}
			else if(Input.GetKey(KeyCode.LeftArrow)) {
				item.transform.RotateAroundLocal(item.transform.up, -0.01f);
			}
		}
	}
	
	/// <summary>
	/// Converts z to a layer number as 100 minus z, truncated by the cast. z 97 gives 3, and z 96.5
	/// gives 3.5, cut to 3.
	/// </summary>
	private uint GetLayerNoOfSelectedObject(GameObject item) {
		return (uint)(100 - item.transform.position.z);
	}
	
	/// <summary>
	/// Draws the side panel for the selected sprite, shows the property window when asked, and
	/// offers the mini-game events button. Buttons here only set SCREEN_ID and the two popup flags;
	/// the page itself is drawn inside the window callback.
	/// </summary>
	void OnGUI() {
		_hot_control_id = GUIUtility.hotControl;
		
		string layer_text = null;
        if (selectedObject)
        {
            // The label uses the Sprite's getLayerNo, not the z-based number Update stores.
            layer_text = selectedObject.GetComponent<Sprite>().getLayerNo().ToString();
        }
        else
        {
            layer_text = "No Object Selected";
        }
		GUI.Label(new Rect(Screen.width/2 + 10, 10, 200, 50), "Layer of Selected Object = " + layer_text);
		if(selectedObject) {
			Sprite selected_sprite = selectedObject.GetComponent("Sprite") as Sprite;	
			
			GUI.Label(new Rect(Screen.width/2 + 10,40, 200,50),"Selected Object = " + selected_sprite._name);
			// The name, scene name and tooltip buttons open pages that write to the Sprite, the
			// Button or PlaceObjects, not to _hidden_object_config.
			if(GUI.Button(new Rect(Screen.width - 450,Screen.height - 170,100,25), "Set Dis Name")) {
				_show_object_property_popup = true;
				_is_popup_on = true;
				SCREEN_ID = SET_DISPLAY_NAME_MENU;
			}
			if(GUI.Button(new Rect(Screen.width - 450,Screen.height - 260,100,25), "Set Scene Name")) {
				_show_object_property_popup = true;
				_is_popup_on = true;
				SCREEN_ID = SET_SCENE_DISPLAY_NAME_MENU;
			}
	
			if(selected_sprite._is_button) {
				// For buttons, the sprite's _name is edited in place on every frame. The TextField
				// caps it at 25 characters.
				selected_sprite._name = GUI.TextField(new Rect(Screen.width - 450, Screen.height - 230, 100, 25), selected_sprite._name, 25);
				if(GUI.Button(new Rect(Screen.width - 450,Screen.height - 200,100,25), "Set ToolTip")) {
					_show_object_property_popup = true;
					_is_popup_on = true;
					SCREEN_ID = SET_TOOLTIP_NAME_MENU;
				}
			}
			
			if(selected_sprite._is_animated) {
				AnimSprite anim_sprite = selectedObject.GetComponent<AnimSprite>();
				anim_sprite._loop_animation = GUI.Toggle(new Rect(Screen.width - 450,Screen.height - 150, 80, 25),anim_sprite._loop_animation, "Loop Anim");
			}
			if(selected_sprite._is_movie) {
				MovieSprite movie_sprite = selectedObject.GetComponent<MovieSprite>();
				movie_sprite._loop_movie = GUI.Toggle(new Rect(Screen.width - 450,Screen.height - 150, 80, 25),movie_sprite._loop_movie, "Loop Movie");	
			}
			// The toggle value is compared before and after drawing, so the component is added or
			// destroyed only on the frame it changes. Switching it on adds a HiddenObject, which
			// the state grid, the inventory icon page and the right-click path read. Switching it
			// off destroys the component.
			bool prev_is_ho = selected_sprite._is_ho;
			selected_sprite._is_ho = GUI.Toggle(new Rect(Screen.width - 450, Screen.height - 110, 50, 25), selected_sprite._is_ho, "is HO");
			
			if(prev_is_ho != selected_sprite._is_ho) {
				if(selected_sprite._is_ho) {
					selected_sprite.gameObject.AddComponent("HiddenObject");
				}
				else {
					Destroy(selected_sprite.GetComponent<HiddenObject>());
				}
			}
			
			if(selected_sprite._is_ho) {
				GUI.Box(new Rect(Screen.width - 460, Screen.height - 90, 220, 100), "Select State of HO");
				HiddenObject ho = selected_sprite.gameObject.GetComponent<HiddenObject>();
				// The grid shows the hidden object's current state as its selection, two names per
				// row, using the state's numeric value as the index. The picked index is turned
				// back into a STATES value through its name, so the values must match their
				// positions in _state_list.
				_selected_state_id = GUI.SelectionGrid(new Rect(Screen.width - 450, Screen.height - 70, 200, 60), (int)ho.current_state, _state_list, 2);
				ho.current_state = (HiddenObject.STATES)System.Enum.Parse(typeof(HiddenObject.STATES), _state_list[_selected_state_id]);
				// The inventory icon button shows only for hidden objects, which ensures the
				// inventory page finds a HiddenObject on the selection.
				if(GUI.Button(new Rect(Screen.width - 450,Screen.height - 200,100,25), "Set Inv Icon")) {
					_show_object_property_popup = true;
					_is_popup_on = true;
					SCREEN_ID = SET_INVENTORY_ICON_MENU;
				}
			}
			// The visibility flag is edited in place on the Sprite every frame, like the loop
			// toggles above.
			selected_sprite._is_visible = GUI.Toggle(new Rect(Screen.width - 450, Screen.height - 130, 120, 25), selected_sprite._is_visible, "is Visible");
			
			
			if(GUI.Button(new Rect(400, 65, 195, 30), "Animation Editor ")) 
			{
					
				// Toggles the animation editor. Turning it on also starts a new animation keyed by
				// the selected sprite's id.
				if(_animation_editor.is_animation_editor_on) {
						_animation_editor.TurnOffAnimationEditor();
					}
					else {
						_animation_editor.TurnOnAnimationEditor();
						_animation_editor.createNewAnimation(selected_sprite._id);
					}
				
			}
		}

		if (_show_object_property_popup)
		{
            // While a sprite is selected, the title is reset to the object's name before
            // GUI.Window reads it. Titles set by the pages therefore only show when nothing is
            // selected, as on the mini-game path.
            if (selectedObject != null)
            {
                _object_propert_popup_name = selectedObject.name;
            }
            // Window id 0. Storing the returned rect back lets GUI.DragWindow at the end of
            // objectPropertyPopup move the window.
            _object_property_popup_rect = GUI.Window(0, _object_property_popup_rect, objectPropertyPopup, _object_propert_popup_name);
		}	
		
        // Shown only when the mini-game manager holds games. It clears the selection, so the event
        // list offers only mini-game events and the page titles are not replaced by an object
        // name.
        if (_mini_game_manager.mini_game_list.Count > 0 && GUI.Button(new Rect(200, 65, 195, 30), "Mini Games Events"))
        {
			_show_object_property_popup = true;
			_is_popup_on = true;
			setSelectedObject(null);
			SCREEN_ID = MINI_GAMES_LIST_MENU;
        }
		
	}
	
	/// <summary>
	/// Window callback. It draws both scroll bars and the close button, then the page SCREEN_ID
	/// names. Each page puts choices on the left and saved values on the right, and its buttons act
	/// at once. Lists are rebuilt each call from the config and managers, so the shown state always
	/// comes from them and from the fields.
	/// </summary>
	private void objectPropertyPopup(int windowID) {
		_left_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_object_property_popup_rect.width/2 - 20 , 30, 15, _object_property_popup_rect.height - 40), _left_panel_scroll_value, 0.0f, 1.0f, 0.0f);
		_right_panel_scroll_value = GUI.VerticalScrollbar(new Rect(_object_property_popup_rect.width - 25 , 30, 15, _object_property_popup_rect.height - 40), _right_panel_scroll_value, 0.0f, 1.0f, 0.0f);

		// Closing hides the window and clears _is_popup_on, so Update picks and opens the window
		// on right-click again.
		if(GUI.Button(new Rect(_object_property_popup_rect.width-25,0,25,25), "X")) {
			_show_object_property_popup = false;
			_is_popup_on = false;
            SCREEN_ID = HIDE_MENU;
			// A sprite's event list opened later offers no mini-game events.
			_selected_mini_game = null;
		}
		
		switch(SCREEN_ID) {
				// The sprite's current display name shows on the right with an X that resets the
				// id to 0. Since 0 means no name, an entry whose own id is 0 never shows as
				// current. Other names go on the left, and clicking one stores its id.
				case SET_DISPLAY_NAME_MENU :
				{
					GUI.Box(new Rect(5, 25, _object_property_popup_rect.width/2 - 5, _object_property_popup_rect.height - 30), "NAMES");
					GUI.Box(new Rect(_object_property_popup_rect.width/2 + 5, 25, _object_property_popup_rect.width/2 - 10, _object_property_popup_rect.height - 30), "CURRENT NAME");
			
					uint count = 0;
					Sprite sprite = selectedObject.GetComponent<Sprite>();
					// The name list is reread through the reader on every draw of this page rather
					// than cached.
					List<DisplayNameStruct> display_name_list = _scene_info_xml_reader.getDiaplayNameList("HONameList");
					foreach (DisplayNameStruct display_name_struct in display_name_list)
					{
					    if (sprite._display_name_id != 0 && display_name_struct._id == sprite._display_name_id)
					    {
                            if (GUI.Button(new Rect(_object_property_popup_rect.width - 60, 50, 25, 25), "X"))
                            {
                                sprite._display_name_id = 0;
                            }
                            if (GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50, 300, 25 ), display_name_struct._display_name))
                            {
                            }       
					    }
					    else
					    {
					        // count only grows for left-panel entries, so the current name leaves
					        // no gap in the left list.
					        if(GUI.Button(new Rect(5, 50 + count*30 + ((_left_panel_scroll_value - 1)*30 * display_name_list.Count), 300, 25), display_name_struct._display_name)) {
							    sprite._display_name_id = display_name_struct._id;
						    }
						    count++;					        
					    }
					}
					
					break;
				}
				// Same layout as the display name page, acting on the selected Button's tooltip
				// message id through its getter and setter.
				case SET_TOOLTIP_NAME_MENU :
				{
					GUI.Box(new Rect(5, 25, _object_property_popup_rect.width/2 - 5, _object_property_popup_rect.height - 30), "NAMES");
					GUI.Box(new Rect(_object_property_popup_rect.width/2 + 5, 25, _object_property_popup_rect.width/2 - 10, _object_property_popup_rect.height - 30), "CURRENT NAME");
			
					uint count = 0;
					Button button = selectedObject.GetComponent<Button>();
					List<ToolTipMessageStruct> tool_tip_message_list = _scene_info_xml_reader.getToolTipMessageList("ToolTipList");
					foreach (ToolTipMessageStruct tool_tip in tool_tip_message_list)
					{
					    if (button.getToolTipMessageId() != 0 && tool_tip._id == button.getToolTipMessageId() )
					    {
                            if (GUI.Button(new Rect(_object_property_popup_rect.width - 60, 50, 25, 25), "X"))
                            {
                                button.setToolTipMessageId(0);
                            }
                            if (GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50, 300, 25), tool_tip._tol_tip_msg))
                            {
                            }       
					    }
					    else
					    {
					        if(GUI.Button(new Rect(5, 50 + count*30 + ((_left_panel_scroll_value - 1)*30 * tool_tip_message_list.Count), 300, 25), tool_tip._tol_tip_msg)) {
							    button.setToolTipMessageId(tool_tip._id);
						    }
						    count++;					        
					    }
					}
					
					break;
				}				
				
				// Same layout again, but the chosen id is stored on PlaceObjects, so it belongs to
				// the scene rather than to the selected sprite.
				case SET_SCENE_DISPLAY_NAME_MENU :
				{
					GUI.Box(new Rect(5, 25, _object_property_popup_rect.width/2 - 5, _object_property_popup_rect.height - 30), "NAMES");
					GUI.Box(new Rect(_object_property_popup_rect.width/2 + 5, 25, _object_property_popup_rect.width/2 - 10, _object_property_popup_rect.height - 30), "SCENE NAME");
			
					uint count = 0;
					List<SceneNameStruct> scene_name_list = _scene_info_xml_reader.getSceneNameList();
					foreach (SceneNameStruct scene_name_struct in scene_name_list)
					{
					    if (placeObject._scene_display_name_id != 0 && scene_name_struct._id == placeObject._scene_display_name_id)
					    {
                            if (GUI.Button(new Rect(_object_property_popup_rect.width - 60, 50, 25, 25), "X"))
                            {
                                placeObject._scene_display_name_id = 0;
                            }
                            if (GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50, 300, 25 ), scene_name_struct._scene_name))
                            {
                            }       
					    }
					    else
					    {
					        if(GUI.Button(new Rect(5, 50 + count*30 + ((_left_panel_scroll_value - 1)*30 * scene_name_list.Count), 300, 25), scene_name_struct._scene_name)) {
							    placeObject._scene_display_name_id = scene_name_struct._id;
						    }
						    count++;					        
					    }
					}
					
					break;
				}

				// Icons are drawn as textures with a label-styled button on top that takes the
				// click. The current icon shows on the right, and clicking it sets the icon to
				// null. Clicking an icon on the left sets it. Matching is by Texture reference
				// against the list loaded in Start.
				case SET_INVENTORY_ICON_MENU :
				{
					GUI.Box(new Rect(5, 25, _object_property_popup_rect.width/2 - 5, _object_property_popup_rect.height - 30), "INVENTORY ITEM LIST");
					GUI.Box(new Rect(_object_property_popup_rect.width/2 + 5, 25, _object_property_popup_rect.width/2 - 10, _object_property_popup_rect.height - 30), "INVENTORY ITEM");
					
					uint count = 0;
					foreach(Texture inv_item in _inventory_icon_list) {
						HiddenObject ho = selectedObject.GetComponent<HiddenObject>();
						if(ho.inventory_icon == inv_item) {
							GUI.DrawTexture(new Rect(_object_property_popup_rect.width/2 + _object_property_popup_rect.width/4 - 35, 50, 70, 70), inv_item);
							if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + _object_property_popup_rect.width/4 - 35, 50, 70, 70), inv_item.name, GUI.skin.label)) {
								ho.setInventoryIcon(null);
							}
						}
						else {
							GUI.DrawTexture(new Rect(_object_property_popup_rect.width/4 - 35 , 50 + count*75 + (((_left_panel_scroll_value - 1)*75) * _inventory_icon_list.Count), 70, 70), inv_item);
							if(GUI.Button(new Rect(_object_property_popup_rect.width/4 - 35, 50 + count*75 + (((_left_panel_scroll_value - 1)*75) * _inventory_icon_list.Count), 70, 70), inv_item.name, GUI.skin.label)) {
								ho.setInventoryIcon(inv_item);
							}
							count++;
						}
					}
					break;
				}
				// Lists the manager's mini games. Picking one makes its config the one to edit,
				// sets _selected_mini_game, and opens the event list, which then offers the
				// mini-game events.
				case MINI_GAMES_LIST_MENU :
				{
					GUI.Box(new Rect(5, 25, _object_property_popup_rect.width/2 - 5, _object_property_popup_rect.height - 30), "MINI GAMES LIST");
					uint count = 0;
					foreach (MiniGame mini_game in _mini_game_manager.mini_game_list.Values)
					{
						if(GUI.Button(new Rect(5, 50 + count*30 + ((_left_panel_scroll_value - 1)*30 * _mini_game_manager.mini_game_list.Count), 300, 25), mini_game.name)) {
							// Reads the entry back under mini_game.id, so each game must be stored
							// in the dictionary under its own id.
							_selected_mini_game = _mini_game_manager.mini_game_list[mini_game.id];
							_hidden_object_config = _mini_game_manager.mini_game_list[mini_game.id].config;
							SCREEN_ID = EVENT_LIST_MENU;
						}
						count++;
					}
					
					break;
				}
					
				// Walks every EVENT_ID value by number and names it with Enum.GetName, which needs
				// the values to run from 0 to count - 1. Events already in the config go right.
				// Events that suit the selection go left. Any other event is not shown.
				case EVENT_LIST_MENU :
				{
					GUI.Box(new Rect(5, 25, _object_property_popup_rect.width/2 - 5, _object_property_popup_rect.height - 30), "EVENTS");
					GUI.Box(new Rect(_object_property_popup_rect.width/2 + 5, 25, _object_property_popup_rect.width/2 - 10, _object_property_popup_rect.height - 30), "ADDED EVENTS");
					
					uint count = 0;
					uint left_panel_count = 0;
					for(uint i = 0; i < Enum.GetValues(typeof(GameConstants.EVENT_ID)).Length; i++) {
						String event_text = Enum.GetName(typeof(GameConstants.EVENT_ID), i);
						GameConstants.EVENT_ID event_id = (GameConstants.EVENT_ID)i;
						
						// Event already saved. Clicking it loads its responses and opens the
						// response page. For MOVIE_PAUSE it builds the pause time list and opens
						// that page instead, with response_list null, since movie pause responses
						// are chosen per time.
						if(_hidden_object_config._event_reponse_list.ContainsKey((GameConstants.EVENT_ID)i)) {
				
							if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50 + (count*30) + ((_right_panel_scroll_value - 1)*30 * Enum.GetValues(typeof(GameConstants.EVENT_ID)).Length), 300, 25), event_text)) {
								_event_id = i;
								_pause_time = 0;
								
								// The key was just found by the test above with the same value, so
								// this always takes the first branch.
								if(_hidden_object_config._event_reponse_list.ContainsKey((GameConstants.EVENT_ID)_event_id)) {
									response_list = _hidden_object_config._event_reponse_list[(GameConstants.EVENT_ID)_event_id];
								}
								else {
									response_list = null;
								}
								
								
							    _object_propert_popup_name = event_text;
							    if(event_id == GameConstants.EVENT_ID.MOVIE_PAUSE)
							    {
							        response_list = null;
							        setPauseTimes(_hidden_object_config, _event_id);
							        SCREEN_ID = PAUSE_TIME_MENU;
							    }
							    else
							    {
								    SCREEN_ID = RESPONSE_LIST_MENU;
							    }
								// Both panels scroll back to the top whenever the page changes, as
								// on every page switch below.
								_left_panel_scroll_value = 1;
								_right_panel_scroll_value = 1;
							}
							
							// X drops the event and all of its responses from the config in one
							// step.
							if(GUI.Button(new Rect(_object_property_popup_rect.width - 60, 50 + (count*30) + ((_right_panel_scroll_value - 1)*30 * Enum.GetValues(typeof(GameConstants.EVENT_ID)).Length), 25, 25), "X")) {
								_hidden_object_config._event_reponse_list.Remove((GameConstants.EVENT_ID)i);
							}
							count++;
						}
						else if( (_selected_sprtie_class != null &&
							    ((_selected_sprtie_class._is_ho && (event_id == GameConstants.EVENT_ID.SCENE_LOAD || event_id == GameConstants.EVENT_ID.SCENE_INTIALIZE)) ||
								(_selected_sprtie_class._is_animated && (event_id == GameConstants.EVENT_ID.ANIM_COMPLETE || event_id == GameConstants.EVENT_ID.ANIM_START || event_id == GameConstants.EVENT_ID.MOVIE_PAUSE)) ||
								(_selected_sprtie_class._is_button && (event_id == GameConstants.EVENT_ID.CLICK || event_id == GameConstants.EVENT_ID.MOUSE_OUT || event_id == GameConstants.EVENT_ID.MOUSE_OVER || event_id == GameConstants.EVENT_ID.MOUSE_UP)) ||
							    (_selected_sprtie_class._is_movie && (event_id == GameConstants.EVENT_ID.MOVIE_START || event_id == GameConstants.EVENT_ID.MOVIE_PAUSE || event_id == GameConstants.EVENT_ID.MOVIE_END))))
                                ||
                                (_selected_mini_game != null && (event_id == GameConstants.EVENT_ID.MINI_GAME_START || event_id == GameConstants.EVENT_ID.MINI_GAME_SKIP
								 || event_id == GameConstants.EVENT_ID.MINI_GAME_WIN || event_id == GameConstants.EVENT_ID.MINI_GAME_LOOSE))) {
							// Left panel: an event is offered when it fits the sprite's flags or
							// when a mini game is picked. For example, SCENE_LOAD suits hidden
							// objects, CLICK suits buttons and MOVIE_START suits movies; a sprite
							// with several flags gets them all. Choosing one starts with
							// response_list null, because nothing is saved until an action is
							// added.
							if(GUI.Button(new Rect(5, 50 + (left_panel_count*30) + ((_left_panel_scroll_value - 1)*30 * Enum.GetValues(typeof(GameConstants.EVENT_ID)).Length), 300, 25), event_text)) {
								_event_id = i;
								_pause_time = 0;
                                response_list = null;
								_object_propert_popup_name = event_text;
                                if (event_id == GameConstants.EVENT_ID.MOVIE_PAUSE)
                                {
                                    SCREEN_ID = PAUSE_TIME_MENU;
                                    setPauseTimes(_hidden_object_config, _event_id);
                                }
                                else
                                {
								    SCREEN_ID = RESPONSE_LIST_MENU;
                                }
								_left_panel_scroll_value = 1;
								_right_panel_scroll_value = 1;
							}
							left_panel_count++;
						}	
					}
					
					break;	
				}
					
				// Walks every RESPONSE_ID value by number, as the event page does.
				// containsResponse also sets _response_object to the matching saved response, so
				// the X on that row removes it. For MOVIE_PAUSE, response_list already holds only
				// the responses at _pause_time.
				case RESPONSE_LIST_MENU :
				{
					GUI.Box(new Rect(5, 25, _object_property_popup_rect.width/2 - 5, _object_property_popup_rect.height - 30), "RESPONSES");
					GUI.Box(new Rect(_object_property_popup_rect.width/2 + 5, 25, _object_property_popup_rect.width/2 - 10, _object_property_popup_rect.height - 30), "ADDED RESPONSES");					
							
					uint left_panel_count = 0;
					uint right_panel_count = 0;
					
					for(uint j = 0; j < Enum.GetValues(typeof(GameConstants.RESPONSE_ID)).Length; j++) {
						String response_text = Enum.GetName(typeof(GameConstants.RESPONSE_ID), j);
							
						if(containsResponse(response_list, (GameConstants.RESPONSE_ID)j)) {
							if(GUI.Button(new Rect(_object_property_popup_rect.width-60, 50 + (right_panel_count*30) + ((_right_panel_scroll_value -1)*30 * Enum.GetValues(typeof(GameConstants.RESPONSE_ID)).Length), 25, 25), "X")) {
							    // A LOAD_MINI_GAME response also takes its game out of the scene,
							    // parsing the action as the game id. This keeps the manager in
							    // step with the config, as the LOAD_MINI_GAME action page does.
							    if (_response_object.id == GameConstants.RESPONSE_ID.LOAD_MINI_GAME)
							    {
							        _mini_game_manager.removeMinigameFromScene(uint.Parse(_response_object.action));
							    }
								removeResponseObject(_response_object);
							}
							// Opens the action page for a saved response. Its action is read back
							// first, so the page starts by showing what is already chosen.
							if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50 + (right_panel_count*30) + ((_right_panel_scroll_value - 1)*30 * Enum.GetValues(typeof(GameConstants.RESPONSE_ID)).Length), 300, 25), response_text)) {
								
								_response_id = j;
								
								setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
					 						
								// Both these responses need the saved scene files: LOAD_SCENE
								// picks one as its action, and TOGGLE_VISIBILITY picks a scene to
								// read objects from. The folder is reread here, so the list
								// matches the files on disk now.
								if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.TOGGLE_VISIBILITY  || (GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.LOAD_SCENE){
									string[] files = System.IO.Directory.GetFiles(FileIO.getXMLFilesFolderPath() + "/XML Files/", "*.xml");
									_saved_scene_list = new string[files.Length];
									for(int i=0; i < files.Length;++i)
									{
										_saved_scene_list[i] = System.IO.Path.GetFileNameWithoutExtension(files[i]);
									}
								}
								action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
							    if ((GameConstants.EVENT_ID)_event_id == GameConstants.EVENT_ID.MOVIE_PAUSE)
							    {
							        _object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id) + "/" + _pause_time + "/" + response_text;
							    }
							    else
							    {
							        _object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id) + "/" + response_text;
							    }
							    // TOGGLE_VISIBILITY first goes through the scene list screen,
							    // which loads the chosen scene's objects and then opens the action
							    // page.
							    if ((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.TOGGLE_VISIBILITY)
							    {
								    SCREEN_ID = SCENE_LIST_SCREEN;
							    }
							    else
							    {
								    SCREEN_ID = ACTION_LIST_MENU;
							    }
								_left_panel_scroll_value = 1;
								_right_panel_scroll_value = 1;
								// Leaves the response loop for this draw once the page has
								// changed, so no further rows are drawn.
								break;
							}
							right_panel_count++;
						}
						else {
							// A response not yet saved. action starts empty, and nothing is
							// written until the action page adds a value. This title omits the
							// pause time even for MOVIE_PAUSE.
							if(GUI.Button(new Rect(5, 50 + (left_panel_count*30) + ((_left_panel_scroll_value - 1)*30 * Enum.GetValues(typeof(GameConstants.RESPONSE_ID)).Length), 300, 25), response_text)) {
								_response_id = j;
					 						
								if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.TOGGLE_VISIBILITY  || (GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.LOAD_SCENE){
									string[] files = System.IO.Directory.GetFiles(FileIO.getXMLFilesFolderPath() + "/XML Files/", "*.xml");
									_saved_scene_list = new string[files.Length];
									for(int i=0; i < files.Length;++i)
									{
										_saved_scene_list[i] = System.IO.Path.GetFileNameWithoutExtension(files[i]);
									}
								}
								action = "";
							    _object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id) + "/" + response_text;
							    if ((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.TOGGLE_VISIBILITY)
							    {
								    SCREEN_ID = SCENE_LIST_SCREEN;
							    }
							    else
							    {
								    SCREEN_ID = ACTION_LIST_MENU;
							    }
								_left_panel_scroll_value = 1;
								_right_panel_scroll_value = 1;
							}
							left_panel_count++;
						}
					}
					
					// Back goes to the pause time page for MOVIE_PAUSE, otherwise to the event
					// list.
					if(GUI.Button(new Rect(0,0,50,25), "<--")) {
					    if ((GameConstants.EVENT_ID)_event_id == GameConstants.EVENT_ID.MOVIE_PAUSE)
					    {
					        _object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
                            SCREEN_ID = PAUSE_TIME_MENU;
					    }
					    else
					    {
						    _object_propert_popup_name = "";
						    SCREEN_ID = EVENT_LIST_MENU;
					    }
						_left_panel_scroll_value = 1;
						_right_panel_scroll_value = 1;
					}
					
					break;
				}
				// One branch per response type. Each draws the saved value or values on the right
				// and the choices on the left. An add writes the whole action string through
				// addNewEvent, then reloads response_list, _response_object and action. An X
				// removes one value; the last X removes the response, and if the event is then
				// empty it goes too and the page returns to the event list, otherwise to the
				// response list.
				case ACTION_LIST_MENU :
				{
					GUI.Box(new Rect(5, 25, _object_property_popup_rect.width/2 - 5, _object_property_popup_rect.height - 30), "ACTIONS");
					GUI.Box(new Rect(_object_property_popup_rect.width/2 + 5, 25, _object_property_popup_rect.width/2 - 10, _object_property_popup_rect.height - 30), "ACTION ADDED");
					
					uint left_panel_count = 0;
					// The action is one scene file name from _saved_scene_list, which the response
					// page filled when LOAD_SCENE was picked.
					if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.LOAD_SCENE) {
						for(int i = 0; i < _saved_scene_list.Length; i++) {
							if(action == _saved_scene_list[i]) {
								if(GUI.Button(new Rect(_object_property_popup_rect.width-60, 50, 25, 25), "X")) {
									// removeResponseObject leaves response_list empty once the
									// event has no responses left, which the Count test below
									// relies on.
									removeResponseObject(_response_object);
									action = "";
									if(response_list.Count <= 0) {										
										// For MOVIE_PAUSE this can run while responses remain at
										// other pause times, because response_list only holds
										// those at _pause_time. removeEvent then keeps the event.
										removeEvent(_event_id);
										
										_object_propert_popup_name = "";
										SCREEN_ID = EVENT_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
									}
									else {
										_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
										SCREEN_ID = RESPONSE_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
									}
									
								}
								if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50, 300, 25), _saved_scene_list[i])) {
									
								}
							}
							else {
								// count only grows for unchosen names, so the chosen scene leaves
								// no gap on the left.
								if(GUI.Button(new Rect(5, 50 + (left_panel_count*30) + ((_left_panel_scroll_value-1)*30 * _saved_scene_list.Length), 300, 25), _saved_scene_list[i])) {
									// Every add branch rereads the stored action rather than keeping
									// the local string.
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, _saved_scene_list[i]);
									response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								left_panel_count++;
							}
						}
					}
					else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.SHOW_DIALOGUE) {
						// Single value: the dialogue id as a string. The same layout is used for
						// closing a dialogue below.
						foreach(DialogueBox dialogue_box in _dialogue_manager.dialogue_box_list.Values) {
							// The chosen dialogue is found by comparing action with the dialogue
							// id's string form. A new pick saves that id string as the whole
							// action.
							if(action == dialogue_box.getDialogueID().ToString()) {
								if(GUI.Button(new Rect(_object_property_popup_rect.width-60, 50, 25, 25), "X")) {
									removeResponseObject(_response_object);
									action = "";
									if(response_list.Count <= 0) {										
										removeEvent(_event_id);
										
										_object_propert_popup_name = "";
										SCREEN_ID = EVENT_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
									}
									else {
										_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
										SCREEN_ID = RESPONSE_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
									}
									
								}
								if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50, 300, 25), dialogue_box._dialogue_name)) {
								}
							}
							else {
								if(GUI.Button(new Rect(5, 50 + left_panel_count*30 + ((_left_panel_scroll_value-1)*30 * _dialogue_manager.dialogue_box_list.Values.Count), 300, 25), dialogue_box._dialogue_name)) {
									
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, dialogue_box.getDialogueID().ToString());
									response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id , _pause_time);
								}
								left_panel_count++;
							}
							
						}
					}
					else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.CLOSE_DIALOGUE) {
						foreach(DialogueBox dialogue_box in _dialogue_manager.dialogue_box_list.Values) {
							if(action == dialogue_box.getDialogueID().ToString()) {
								if(GUI.Button(new Rect(_object_property_popup_rect.width-60, 50, 25, 25), "X")) {
									removeResponseObject(_response_object);
									action = "";
									if(response_list.Count <= 0) {										
										removeEvent(_event_id);
										
										_object_propert_popup_name = "";
										SCREEN_ID = EVENT_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
									}
									else {
										_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
										SCREEN_ID = RESPONSE_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
									}
									
								}
								if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50, 300, 25), dialogue_box._dialogue_name)) {
								}
							}
							else {
								if(GUI.Button(new Rect(5, 50 + left_panel_count*30 + ((_left_panel_scroll_value-1)*30 * _dialogue_manager.dialogue_box_list.Values.Count), 300, 25), dialogue_box._dialogue_name)) {
									
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, dialogue_box.getDialogueID().ToString());
									response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id , _pause_time);
								}
								left_panel_count++;
							}
							
						}
					}
					else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.PLAY_ANIMATION) {
						// The action holds sprite id and animation label pairs, such as
						// 4,walk,7,idle. The split puts even positions in sprite_id_list and odd
						// ones in anim_label_list, giving [4, 7] and [walk, idle]. An empty action
						// splits into one empty string, which matches no sprite id.
						Dictionary<uint, GameObject> anim_sprite_list = _sprite_manager.getAnimSpriteList();
						
						string[] arr = action.Split(',');
						List<string> sprite_id_list = new List<string> ();
						List<string> anim_label_list = new List<string> ();
						for(int j  = 0; j < arr.Length; j++) {
							if(j % 2 == 0) {
								sprite_id_list.Add(arr[j]);	
							}
							else {
								anim_label_list.Add(arr[j]);
							}
						}
						
						uint right_panel_count = 0;
						// One row for each label of each animated sprite. The right-panel test
						// looks at the sprite id only, so once any label of a sprite is chosen,
						// every label of that sprite is drawn on the right, and its X removes that
						// sprite's first pair.
						foreach(GameObject anim_sprite_object in anim_sprite_list.Values) {
							AnimSprite anim_sprite = anim_sprite_object.GetComponent<AnimSprite>();
							foreach(string anim_label in anim_sprite._anim_info.Keys) {
								if(sprite_id_list.Contains(anim_sprite._id.ToString())) {
									if(GUI.Button(new Rect(_object_property_popup_rect.width-60, 50 + (right_panel_count*30) + ((_right_panel_scroll_value - 1)*30 * anim_sprite_list.Values.Count), 25, 25), "X")) {
										int pos_to_remove = sprite_id_list.IndexOf(anim_sprite._id.ToString());
										sprite_id_list.RemoveAt(pos_to_remove);
										anim_label_list.RemoveAt(pos_to_remove);
										// Removing the last pair removes the whole response.
										// Otherwise the remaining pairs are joined again and
										// saved; [7] and [idle] give 7,idle.
										if(sprite_id_list.Count <= 0) {
											removeResponseObject(_response_object);
											action = "";
											if(response_list.Count <= 0) {										
												removeEvent(_event_id);
												
												_object_propert_popup_name = "";
												SCREEN_ID = EVENT_LIST_MENU;
												_left_panel_scroll_value = 1;
												_right_panel_scroll_value = 1;
											}
											else {
												_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
												SCREEN_ID = RESPONSE_LIST_MENU;
												_left_panel_scroll_value = 1;
												_right_panel_scroll_value = 1;
											}
											
										}
										else {
											action = "";
											for(int j = 0; j < sprite_id_list.Count; j++) {
												if(action == "") {
													action = sprite_id_list[j] + "," + anim_label_list[j]; 	
												}
												else {
													action = action + "," + sprite_id_list[j] + "," + anim_label_list[j];
												}
											}
											_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
											response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
											setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
											
											action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
										}
									}
									if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50 + right_panel_count*30 + ((_right_panel_scroll_value - 1)*30 * anim_sprite_list.Values.Count), 300, 25), anim_sprite._name + "-" + anim_sprite.getDepth() +"-"  + anim_label)) {
									}
									right_panel_count++;
								}
								else {	
									// A pick appends id,label to the current action. With 4,walk
									// saved, choosing idle on sprite 7 gives 4,walk,7,idle, and
									// the whole string is saved.
									if(GUI.Button(new Rect(5, 50 + (left_panel_count*30) + ((_left_panel_scroll_value - 1)*30 * anim_sprite_list.Values.Count), 300, 25), anim_sprite._name + "-" + anim_sprite.getDepth() +"-"  + anim_label)) {
										if(action == "") {
											action = anim_sprite._id + "," + anim_label;
										}
										else {
											action = action + "," + anim_sprite._id + "," + anim_label;
										}
										_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
										response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
										setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
										action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									}
									left_panel_count++;
								}
							}
						}
					}
					else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.PLAY_ANIMATION_RANDOM_DELAY_LOOP) {
						Dictionary<uint, GameObject> anim_sprite_list = _sprite_manager.getAnimSpriteList();
						
						// Same pair format as the play-animation action above.
						string[] arr = action.Split(',');
						List<string> sprite_id_list = new List<string> ();
						List<string> anim_label_list = new List<string> ();
						for(int j  = 0; j < arr.Length; j++) {
							if(j % 2 == 0) {
								sprite_id_list.Add(arr[j]);	
							}
							else {
								anim_label_list.Add(arr[j]);
							}
						}
						
						uint right_panel_count = 0;
						foreach(GameObject anim_sprite_object in anim_sprite_list.Values) {
							AnimSprite anim_sprite = anim_sprite_object.GetComponent<AnimSprite>();
							foreach(string anim_label in anim_sprite._anim_info.Keys) {
								// Matches on the pair, sprite id and label, so the same label on
								// another sprite stays on the left.
								int pos_to_remove = -1;
								for(int j = 0; j < anim_label_list.Count; j++) {
									if(sprite_id_list[j] == anim_sprite._id.ToString() && anim_label_list[j] == anim_label) {
										pos_to_remove = j;
									}
								}
								// pos_to_remove keeps the last matching index, so if a pair is
								// listed twice, the later copy is the one removed.
								if(pos_to_remove >= 0) {
									if(GUI.Button(new Rect(_object_property_popup_rect.width-60, 50 + (right_panel_count*30) + ((_right_panel_scroll_value - 1)*30 * anim_sprite_list.Values.Count), 25, 25), "X")) {
										// Removes this row's own pair.
										sprite_id_list.RemoveAt(pos_to_remove);
										anim_label_list.RemoveAt(pos_to_remove);
										if(sprite_id_list.Count <= 0) {
											removeResponseObject(_response_object);
											action = "";
											if(response_list.Count <= 0) {										
												removeEvent(_event_id);
												
												_object_propert_popup_name = "";
												SCREEN_ID = EVENT_LIST_MENU;
												_left_panel_scroll_value = 1;
												_right_panel_scroll_value = 1;
											}
											else {
												_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
												SCREEN_ID = RESPONSE_LIST_MENU;
												_left_panel_scroll_value = 1;
												_right_panel_scroll_value = 1;
											}
											
										}
										else {
											action = "";
											for(int j = 0; j < sprite_id_list.Count; j++) {
												if(action == "") {
													action = sprite_id_list[j] + "," + anim_label_list[j]; 	
												}
												else {
													action = action + "," + sprite_id_list[j] + "," + anim_label_list[j];
												}
											}
											_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
											response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
											setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
											
											action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
										}
									}
									if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50 + right_panel_count*30 + ((_right_panel_scroll_value - 1)*30 * anim_sprite_list.Values.Count), 300, 25), anim_sprite._name + "-" + anim_sprite.getDepth() +"-"  + anim_label)) {
									}
									right_panel_count++;
								}
								else {	
									// Appends the pair in the same id,label format as the play
									// animation page and saves the whole string.
									if(GUI.Button(new Rect(5, 50 + (left_panel_count*30) + ((_left_panel_scroll_value - 1)*30 * anim_sprite_list.Values.Count), 300, 25), anim_sprite._name + "-" + anim_sprite.getDepth() +"-"  + anim_label)) {
										if(action == "") {
											action = anim_sprite._id + "," + anim_label;
										}
										else {
											action = action + "," + anim_sprite._id + "," + anim_label;
										}
										_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
										response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
										setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
										action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									}
									left_panel_count++;
								}
							}
						}
					}
					else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.TOGGLE_VISIBILITY) {
						// The action holds object id and visibility pairs, such as
						// 12,True,15,False, over the objects of the scene picked on the scene list
						// screen. A new pick takes the object's saved visibility.
						string[] arr = action.Split(',');
						List<string> sprite_id_list = new List<string> ();
						List<string> visible_list = new List<string> ();
						for(int j  = 0; j < arr.Length; j++) {
							if(j % 2 == 0) {
								sprite_id_list.Add(arr[j]);	
							}
							else {
								visible_list.Add(arr[j]);
							}
						}
						
						uint right_panel_count = 0;
						foreach(ObjectStruct _object_in_scene in _all_objects_in_scene_list) {
							
							
							// The right-panel test uses the id alone, and X removes the first pair
							// with that id before joining the rest again.
							if(sprite_id_list.Contains(_object_in_scene._id.ToString())) {
								if(GUI.Button(new Rect(_object_property_popup_rect.width-60, 50 + (right_panel_count*30) + ((_right_panel_scroll_value - 1)*30 * _all_objects_in_scene_list.Count), 25, 25), "X")) {
									
									int pos_to_remove = sprite_id_list.IndexOf(_object_in_scene._id.ToString());
										sprite_id_list.RemoveAt(pos_to_remove);
										visible_list.RemoveAt(pos_to_remove);
										if(sprite_id_list.Count <= 0) {
											removeResponseObject(_response_object);
											action = "";
											if(response_list.Count <= 0) {										
												removeEvent(_event_id);
												
												_object_propert_popup_name = "";
												SCREEN_ID = EVENT_LIST_MENU;
												_left_panel_scroll_value = 1;
												_right_panel_scroll_value = 1;
											}
											else {
												_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
												SCREEN_ID = RESPONSE_LIST_MENU;
												_left_panel_scroll_value = 1;
												_right_panel_scroll_value = 1;
											}
											
										}
										else {
											action = "";
											for(int j = 0; j < sprite_id_list.Count; j++) {
												if(action == "") {
													action = sprite_id_list[j] + "," + visible_list[j]; 	
												}
												else {
													action = action + "," + sprite_id_list[j] + "," + visible_list[j];
												}
											}
										_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
										response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
										setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
										action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									}
		
								}
								if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50 + (right_panel_count*30) + ((_right_panel_scroll_value - 1)*30 * _all_objects_in_scene_list.Count), 150, 25), _object_in_scene._name +"-"  + _object_in_scene._depth )) {

								}
								// The value is looked up at the object's first position in
								// sprite_id_list. The button beside it flips it with bool.Parse,
								// so 12,True becomes 12,False, and the whole string is saved
								// again.
								string visibility = visible_list[sprite_id_list.IndexOf(_object_in_scene._id.ToString())];
								if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + 155, 50 + (right_panel_count*30) + ((_right_panel_scroll_value - 1)*30 * _all_objects_in_scene_list.Count), 80, 25), visibility)) {
									bool new_value = !bool.Parse(visibility);
									visible_list[sprite_id_list.IndexOf(_object_in_scene._id.ToString())] = new_value.ToString();
										action = "";
										for(int j = 0; j < sprite_id_list.Count; j++) {
											if(action == "") {
												action = sprite_id_list[j] + "," + visible_list[j]; 	
											}
											else {
												action = action + "," + sprite_id_list[j] + "," + visible_list[j];
											}
										}
										_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
										response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
										setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
										action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								right_panel_count++;
							}
							else {	
								if(GUI.Button(new Rect(5, 50 + (left_panel_count*30) + ((_left_panel_scroll_value - 1)*30 * _all_objects_in_scene_list.Count), 300, 25), _object_in_scene._name + "-" + _object_in_scene._depth) ) {
									if(action == "") {
										action = _object_in_scene._id.ToString() + "," + _object_in_scene._is_visible.ToString();
									}
									else {
										action = action + "," + _object_in_scene._id.ToString() + "," + _object_in_scene._is_visible.ToString();
									}
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
									response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								left_panel_count++;
							}
						}
					}
					else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.CHANGE_STATE) {
						// The action holds hidden object sprite id and STATES name pairs, over the
						// hidden objects from the sprite manager. A new pick records the object's
						// current state by name.
						Dictionary<uint, GameObject> sprite_list = _sprite_manager.getHiddenObjectList();
												
						List<string> sprite_id_list = new List<string> ();
						string[] arr = action.Split(',');
						List<string> state_name_list = new List<string> ();
						for(int j  = 0; j < arr.Length; j++) {
							if(j % 2 == 0) {
								sprite_id_list.Add(arr[j]);	
							}
							else {
								state_name_list.Add(arr[j]);
							}
						}
						
						uint right_panel_count = 0;
						foreach(GameObject sprite_object in sprite_list.Values) {
							Sprite sprite = sprite_object.GetComponent<Sprite>();
							HiddenObject ho = sprite_object.GetComponent<HiddenObject>();
							if(sprite_id_list.Contains(sprite._id.ToString())) {
								if(GUI.Button(new Rect(_object_property_popup_rect.width-60, 50 + (right_panel_count*30) + ((_right_panel_scroll_value - 1)*30 * sprite_list.Values.Count), 25, 25), "X")) {
									int pos_to_remove = sprite_id_list.IndexOf(sprite._id.ToString());
										sprite_id_list.RemoveAt(pos_to_remove);
										state_name_list.RemoveAt(pos_to_remove);
										if(sprite_id_list.Count <= 0) {
											removeResponseObject(_response_object);
											action = "";
											if(response_list.Count <= 0) {										
												removeEvent(_event_id);
												
												_object_propert_popup_name = "";
												SCREEN_ID = EVENT_LIST_MENU;
												_left_panel_scroll_value = 1;
												_right_panel_scroll_value = 1;
											}
											else {
												_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
												SCREEN_ID = RESPONSE_LIST_MENU;
												_left_panel_scroll_value = 1;
												_right_panel_scroll_value = 1;
											}
											
										}
										else {
											action = "";
											for(int j = 0; j < sprite_id_list.Count; j++) {
												if(action == "") {
													action = sprite_id_list[j] + "," + state_name_list[j]; 	
												}
												else {
													action = action + "," + sprite_id_list[j] + "," + state_name_list[j];
												}
											}
											_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
											response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
											setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
											action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
										}
		
								}
								if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50 + (right_panel_count*30) + ((_right_panel_scroll_value - 1)*30 * sprite_list.Values.Count), 150, 25), sprite._name +"-"  + sprite.getDepth() )) {

								}
								string state_name = state_name_list[sprite_id_list.IndexOf(sprite._id.ToString())];
								if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + 155, 50 + (right_panel_count*30) + ((_right_panel_scroll_value - 1)*30 * sprite_list.Values.Count), 80, 25), state_name)) {
                                    // The state button steps to the next STATES value and wraps
                                    // after the last. With three states, value 2 becomes 3, which
                                    // is above 2, so it wraps to 0. Enum.GetName then needs the
                                    // values to run from 0 without gaps.
                                    int index_of_state_name = (int)System.Enum.Parse(typeof(HiddenObject.STATES), state_name);
                                    index_of_state_name = index_of_state_name + 1;
                                    if (index_of_state_name > (System.Enum.GetValues(typeof(HiddenObject.STATES)).Length - 1))
                                    {
                                        index_of_state_name = 0;
                                    }
                                    state_name_list[sprite_id_list.IndexOf(sprite._id.ToString())] = System.Enum.GetName(typeof(HiddenObject.STATES), index_of_state_name);
										action = "";
										for(int j = 0; j < sprite_id_list.Count; j++) {
											if(action == "") {
												action = sprite_id_list[j] + "," + state_name_list[j]; 	
											}
											else {
												action = action + "," + sprite_id_list[j] + "," + state_name_list[j];
											}
										}
										_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
										response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
										setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
										action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								right_panel_count++;
							}
							else {	
								if(GUI.Button(new Rect(5, 50 + (left_panel_count*30) + ((_left_panel_scroll_value - 1)*30 * sprite_list.Values.Count), 300, 25), sprite._name + "-" + sprite.getDepth()) ) {
									if(action == "") {
										action = sprite._id.ToString() + "," + Enum.GetName(typeof(HiddenObject.STATES), ho.current_state);
									}
									else {
										action = action + "," + sprite._id.ToString() + "," + Enum.GetName(typeof(HiddenObject.STATES), ho.current_state);
									}
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
									response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								left_panel_count++;
							}
						}
					}
					else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.START_QUEST) {
						// The action is a comma list of quest ids from the quest manager, such as
						// 3,5. X uses Remove, which drops the first 3 found, and the rest are
						// joined back, so 3,5 becomes 5.
						string[] arr = action.Split(',');
						List<string> quest_id_list = new List<string>();
						foreach(string str in arr) {
							quest_id_list.Add(str);
						}
						uint right_panel_count = 0;
						int quest_count = _quest_manager.quest_list.Values.Count;
						foreach(Quest quest in _quest_manager.quest_list.Values) {
							uint quest_id = quest.getQuestId();
							if(quest_id_list.Contains(quest_id.ToString())) {
								if(GUI.Button(new Rect(_object_property_popup_rect.width-60, 50 + (right_panel_count*30) + ((_right_panel_scroll_value - 1)*30 * quest_count), 25, 25), "X")) {
									quest_id_list.Remove(quest_id.ToString());
									
									if(quest_id_list.Count <= 0) {
										removeResponseObject(_response_object);
										action = "";
										if(response_list.Count <= 0) {										
											removeEvent(_event_id);
											
											_object_propert_popup_name = "";
											SCREEN_ID = EVENT_LIST_MENU;
											_left_panel_scroll_value = 1;
											_right_panel_scroll_value = 1;
										}
										else {
											_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
											SCREEN_ID = RESPONSE_LIST_MENU;
											_left_panel_scroll_value = 1;
											_right_panel_scroll_value = 1;
										}
										
									}
									else {
										action = "";
										for(int j = 0; j < quest_id_list.Count; j++) {
											if(action == "") {
												action = quest_id_list[j]; 	
											}
											else {
												action = action + "," + quest_id_list[j];
											}
										}
										
										_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
										response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
										setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
										
										action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									}
								}
								if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50 + right_panel_count*30 + ((_right_panel_scroll_value - 1)*30 * quest_count), 300, 25), quest.getQuestName())) {
								}
								right_panel_count++;
							}
							else {	
								if(GUI.Button(new Rect(5, 50 + (left_panel_count*30) + ((_left_panel_scroll_value - 1)*30 * quest_count), 300, 25), quest.getQuestName())) {
									if(action == "") {
										action = quest_id.ToString();
									}
									else {
										action = action + "," + quest_id.ToString();
									}
									
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
									response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								left_panel_count++;
							}
						}
						
						
					}
					else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.ADD_TO_INVENTORY) {
						// Same comma list handling as the quest page, holding hidden object sprite
						// ids. Rows are labelled with the GameObject name and depth rather than
						// the Sprite's _name.
						string[] arr = action.Split(',');
						List<string> sprite_id_list = new List<string>();
						foreach(string str in arr) {
							sprite_id_list.Add(str);
						}
						uint right_panel_count = 0;
						int hidden_object_count = _sprite_manager.getHiddenObjectList().Values.Count;
						foreach(GameObject sprite_object in _sprite_manager.getHiddenObjectList().Values) {
							Sprite sprite = sprite_object.GetComponent<Sprite>();
							HiddenObject ho = sprite_object.GetComponent<HiddenObject>();
						uint sprite_ids = sprite._id;
							if(sprite_id_list.Contains(sprite_ids.ToString())) {
								if(GUI.Button(new Rect(_object_property_popup_rect.width-60, 50 + (right_panel_count*30) + ((_right_panel_scroll_value - 1)*30 * hidden_object_count), 25, 25), "X")) {
									sprite_id_list.Remove(sprite_ids.ToString());
									
									if(sprite_id_list.Count <= 0) {
										removeResponseObject(_response_object);
										action = "";
										if(response_list.Count <= 0) {										
											removeEvent(_event_id);
											
											_object_propert_popup_name = "";
											SCREEN_ID = EVENT_LIST_MENU;
											_left_panel_scroll_value = 1;
											_right_panel_scroll_value = 1;
										}
										else {
											_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
											SCREEN_ID = RESPONSE_LIST_MENU;
											_left_panel_scroll_value = 1;
											_right_panel_scroll_value = 1;
										}
										
									}
									else {
										action = "";
										for(int j = 0; j < sprite_id_list.Count; j++) {
											if(action == "") {
												action =  sprite_id_list[j]; 	
											}
											else {
												action = action + "," + sprite_id_list[j];
											}
										}
										
										_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
										response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
										setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
										action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									}
								}
								if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50 + right_panel_count*30 + ((_right_panel_scroll_value - 1)*30 * hidden_object_count), 300, 25), sprite.name  + " - " + sprite.getDepth())) {

								}
								right_panel_count++;
							}
							else {	
								if(GUI.Button(new Rect(5, 50 + (left_panel_count*30) + ((_left_panel_scroll_value - 1)*30 * hidden_object_count), 300, 25), sprite.name + " - " + sprite.getDepth())) {
									if(action == "") {
										action = sprite_ids.ToString();
									}
									else {
										action = action + "," + sprite_ids.ToString();
									}
									
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
									response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								left_panel_count++;
							}
						}
						
						
					}
					else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.CHANGE_CURSOR) {
						
						// The action is one CURSOR_STYLE name. The styles are walked by number
						// like the event list, so the same 0 to count - 1 rule applies.
						for(int i = 0; i < Enum.GetValues(typeof(GameConstants.CURSOR_STYLE)).Length; i++ ) {
							string cursor_style = Enum.GetName(typeof(GameConstants.CURSOR_STYLE), i);
							if(action == cursor_style) {
								if(GUI.Button(new Rect(_object_property_popup_rect.width-60, 50, 25, 25), "X")) {
									removeResponseObject(_response_object);
									action = "";
									if(response_list.Count <= 0) {										
										removeEvent(_event_id);
										
										_object_propert_popup_name = "";
										SCREEN_ID = EVENT_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
									}
									else {
										_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
										SCREEN_ID = RESPONSE_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
									}
									
								}
								if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50, 150, 25), cursor_style)) {
								}
							}
							else {
								if(GUI.Button(new Rect(5, 50 + left_panel_count*30 + ((_left_panel_scroll_value-1)*30 * Enum.GetValues(typeof(GameConstants.CURSOR_STYLE)).Length), 300, 25), cursor_style)) {
									
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, cursor_style);
									response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								left_panel_count++;
							}
						}
					}
					else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.PLAY_VIDEO) {
						// Comma list of movie sprite ids, handled the same way as the inventory
						// list.
						string[] arr = action.Split(',');
						List<string> sprite_id_list = new List<string>();
						foreach(string str in arr) {
							sprite_id_list.Add(str);
						}
						uint right_panel_count = 0;
						int movie_count = _sprite_manager.getMovieObjectList().Values.Count;
						foreach(GameObject sprite_object in _sprite_manager.getMovieObjectList().Values) {
							Sprite sprite = sprite_object.GetComponent<Sprite>();
							
							uint sprite_ids = sprite._id;
							if(sprite_id_list.Contains(sprite_ids.ToString())) {
								if(GUI.Button(new Rect(_object_property_popup_rect.width-60, 50 + (right_panel_count*30) + ((_right_panel_scroll_value - 1)*30 * movie_count), 25, 25), "X")) {
									sprite_id_list.Remove(sprite_ids.ToString());
									
									if(sprite_id_list.Count <= 0) {
										removeResponseObject(_response_object);
										action = "";
										if(response_list.Count <= 0) {										
											removeEvent(_event_id);
											
											_object_propert_popup_name = "";
											SCREEN_ID = EVENT_LIST_MENU;
											_left_panel_scroll_value = 1;
											_right_panel_scroll_value = 1;
										}
										else {
											_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
											SCREEN_ID = RESPONSE_LIST_MENU;
											_left_panel_scroll_value = 1;
											_right_panel_scroll_value = 1;
										}
										
									}
									else {
										action = "";
										for(int j = 0; j < sprite_id_list.Count; j++) {
											if(action == "") {
												action =  sprite_id_list[j]; 	
											}
											else {
												action = action + "," + sprite_id_list[j];
											}
										}
										
										_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
										response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
										setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
										action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									}
								}
								if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50 + right_panel_count*30 + ((_right_panel_scroll_value - 1)*30 * movie_count), 300, 25), sprite.name + "-" + sprite.getDepth())) {

								}
								right_panel_count++;
							}
							else {	
								if(GUI.Button(new Rect(5, 50 + (left_panel_count*30) + ((_left_panel_scroll_value - 1)*30 * movie_count), 300, 25), sprite.name + "-" + sprite.getDepth())) {
									if(action == "") {
										action = sprite_ids.ToString();
									}
									else {
										action = action + "," + sprite_ids.ToString();
									}
									
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
									response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								left_panel_count++;
							}
						}
					}
		            else if ((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.STOP_VIDEO)
                    {
                        // Same handling as the play video page, with rows labelled by name only.
                        string[] arr = action.Split(',');
                        List<string> sprite_id_list = new List<string>();
                        foreach (string str in arr) {
                            sprite_id_list.Add(str);
                        }
                        uint right_panel_count = 0;
                        int movie_count = _sprite_manager.getMovieObjectList().Values.Count;
                        foreach (GameObject sprite_object in _sprite_manager.getMovieObjectList().Values)
                        {
                            Sprite sprite = sprite_object.GetComponent<Sprite>();

                            uint sprite_ids = sprite._id;
                            if (sprite_id_list.Contains(sprite_ids.ToString()))
                            {
                                if (GUI.Button(new Rect(_object_property_popup_rect.width - 60, 50 + (right_panel_count * 30) + ((_right_panel_scroll_value - 1) * 30 * movie_count), 25, 25), "X"))
                                {
                                    sprite_id_list.Remove(sprite_ids.ToString());

                                    if (sprite_id_list.Count <= 0)
                                    {
                                        removeResponseObject(_response_object);
                                        action = "";
                                        if (response_list.Count <= 0)
                                        {
                                            removeEvent(_event_id);

                                            _object_propert_popup_name = "";
                                            SCREEN_ID = EVENT_LIST_MENU;
                                            _left_panel_scroll_value = 1;
                                            _right_panel_scroll_value = 1;
                                        }
                                        else
                                        {
                                            _object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
                                            SCREEN_ID = RESPONSE_LIST_MENU;
                                            _left_panel_scroll_value = 1;
                                            _right_panel_scroll_value = 1;
                                        }

                                    }
                                    else
                                    {
                                        action = "";
                                        for (int j = 0; j < sprite_id_list.Count; j++)
                                        {
                                            if (action == "")
                                            {
                                                action = sprite_id_list[j];
                                            }
                                            else
                                            {
                                                action = action + "," + sprite_id_list[j];
                                            }
                                        }

                                        _hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
                                        response_list = getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
                                        setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
                                        action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
                                    }
                                }
								
                                if (GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50 + right_panel_count * 30 + ((_right_panel_scroll_value - 1) * 30 * movie_count), 300, 25), sprite.name))
                                {

                                }
                                right_panel_count++;
                            }
                            else
                            {
                                if (GUI.Button(new Rect(5, 50 + (left_panel_count * 30) + ((_left_panel_scroll_value - 1) * 30 * movie_count), 300, 25), sprite.name))
                                {
                                    if (action == "")
                                    {
                                        action = sprite_ids.ToString();
                                    }
                                    else
                                    {
                                        action = action + "," + sprite_ids.ToString();
                                    }

                                    _hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
                                    response_list = getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
                                    setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
                                    action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
                                }
                                left_panel_count++;
                            }
                        }

					}
		            else if ((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.PLAY_SOUND)
                    {
                        // The action is file,mode, where mode is ONE_SHOT or LOOP, such as
                        // door,ONE_SHOT. A non-empty action needs the comma, because the mode is
                        // read from position 1. With no action, sound_file_name stays null and
                        // every file goes on the left.
                        string[] sound_action = null;
                        string sound_file_name = null;
                        string sound_loop_condition = null;
                        if (action != "")
                        {
                            sound_action = action.Split(',');
                            sound_file_name = sound_action[0];
                            sound_loop_condition = sound_action[1];
                        }
                        
                        foreach (string sound_file in _sound_list)
        				{
        				    if (sound_file == sound_file_name) 
        				    {
                                if (GUI.Button(new Rect(_object_property_popup_rect.width - 60, 50 , 25, 25), "X"))
                                {
                                    removeResponseObject(_response_object);
                                    action = "";
                                    if (response_list.Count <= 0)
                                    {
                                        removeEvent(_event_id);

                                        _object_propert_popup_name = "";
                                        SCREEN_ID = EVENT_LIST_MENU;
                                        _left_panel_scroll_value = 1;
                                        _right_panel_scroll_value = 1;
                                    }
                                    else
                                    {
                                        _object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
                                        SCREEN_ID = RESPONSE_LIST_MENU;
                                        _left_panel_scroll_value = 1;
                                        _right_panel_scroll_value = 1;
                                    }

                                }
                                
                                if (GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50, 150, 25), sound_file))
                                {
                                }   
                                // The mode button switches ONE_SHOT to LOOP and any other text to
                                // ONE_SHOT. The new pair is saved and read back into action.
                                if (GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 155, 50, 80, 25), sound_loop_condition))
                                {
                                    if (sound_loop_condition == "ONE_SHOT")
                                    {
                                        sound_loop_condition = "LOOP";
                                    }
                                    else
                                    {
                                        sound_loop_condition = "ONE_SHOT";
                                    }
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, sound_file + "," + sound_loop_condition);
									response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
                                    action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
                                }
							}
							else
							{
								if (GUI.Button(new Rect(5, 50 + left_panel_count * 30 + ((_left_panel_scroll_value - 1) * 30 * _sound_list.Count), 300, 25), sound_file))
								{                                    
								    // A first pick always starts as ONE_SHOT.
								    _hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, sound_file+",ONE_SHOT");
									response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);						
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
                                }
                                left_panel_count++;
							}
        				}
					}
                    else if ((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.STOP_SOUND)
                    {
                        // The action is a single sound file name with no mode part. The background
                        // sound page below uses the same form.
                        string sound_file_name = null;
                        if (action != "")
                        {
                            sound_file_name = action;
                        }
                        
                        foreach (string sound_file in _sound_list)
        				{
        				    if (sound_file == sound_file_name) 
        				    {
                                if (GUI.Button(new Rect(_object_property_popup_rect.width - 60, 50 , 25, 25), "X"))
                                {
                                    removeResponseObject(_response_object);
                                    action = "";
                                    if (response_list.Count <= 0)
                                    {
                                        removeEvent(_event_id);

                                        _object_propert_popup_name = "";
                                        SCREEN_ID = EVENT_LIST_MENU;
                                        _left_panel_scroll_value = 1;
                                        _right_panel_scroll_value = 1;
                                    }
                                    else
                                    {
                                        _object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
                                        SCREEN_ID = RESPONSE_LIST_MENU;
                                        _left_panel_scroll_value = 1;
                                        _right_panel_scroll_value = 1;
                                    }

                                }
                                
                                if (GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50, 300, 25), sound_file))
                                {
                                }   
							}
							else
							{
								if (GUI.Button(new Rect(5, 50 + left_panel_count * 30 + ((_left_panel_scroll_value - 1) * 30 * _sound_list.Count), 300, 25), sound_file))
								{                                    
								    _hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, sound_file);
									response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);						
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
                                }
                                left_panel_count++;
							}
        				}
					}
                    else if ((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.CHNGE_BG_SOUND)
                    {
                        string sound_file_name = null;
                        if (action != "")
                        {
                            sound_file_name = action;
                        }
                        
                        foreach (string sound_file in _sound_list)
        				{
        				    if (sound_file == sound_file_name) 
        				    {
                                if (GUI.Button(new Rect(_object_property_popup_rect.width - 60, 50 , 25, 25), "X"))
                                {
                                    removeResponseObject(_response_object);
                                    action = "";
                                    if (response_list.Count <= 0)
                                    {
                                        removeEvent(_event_id);

                                        _object_propert_popup_name = "";
                                        SCREEN_ID = EVENT_LIST_MENU;
                                        _left_panel_scroll_value = 1;
                                        _right_panel_scroll_value = 1;
                                    }
                                    else
                                    {
                                        _object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
                                        SCREEN_ID = RESPONSE_LIST_MENU;
                                        _left_panel_scroll_value = 1;
                                        _right_panel_scroll_value = 1;
                                    }

                                }
                                
                                if (GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50, 150, 25), sound_file))
                                {
                                }
							}
							else
							{
								if (GUI.Button(new Rect(5, 50 + left_panel_count * 30 + ((_left_panel_scroll_value - 1) * 30 * _sound_list.Count), 300, 25), sound_file))
								{                                    
								    _hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, sound_file);
									response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);						
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
                                }
                                left_panel_count++;
							}
        				}
					}
        			else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.PLAY_CUSTOM_ANIMATION) {
						// Comma list of sprite ids taken from the keys of the animation editor's
						// animation list. Each key is turned into its Sprite through
						// getSpriteById.
						string[] arr = action.Split(',');
						List<string> game_object_id_list = new List<string>();
						foreach(string str in arr) {
							game_object_id_list.Add(str);
						}
						uint right_panel_count = 0;
						int movie_count = _sprite_manager.getMovieObjectList().Values.Count;
						foreach(uint id in _animation_editor.animation_list.Keys) {
							Sprite sprite = _sprite_manager.getSpriteById(id).GetComponent<Sprite>();
							
							uint sprite_ids = sprite._id;
							if(game_object_id_list.Contains(sprite_ids.ToString())) {
								if(GUI.Button(new Rect(_object_property_popup_rect.width-60, 50 + (right_panel_count*30) + ((_right_panel_scroll_value - 1)*30 * movie_count), 25, 25), "X")) {
									game_object_id_list.Remove(sprite_ids.ToString());
									
									if(game_object_id_list.Count <= 0) {
										removeResponseObject(_response_object);
										action = "";
										if(response_list.Count <= 0) {										
											removeEvent(_event_id);
											
											_object_propert_popup_name = "";
											SCREEN_ID = EVENT_LIST_MENU;
											_left_panel_scroll_value = 1;
											_right_panel_scroll_value = 1;
										}
										else {
											_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
											SCREEN_ID = RESPONSE_LIST_MENU;
											_left_panel_scroll_value = 1;
											_right_panel_scroll_value = 1;
										}
										
									}
									else {
										action = "";
										for(int j = 0; j < game_object_id_list.Count; j++) {
											if(action == "") {
												action =  game_object_id_list[j]; 	
											}
											else {
												action = action + "," + game_object_id_list[j];
											}
										}
										
										_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
										response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
										setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
										action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									}
								}
								if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50 + right_panel_count*30 + ((_right_panel_scroll_value - 1)*30 * movie_count), 300, 25), sprite.name)) {

								}
								right_panel_count++;
							}
							else {	
								if(GUI.Button(new Rect(5, 50 + (left_panel_count*30) + ((_left_panel_scroll_value - 1)*30 * movie_count), 300, 25), sprite.name)) {
									if(action == "") {
										action = sprite_ids.ToString();
									}
									else {
										action = action + "," + sprite_ids.ToString();
									}
									
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
									response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								left_panel_count++;
							}
						}
						
					}
                    // A separate if, not part of the else chain above, for COIN_FOUND. Its action
                    // is one coin id, and clicking the chosen coin on the right removes it.
                    if ((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.COIN_FOUND)
                    {

                        foreach (Coin coin in _copper_plate.coin_list)
                        {
                            if (action == coin._id.ToString())
                            {
                                if (GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50, 300, 25), coin._name))
                                {
                                    removeResponseObject(_response_object);
                                    action = "";
                                    if (response_list.Count <= 0)
                                    {
                                        removeEvent(_event_id);

                                        _object_propert_popup_name = "";
                                        SCREEN_ID = EVENT_LIST_MENU;
                                        _left_panel_scroll_value = 1;
                                        _right_panel_scroll_value = 1;
                                    }
                                    else
                                    {
                                        _object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
                                        SCREEN_ID = RESPONSE_LIST_MENU;
                                        _left_panel_scroll_value = 1;
                                        _right_panel_scroll_value = 1;
                                    }
                                }
                            }
                            else
                            {
                                if (GUI.Button(new Rect(5, 50 + left_panel_count * 30 + ((_left_panel_scroll_value - 1) * 30 * _copper_plate.coin_list.Count), 300, 25), coin._name))
                                {
                                    _hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, coin._id.ToString());
                                    response_list = getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
                                    setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);

                                    action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
                                }
                                left_panel_count++;
                            }
                        }
                    }
                    // The action is the flag True. When it is unset, a True button on the left
                    // adds it. When it is set, the True button on the right removes the response;
                    // there is no separate X. LOAD_GAME, HIDE_HUD and QUICK_LOAD use the same
                    // layout.
                    if ((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.SAVE_GAME)
                    {

                            if (action == "True")
                            {
                                if (GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50, 300, 25), "True"))
                                {
                                    removeResponseObject(_response_object);
                                    action = "";
                                    if (response_list.Count <= 0)
                                    {
                                        removeEvent(_event_id);

                                        _object_propert_popup_name = "";
                                        SCREEN_ID = EVENT_LIST_MENU;
                                        _left_panel_scroll_value = 1;
                                        _right_panel_scroll_value = 1;
                                    }
                                    else
                                    {
                                        _object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
                                        SCREEN_ID = RESPONSE_LIST_MENU;
                                        _left_panel_scroll_value = 1;
                                        _right_panel_scroll_value = 1;
                                    }
                                }
                            }
                            else
                            {
                                if (GUI.Button(new Rect(5, 50 + left_panel_count * 30 + ((_left_panel_scroll_value - 1) * 30 * _copper_plate.coin_list.Count), 300, 25), "True"))
                                {
                                    _hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, "True");
                                    response_list = getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
                                    setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);

                                    action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
                                }
                                left_panel_count++;
                            }
                    }
                    if ((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.LOAD_GAME)
                    {

                            if (action == "True")
                            {
                                if (GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50, 300, 25), "True"))
                                {
                                    removeResponseObject(_response_object);
                                    action = "";
                                    if (response_list.Count <= 0)
                                    {
                                        removeEvent(_event_id);

                                        _object_propert_popup_name = "";
                                        SCREEN_ID = EVENT_LIST_MENU;
                                        _left_panel_scroll_value = 1;
                                        _right_panel_scroll_value = 1;
                                    }
                                    else
                                    {
                                        _object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
                                        SCREEN_ID = RESPONSE_LIST_MENU;
                                        _left_panel_scroll_value = 1;
                                        _right_panel_scroll_value = 1;
                                    }
                                }
                            }
                            else
                            {
                                if (GUI.Button(new Rect(5, 50 + left_panel_count * 30 + ((_left_panel_scroll_value - 1) * 30 * _copper_plate.coin_list.Count), 300, 25), "True"))
                                {
                                    _hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, "True");
                                    response_list = getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
                                    setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);

                                    action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
                                }
                                left_panel_count++;
                            }
                    }                    
                    // Runs for HIDE_HUD. It uses the same
                    // "True" flag layout as the blocks above.
                    if ((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.HIDE_HUD)
                    {

                        if (action == "True")
                        {
                            if (GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50, 300, 25), "True"))
                            {
                                removeResponseObject(_response_object);
                                action = "";
                                if (response_list.Count <= 0)
                                {
                                    removeEvent(_event_id);

                                    _object_propert_popup_name = "";
                                    SCREEN_ID = EVENT_LIST_MENU;
                                    _left_panel_scroll_value = 1;
                                    _right_panel_scroll_value = 1;
                                }
                                else
                                {
                                    _object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
                                    SCREEN_ID = RESPONSE_LIST_MENU;
                                    _left_panel_scroll_value = 1;
                                    _right_panel_scroll_value = 1;
                                }
                            }
                        }
                        else
                        {
                            if (GUI.Button(new Rect(5, 50 + left_panel_count * 30 + ((_left_panel_scroll_value - 1) * 30 * _copper_plate.coin_list.Count), 300, 25), "True"))
                            {
                                _hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, "True");
                                response_list = getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
                                setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);

                                action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
                            }
                            left_panel_count++;
                        }
                    }
					else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.ADD_INFO_TO_JOURNAL)
					{
						
						// This branch is the else of the HIDE_HUD test, and the LOAD_MINI_GAME
						// test below starts a new chain. Each block still tests _response_id for
						// its own response. The action here is one journal page id, and an empty
						// action leaves id at 0 for the comparison.
						uint id = 0;
						if(action != "")
						{
						    // uint.Parse throws on text that is not a whole number, so a saved
						    // action here must hold digits only.
						    id = uint.Parse(action);
						}

						foreach (JournalPage journal_page in _journal_page_list)
						{
						    if (journal_page._page_id == id)
						    {
                                if (GUI.Button(new Rect(_object_property_popup_rect.width - 60, 50, 25, 25), "X"))
                                {
                                    removeResponseObject(_response_object);
                                    action = "";
                                    if (response_list.Count <= 0)
                                    {
                                        removeEvent(_event_id);

                                        _object_propert_popup_name = "";
                                        SCREEN_ID = EVENT_LIST_MENU;
                                        _left_panel_scroll_value = 1;
                                        _right_panel_scroll_value = 1;
                                    }
                                    else
                                    {
                                        _object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
                                        SCREEN_ID = RESPONSE_LIST_MENU;
                                        _left_panel_scroll_value = 1;
                                        _right_panel_scroll_value = 1;
                                    }
                                }
                                if (GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50, 300, 25), journal_page._page_name))
                                {
                                }
						    }
						    else
						    {
                                if (GUI.Button(new Rect(5, 50 + left_panel_count * 30 + ((_left_panel_scroll_value - 1) * 30 * _sound_list.Count), 300, 25), journal_page._page_name))
                                {
                                    _hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, journal_page._page_id.ToString());
                                    response_list = getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
                                    setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);

                                    action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
                                }
                                left_panel_count++;						        
						    }
						}
					}
					// The action is one mini game id from the reader's list. Adding calls
					// addMinigameToScene before saving, and removing calls
					// removeMinigameFromScene, so the manager's scene games and the config change
					// together.
					if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.LOAD_MINI_GAME)
					{					
						foreach(MiniGame mini_game in _mini_game_list)
						{
							if(action == mini_game.id.ToString())
							{
								if(GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50, 300, 25), mini_game.name))
								{
									_mini_game_manager.removeMinigameFromScene(mini_game.id);
									removeResponseObject(_response_object);
									action = "";
									if (response_list.Count <= 0)
									{
										removeEvent(_event_id);
										_object_propert_popup_name = "";
										SCREEN_ID = EVENT_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
									}
									else
                                    {
										_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
										SCREEN_ID = RESPONSE_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
                                    }
								}
							}
							else
							{			
								if(GUI.Button(new Rect(5, 50 + left_panel_count * 30 + ((_left_panel_scroll_value - 1) * 30 * _mini_game_list.Count), 300, 25), mini_game.name))
								{
									_mini_game_manager.addMinigameToScene(mini_game.id);
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, mini_game.id.ToString());
									response_list = getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								left_panel_count++;
							}
						}
					}
					else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.SHOW_HINT)
					{
						// GUI.skin is shared by all later drawing. The left alignment set for the
						// hint rows is set back to centred after the loop, so later buttons are
						// not affected.
						GUI.skin.button.alignment = TextAnchor.MiddleLeft;
						foreach(HintStruct hint in _hint_list)
						{
							if(action == hint._id.ToString())
							{
								if(GUI.Button(new Rect(_object_property_popup_rect.width - 60, 50, 25, 25), "X"))
								{
									removeResponseObject(_response_object);
									action = "";
									if (response_list.Count <= 0)
									{
										removeEvent(_event_id);
										_object_propert_popup_name = "";
										SCREEN_ID = EVENT_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
									}
									else
                                    {
										_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
										SCREEN_ID = RESPONSE_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
                                    }
								}
								// The chosen hint is shown as its id and text joined by ->. The
								// action itself saves only the id string.
								if(GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50, 300, 25), hint._id + "->" + hint._hint))
								{
								}
							}
							else
							{
      
								if(GUI.Button(new Rect(5, 50 + left_panel_count * 30 + ((_left_panel_scroll_value - 1) * 30 * _hint_list.Count), 300, 25), hint._id + "->" + hint._hint, GUI.skin.button))
								{
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, hint._id.ToString());
									response_list = getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								left_panel_count++;
							}
						}
						GUI.skin.button.alignment = TextAnchor.MiddleCenter;
					}
					else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.SHOW_TUTORIAL_SCREEN)
					{
					    // Single value: a tutorial screen id string. The same layout is used for
					    // closing a tutorial screen below.
					    foreach(string tutorial_screen_id in _tutorial_screen_list)
					    {
					        if (tutorial_screen_id == action)
					        {
								if(GUI.Button(new Rect(_object_property_popup_rect.width - 60, 50, 25, 25), "X"))
								{
									removeResponseObject(_response_object);
									action = "";
									if (response_list.Count <= 0)
									{
										removeEvent(_event_id);
										_object_propert_popup_name = "";
										SCREEN_ID = EVENT_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
									}
									else
                                    {
										_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
										SCREEN_ID = RESPONSE_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
                                    }
								}
								if(GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50, 300, 25), tutorial_screen_id))
								{
								}
					        }
					        else 
					        {
					            if (GUI.Button(new Rect(5, 50 + left_panel_count * 30 + ((_left_panel_scroll_value - 1) * 30 * _tutorial_screen_list.Count), 300, 25), tutorial_screen_id))
								{
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, tutorial_screen_id);
									response_list = getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								left_panel_count++;					            
					        }
					    }
					}
					else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.CLOSE_TUTORIAL_SCREEN)
					{
					    foreach(string tutorial_screen_id in _tutorial_screen_list)
					    {
					        if (tutorial_screen_id == action)
					        {
								if(GUI.Button(new Rect(_object_property_popup_rect.width - 60, 50, 25, 25), "X"))
								{
									removeResponseObject(_response_object);
									action = "";
									if (response_list.Count <= 0)
									{
										removeEvent(_event_id);
										_object_propert_popup_name = "";
										SCREEN_ID = EVENT_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
									}
									else
                                    {
										_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
										SCREEN_ID = RESPONSE_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
                                    }
								}
								if(GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50, 300, 25), tutorial_screen_id))
								{
								}
					        }
					        else 
					        {
					            if (GUI.Button(new Rect(5, 50 + left_panel_count * 30 + ((_left_panel_scroll_value - 1) * 30 * _tutorial_screen_list.Count), 300, 25), tutorial_screen_id))
								{
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, tutorial_screen_id);
									response_list = getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								left_panel_count++;					            
					        }
					    }
					}
					else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.SHOW_VOICE_OVER_TEXT)
					{
					    // The action is one voice-over id as a string. Rows show the voice-over
					    // text. The close voice-over page below uses the same form.
					    foreach(VoiceOverTextStruct voice_over_text_struct in _voice_over_list)
					    {
					        if (voice_over_text_struct.id.ToString() == action)
					        {
								if(GUI.Button(new Rect(_object_property_popup_rect.width - 60, 50, 25, 25), "X"))
								{
									removeResponseObject(_response_object);
									action = "";
									if (response_list.Count <= 0)
									{
										removeEvent(_event_id);
										_object_propert_popup_name = "";
										SCREEN_ID = EVENT_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
									}
									else
                                    {
										_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
										SCREEN_ID = RESPONSE_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
                                    }
								}
								if(GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50, 300, 25), voice_over_text_struct._voice_over_text))
								{
								}
					        }
					        else 
					        {
					            if (GUI.Button(new Rect(5, 50 + left_panel_count * 30 + ((_left_panel_scroll_value - 1) * 30 * _voice_over_list.Count), 300, 25), voice_over_text_struct._voice_over_text))
								{
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, voice_over_text_struct.id.ToString());
									response_list = getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								left_panel_count++;					            
					        }
					    }
					}
					else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.CLOSE_VOICE_OVER_TEXT)
					{
					    foreach(VoiceOverTextStruct voice_over_text_struct in _voice_over_list)
					    {
					        if (voice_over_text_struct.id.ToString() == action)
					        {
								if(GUI.Button(new Rect(_object_property_popup_rect.width - 60, 50, 25, 25), "X"))
								{
									removeResponseObject(_response_object);
									action = "";
									if (response_list.Count <= 0)
									{
										removeEvent(_event_id);
										_object_propert_popup_name = "";
										SCREEN_ID = EVENT_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
									}
									else
                                    {
										_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
										SCREEN_ID = RESPONSE_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
                                    }
								}
								if(GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50, 300, 25), voice_over_text_struct._voice_over_text))
								{
								}
					        }
					        else 
					        {
					            if (GUI.Button(new Rect(5, 50 + left_panel_count * 30 + ((_left_panel_scroll_value - 1) * 30 * _voice_over_list.Count), 300, 25), voice_over_text_struct._voice_over_text))
								{
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, voice_over_text_struct.id.ToString());
									response_list = getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								left_panel_count++;					            
					        }
					    }
					}		
                    else if ((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.QUICK_LOAD)
                    {
                            // Same True flag layout as the save and load game pages.
                            if (action == "True")
                            {
                                if (GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50, 300, 25), "True"))
                                {
                                    removeResponseObject(_response_object);
                                    action = "";
                                    if (response_list.Count <= 0)
                                    {
                                        removeEvent(_event_id);

                                        _object_propert_popup_name = "";
                                        SCREEN_ID = EVENT_LIST_MENU;
                                        _left_panel_scroll_value = 1;
                                        _right_panel_scroll_value = 1;
                                    }
                                    else
                                    {
                                        _object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
                                        SCREEN_ID = RESPONSE_LIST_MENU;
                                        _left_panel_scroll_value = 1;
                                        _right_panel_scroll_value = 1;
                                    }
                                }
                            }
                            else
                            {
                                if (GUI.Button(new Rect(5, 50 + left_panel_count * 30 + ((_left_panel_scroll_value - 1) * 30 * _copper_plate.coin_list.Count), 300, 25), "True"))
                                {
                                    _hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, "True");
                                    response_list = getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
                                    setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
                                    action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
                                }
                                left_panel_count++;

                            }
                    }
		            else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.CHANGE_TEXTURE)
					{
						// The action holds sprite id and texture name pairs over every sprite from
						// getSpriteList, such as 6,img_btn_ok_up. A new pick starts with the first
						// name in _change_texture_list.
						Dictionary<uint, GameObject> sprite_list = _sprite_manager.getSpriteList();
						string[] arr = action.Split(',');
						List<string> sprite_id_list = new List<string>();
						List<string> change_texture_list = new List<string>();

                        for (int j = 0; j < arr.Length; j++)
                        {
                            if (j % 2 == 0)
                            {
                                sprite_id_list.Add(arr[j]);
                            }
                            else
                            {
                                change_texture_list.Add(arr[j]);
                            }
                        }
						
						uint right_panel_count = 0;
						foreach(GameObject sprite_object in sprite_list.Values) {
							Sprite sprite = sprite_object.GetComponent<Sprite>();	
						
							uint sprite_ids = sprite._id;
							if(sprite_id_list.Contains(sprite_ids.ToString())) {
								if(GUI.Button(new Rect(_object_property_popup_rect.width-60, 50 + (right_panel_count*30) + ((_right_panel_scroll_value - 1)*30 * sprite_list.Values.Count), 25, 25), "X")) {
                                    int pos_to_remove = sprite_id_list.IndexOf(sprite_ids.ToString());
                                    sprite_id_list.RemoveAt(pos_to_remove);
                                    change_texture_list.RemoveAt(pos_to_remove);

									if(sprite_id_list.Count <= 0) {
										removeResponseObject(_response_object);
										action = "";
										if(response_list.Count <= 0) {										
											removeEvent(_event_id);
											
											_object_propert_popup_name = "";
											SCREEN_ID = EVENT_LIST_MENU;
											_left_panel_scroll_value = 1;
											_right_panel_scroll_value = 1;
										}
										else {
											_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
											SCREEN_ID = RESPONSE_LIST_MENU;
											_left_panel_scroll_value = 1;
											_right_panel_scroll_value = 1;
										}
										
									}
									else {
										action = "";
										for(int j = 0; j < sprite_id_list.Count; j++) {
											if(action == "") {
												action =  sprite_id_list[j] + "," + change_texture_list[j]; 	
											}
											else {
												action = action + "," + sprite_id_list[j] + "," + change_texture_list[j];
											}
										}
										
										_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
										response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
										setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
										action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									}
								}
								if(GUI.Button(new Rect(_object_property_popup_rect.width/2 + 5, 50 + right_panel_count*30 + ((_right_panel_scroll_value - 1)*30 * sprite_list.Values.Count), 150, 25), sprite._name + "-" + sprite.getDepth())) {

								}

                                string change_texture_string = change_texture_list[sprite_id_list.IndexOf(sprite_ids.ToString())];
                                if (GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 155, 50 + right_panel_count * 30 + ((_right_panel_scroll_value - 1) * 30 * sprite_list.Values.Count), 150, 25), change_texture_string))
                                {
                                    // IndexOf gives 3 for img_btn_ok_up, the last of four names,
                                    // so 4 is past the end and wraps to 0, img_btn_close_over. A
                                    // name not in the list gives -1, which also becomes 0.
                                    int index_value = _change_texture_list.IndexOf(change_texture_string);
                                    ++index_value;
                                    if(index_value > _change_texture_list.Count - 1)
                                    {
                                        index_value = 0;
                                    }
									change_texture_list[sprite_id_list.IndexOf(sprite_ids.ToString())] = _change_texture_list[index_value];
									action = "";
									for (int j = 0; j < sprite_id_list.Count; j++) {
										if (action == "") {
											action = sprite_id_list[j] + "," + change_texture_list[j]; 	
										}
										else {
											action = action + "," + sprite_id_list[j] + "," + change_texture_list[j];
										}
									}
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
									response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								right_panel_count++;
							}
							else {	
								if(GUI.Button(new Rect(5, 50 + (left_panel_count*30) + ((_left_panel_scroll_value - 1)*30 * sprite_list.Values.Count), 300, 25), sprite._name + "-" + sprite.getDepth())) {
									if(action == "") {
										action = sprite_ids.ToString() + "," + _change_texture_list[0];
									}
									else {
										action = action + "," + sprite_ids.ToString() + "," + _change_texture_list[0];
									}
									
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, action);
									response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);
								}
								left_panel_count++;
							}
						}
					}
					else if((GameConstants.RESPONSE_ID)_response_id == GameConstants.RESPONSE_ID.SHOW_SCENE_NAME)
					{
						// The action is one scene name id as a string, taken from the list read in
						// Start.
						foreach(SceneNameStruct scene_name in _scene_name_list) {
							if(scene_name._id.ToString() == action) {
								if(GUI.Button(new Rect(_object_property_popup_rect.width - 60, 50, 25, 25), "X")) {
									removeResponseObject(_response_object);
									action = "";
									if(response_list.Count <= 0) {										
										removeEvent(_event_id);
										
										_object_propert_popup_name = "";
										SCREEN_ID = EVENT_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
									}
									else {
										_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
										SCREEN_ID = RESPONSE_LIST_MENU;
										_left_panel_scroll_value = 1;
										_right_panel_scroll_value = 1;
									}
								}
								if(GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50, 300, 25), scene_name._scene_name)) {
								}
							}
							else {
								if(GUI.Button(new Rect(5, 50 + left_panel_count * 30 + ((_left_panel_scroll_value-1)*30 * _scene_name_list.Count), 300, 25), scene_name._scene_name)) {
									_hidden_object_config.addNewEvent((GameConstants.EVENT_ID)_event_id, (GameConstants.RESPONSE_ID)_response_id, _pause_time, scene_name._id.ToString());
									response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
									setResponseObject(response_list, (GameConstants.RESPONSE_ID)_response_id, _pause_time);								
									action = GetAction(response_list, (GameConstants.RESPONSE_ID)_response_id , _pause_time);
								}
								left_panel_count++;
							}	
						}
					}
					
					// Back to the response page, with the title restored, including the pause time
					// for MOVIE_PAUSE.
					if(GUI.Button(new Rect(0,0,50,25), "<--")) {
					    if ((GameConstants.EVENT_ID)_event_id == GameConstants.EVENT_ID.MOVIE_PAUSE)
					    {
						    _object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id) + "/" + _pause_time;
                        }
					    else
					    {
						    _object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id);
					    }
						SCREEN_ID = RESPONSE_LIST_MENU;
						_left_panel_scroll_value = 1;
						_right_panel_scroll_value = 1;
					}
					break;
				}
		        // Lists the MOVIE_PAUSE pause times on the right. Picking one sets _pause_time,
		        // loads only the responses saved at that time, and opens the response page. Its X
		        // removes every response at that time.
		        case PAUSE_TIME_MENU :
		        {
					GUI.Box(new Rect(5, 25, _object_property_popup_rect.width/2 - 5, _object_property_popup_rect.height - 30), "PAUSE TIMES");
					GUI.Box(new Rect(_object_property_popup_rect.width/2 + 5, 25, _object_property_popup_rect.width/2 - 10, _object_property_popup_rect.height - 30), "ADDED PAUSE TIMES");
				    
				    uint right_panel_count = 0;
				    
					foreach(uint pause_time in _pause_time_list)
					{
						if(GUI.Button(new Rect(_object_property_popup_rect.width / 2 + 5, 50 + (right_panel_count*30) + ((_right_panel_scroll_value - 1) * 30 * Enum.GetValues(typeof(GameConstants.EVENT_ID)).Length), 300, 25), pause_time.ToString()))
						{
					        _pause_time = pause_time;
                            // If MOVIE_PAUSE is not in the config yet, response_list stays null,
                            // and the response page treats every response as unsaved.
                            if (_hidden_object_config._event_reponse_list.ContainsKey((GameConstants.EVENT_ID)_event_id))
                            {
						        response_list =  getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);
                            }
                            else
                            {
                                response_list = null;
                            }
							_object_propert_popup_name = Enum.GetName(typeof(GameConstants.EVENT_ID), _event_id) + "/" + pause_time;
							SCREEN_ID = RESPONSE_LIST_MENU;
							_left_panel_scroll_value = 1;
							_right_panel_scroll_value = 1;
						}
						if(GUI.Button(new Rect(_object_property_popup_rect.width - 60, 50 + (right_panel_count*30) + ((_right_panel_scroll_value - 1)*30 * Enum.GetValues(typeof(GameConstants.EVENT_ID)).Length), 25, 25), "X"))
						{
							// removeResponsesAtTime drops the time from the list this loop walks, so
							// the loop ends here; the rest of the list is drawn again next frame.
							removeResponsesAtTime(pause_time);
							break;
						}
						
						right_panel_count++;
					}
					
					// TryParse writes 0 when the text is not a whole number, so typing letters
					// resets the field to 0.
					uint.TryParse(GUI.TextField(new Rect(10, 50, 40, 25), pause_time_in_text_field.ToString()), out pause_time_in_text_field);
					if(GUI.Button(new Rect(60, 50, 300, 25), "Add Pause Time"))
					{
                        // 0 is refused, matching setPauseTimes, which skips time 0. Duplicates are
                        // refused too, so 5 added twice is listed once.
                        if (pause_time_in_text_field != 0 && !_pause_time_list.Contains(pause_time_in_text_field))
                        {
    					    _pause_time_list.Add(pause_time_in_text_field);
                        }
					}
					
					if(GUI.Button(new Rect(0,0,50,25), "<--")) {
						_object_propert_popup_name = "";
						SCREEN_ID = EVENT_LIST_MENU;
						_left_panel_scroll_value = 1;
						_right_panel_scroll_value = 1;
					}					
                    break;
		        }
		
				// Picking a scene file reads every object in it into _all_objects_in_scene_list
				// and opens the TOGGLE_VISIBILITY action page on those objects. This list starts
				// at y 30, not 50 as on the other pages.
				case SCENE_LIST_SCREEN :
				{
					for(uint i = 0; i < _saved_scene_list.Length; i++) {
						if(GUI.Button(new Rect(5, 30  + (i*30) + ((_left_panel_scroll_value-1)*30 * (_saved_scene_list.Length)), 300, 25), _saved_scene_list[i])) {
							string selected_scene_name = _saved_scene_list[(int)i];
							_all_objects_in_scene_list = _scene_info_xml_reader.getAllObjectsFromScene(selected_scene_name);
							SCREEN_ID = ACTION_LIST_MENU;
						}
					}
					if(GUI.Button(new Rect(0,0,50,25), "<--")) {
						// Back returns to the response page without changing the response already
						// chosen.
						SCREEN_ID = RESPONSE_LIST_MENU;
					}
					break;
				}
		}
		
		// Called last in the window function, so the controls drawn above get their clicks first
		// and dragging elsewhere in the window moves it.
		GUI.DragWindow();

	}
	
	
	/// <summary>
	/// Returns whether any entry has this response id and, as a side effect, stores the first such
	/// entry in _response_object. A null list gives false and leaves _response_object alone. The
	/// pause time is not checked, so callers pass a list already cut to one time.
	/// </summary>
	private bool containsResponse(List<ResponseObject> response_list, GameConstants.RESPONSE_ID response_id) {
		if(response_list == null) {
			return false;
		}
		foreach(ResponseObject response_object in response_list) {
			if(response_id == response_object.id) {
				_response_object = response_object;
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Reads the saved action of a response. For MOVIE_PAUSE the entry must also match the pause
	/// time; otherwise the first entry with the id wins. Returns null when nothing matches, unlike
	/// the empty string the pages use for no choice.
	/// </summary>
	private string GetAction(List<ResponseObject> response_list, GameConstants.RESPONSE_ID response_id, uint pause_time) {
	    if ((GameConstants.EVENT_ID)_event_id == GameConstants.EVENT_ID.MOVIE_PAUSE)
	    {
    		foreach(ResponseObject response_object in response_list) {
    	        if(pause_time == response_object.time && response_id == response_object.id) {
    				return response_object.action;
    			}
    		}
	    }
	    else
	    {
    		foreach(ResponseObject response_object in response_list) {
    			if(response_id == response_object.id) {
    				return response_object.action;
    			}
    		}
	    }
		return null;
	}
	
	/// <summary>
	/// Uses the same matching as GetAction but keeps the last match rather than the first. It
	/// leaves _response_object unchanged when nothing matches. foreach over a null list throws, so
	/// callers pass a list they have just reloaded from the config.
	/// </summary>
	private void setResponseObject(List<ResponseObject> response_list, GameConstants.RESPONSE_ID response_id, uint pause_time) {
	    if ((GameConstants.EVENT_ID)_event_id == GameConstants.EVENT_ID.MOVIE_PAUSE)
	    {
    		foreach(ResponseObject response_object in response_list) {
    		    if(pause_time == response_object.time && response_id == response_object.id) {
    				_response_object = response_object;
    			}
    		}
	    }
	    else
	    {
    		foreach(ResponseObject response_object in response_list) {
    			if(response_id == response_object.id) {
    				_response_object = response_object;
    			}
    		}
	    }
	}
	
	/// <summary>
	/// Removes the first entry in the event's full list whose time and id match, so under
	/// MOVIE_PAUSE only the response at that time goes. It works on the config's own list rather
	/// than response_list, because for MOVIE_PAUSE response_list is a filtered copy.
	/// </summary>
	private void removeResponseObject(ResponseObject response_object) {
		List<ResponseObject> event_response_list = new List<ResponseObject>();
		if(_hidden_object_config._event_reponse_list.ContainsKey( (GameConstants.EVENT_ID)_event_id)) {
			event_response_list  = _hidden_object_config._event_reponse_list[(GameConstants.EVENT_ID)_event_id];	
		}
		
		foreach(ResponseObject response_object_in_event in event_response_list) {
			if(response_object_in_event.time == response_object.time && response_object_in_event.id == response_object.id) {
				// The break right after Remove ends the foreach before its enumerator sees the
				// changed list, which would throw on the next step.
				event_response_list.Remove(response_object_in_event);
				break;
			}
		}
		// An event left with no responses is dropped from the config. response_list is reloaded or
		// left empty to match, so the action pages see a count of 0.
		if(event_response_list.Count > 0) {
			_hidden_object_config._event_reponse_list[(GameConstants.EVENT_ID)_event_id] = event_response_list;
			// For MOVIE_PAUSE the reload returns only the entries at _pause_time, which can be
			// empty while other times still hold responses.
			response_list = getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);		
		}
		else  {
			_hidden_object_config._event_reponse_list.Remove((GameConstants.EVENT_ID)_event_id);
			response_list = event_response_list;
		}
	}
	
	/// <summary>
	/// Removes every response at the given pause time from the current event, then drops that time
	/// from _pause_time_list. If the event is left empty, it is removed from the config and
	/// response_list becomes null.
	/// </summary>
	private void removeResponsesAtTime(uint time)
	{
		List<ResponseObject> event_response_list = new List<ResponseObject>();
		if(_hidden_object_config._event_reponse_list.ContainsKey( (GameConstants.EVENT_ID)_event_id)) {
			event_response_list  = _hidden_object_config._event_reponse_list[(GameConstants.EVENT_ID)_event_id];	
		}
		
        for(int i = 0; i < event_response_list.Count; i++)
        {
            if(event_response_list[i].time == time)
            {
                event_response_list.RemoveAt(i);
                // i-- keeps the loop on the same index after RemoveAt shifts the next entry down.
                // With times [5, 5, 9] and time 5, both 5s go and 9 stays.
                i--;
            }
        }	
        
		if(event_response_list.Count > 0) {
			_hidden_object_config._event_reponse_list[(GameConstants.EVENT_ID)_event_id] = event_response_list;
			response_list = getResponseListOfEvent(_hidden_object_config, _event_id, _pause_time);		
		}
		else  {
			_hidden_object_config._event_reponse_list.Remove((GameConstants.EVENT_ID)_event_id);
			response_list = null;
		}
		_pause_time_list.Remove(time);
	}

	/// <summary>
	/// For event 9 the event is removed only when the MOVIE_PAUSE list is empty or already gone.
	/// Other events are removed outright.
	/// </summary>
	private void removeEvent(uint event_id) {
	    if ((GameConstants.EVENT_ID)event_id == GameConstants.EVENT_ID.MOVIE_PAUSE)
	    {
	        if (!_hidden_object_config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.MOVIE_PAUSE) || _hidden_object_config._event_reponse_list[GameConstants.EVENT_ID.MOVIE_PAUSE].Count <= 0 )
	        {
                _hidden_object_config._event_reponse_list.Remove((GameConstants.EVENT_ID)_event_id);	        
	        }
	    }
	    else
	    {
	        _hidden_object_config._event_reponse_list.Remove((GameConstants.EVENT_ID)_event_id);
	    }
	}
	
	/// <summary>
	/// Replaces _pause_time_list with the distinct nonzero times of the event's responses, in the
	/// order first seen. Times [4, 0, 4, 9] give [4, 9]. An event missing from the config gives an
	/// empty list.
	/// </summary>
	private void setPauseTimes(HiddenObjectConfig hidden_object_config, uint event_id)
	{
		_pause_time_list = new List<uint>();
		List<ResponseObject> event_response_list = new List<ResponseObject>();
		if(hidden_object_config._event_reponse_list.ContainsKey((GameConstants.EVENT_ID)event_id)) {
			event_response_list  = hidden_object_config._event_reponse_list[(GameConstants.EVENT_ID)event_id];	
		}
		
		foreach(ResponseObject response_object in event_response_list)
		{
		    if(response_object.time != 0 && !_pause_time_list.Contains(response_object.time))
		    {
		        _pause_time_list.Add(response_object.time);
		    }
		}
		
	}
	
	/// <summary>
	/// Returns the event's list from the config; the indexer needs the event present, which callers
	/// ensure by adding it or checking first. For MOVIE_PAUSE it returns a new list of only the
	/// entries at the given time, so changes to it do not reach the config. For other events it
	/// returns the config's own list. The MOVIE_PAUSE test reads the _event_id field, not the
	/// event_id parameter.
	/// </summary>
	private List<ResponseObject> getResponseListOfEvent(HiddenObjectConfig hidden_object_config, uint event_id, uint time)
	{
        List<ResponseObject> event_response_list = hidden_object_config._event_reponse_list[(GameConstants.EVENT_ID)event_id];
		List<ResponseObject> new_event_response_list = new List<ResponseObject>();
        if ((GameConstants.EVENT_ID)_event_id == GameConstants.EVENT_ID.MOVIE_PAUSE)
        {		
    		foreach(ResponseObject response_object in event_response_list)
    		{
    		    if(response_object.time == time)
    		    {
                    new_event_response_list.Add(response_object);
    		    }
    		}
    		return new_event_response_list;
        }
        return event_response_list;
	}
	
	
	void questListPopup(int windowID) {
	}
}
