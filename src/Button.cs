/*
 * Makes a sprite respond to mouse input: Awake caches components on this object and managers found
 * on GameGlobals, and Start loads the tooltip text and the current scene's event sounds before
 * registering click, over, out and up listeners. Each handler plays the sound mapped to its event
 * id and passes the responses configured in _config to the command manager, which runs them
 * against this object. Mouse over also shows the tooltip, and background buttons show the normal
 * hint on click instead of playing a click sound.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Engine;

[RequireComponent(typeof(Sprite))]
public class Button : MonoBehaviour 
{
	private HiddenObjectConfig _config;
	private EventDispatcher _event_dispatcher;
	private DepthHandler _depth_handler;
	private SpriteManager _sprite_manager;
	private DialogueManager _dialogue_manager;
	private CursorHandler _cursor_handler;
	private SceneManager _scene_manager;
	private QuestManager _quest_manager;
	private Hint _hint;
	private SceneInfoXMLReader _scene_info_xml_reader;
	private Inventory _inventory;
	private Sprite _sprite;
	/// <summary>
	/// Defaults to Active; here it is only read and written through current_state.
	/// </summary>
	private STATES _current_state = STATES.Active;
	/// <summary>
	/// Starts empty, so handlers find no sounds when no scene name is current.
	/// </summary>
	private Dictionary<GameConstants.EVENT_ID,string> _event_sound_list = new Dictionary<GameConstants.EVENT_ID, string>();
	private EventResponseExecutor _event_response_executor;
	private CommandManager _command_manager;
	/// <summary>
	/// Zero means no tooltip; the text is read once in Start, so changing the id afterwards does
	/// not change the shown tooltip.
	/// </summary>
	public uint _tooltip_message_id;
	private string _tooltip_message;
	private bool _is_background;

	public enum STATES
	{
		Neutral,
		Active,
		KeyObject,
		Locked,
		Found
	}

	public STATES current_state
	{
		get{return _current_state;}
		set{_current_state = value;}
	}

	public HiddenObjectConfig config
	{
		get {return _config;}
	}

	void Awake()
	{
		_event_dispatcher = GetComponent<EventDispatcher>();
		_depth_handler = GetComponent<DepthHandler>();
		_sprite = GetComponent<Sprite>();
		_config = new HiddenObjectConfig();
		_cursor_handler = GameObject.Find("GameGlobals").GetComponent<CursorHandler>();
		_sprite_manager = GameObject.Find("GameGlobals").GetComponent<SpriteManager>();
		_dialogue_manager = GameObject.Find("GameGlobals").GetComponent<DialogueManager>();
		_scene_info_xml_reader = new SceneInfoXMLReader();
		_scene_manager = GameObject.Find("GameGlobals").GetComponent<SceneManager>();
		_inventory = GameObject.Find("GameGlobals").GetComponent<Inventory>();
		_quest_manager = GameObject.Find("GameGlobals").GetComponent<QuestManager>();
		_hint = GameObject.Find("GameGlobals").GetComponent<Hint>();
		_command_manager = GameObject.Find("GameGlobals").GetComponent<CommandManager>();
		_event_response_executor = new EventResponseExecutor();
	}
	void Start () 
	{
		if(_tooltip_message_id !=0)
		{
			_tooltip_message = _scene_info_xml_reader.getToolTipMessageById(_tooltip_message_id);
		}else
		{
			_tooltip_message = null;
		}
		if(_scene_manager.getCurrentSceneName() != null)
		{
			_event_sound_list = _scene_info_xml_reader.getEventSoundList(_scene_manager.getCurrentSceneName());
		}
		initMe();

	}

	void initMe()
	{
		// Each registration also adds this object to MouseInteractionModule, so it is added four
		// times here.
		addEventListener(CUSTOM_EVENT.CLICK,onClick);
		addEventListener(CUSTOM_EVENT.MOUSE_OVER,onMouseOver);
		addEventListener(CUSTOM_EVENT.MOUSE_OUT,onMouseOut);
		addEventListener(CUSTOM_EVENT.MOUSE_UP,onMouseUp);
	}


	private void onMouseOver(BaseEvent evt)
	{
		// Unlike the other handlers, the over sound plays even when no response list exists for
		// the event.
		if(_event_sound_list.ContainsKey(GameConstants.EVENT_ID.MOUSE_OVER))
		{
			gameObject.GetComponent<Sprite>().playSound(_event_sound_list[GameConstants.EVENT_ID.MOUSE_OVER],false);
		}
		if(_config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.MOUSE_OVER))
		{
			List<ResponseObject> message_list = _config._event_reponse_list[GameConstants.EVENT_ID.MOUSE_OVER];
			_command_manager.executeCommandList(message_list,gameObject);
		}
		if(_tooltip_message != null)
		{
			_hint.showHint(_tooltip_message,GameConstants.HINT_TYPE.TOOL_TIP);
		}
	}

	private void onMouseOut(BaseEvent evt)
	{
		if(_config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.MOUSE_OUT))
		{
			if(_event_sound_list.ContainsKey(GameConstants.EVENT_ID.MOUSE_OUT))
			{
				gameObject.GetComponent<Sprite>().playSound(_event_sound_list[GameConstants.EVENT_ID.MOUSE_OUT],false);
			}
			List<ResponseObject> message_list = _config._event_reponse_list[GameConstants.EVENT_ID.MOUSE_OUT];
			_command_manager.executeCommandList(message_list,gameObject);
		}
	}

	private void onClick(BaseEvent evt)
	{
		if(_config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.CLICK))
		{
			// Background buttons run their click responses silently.
			if(_event_sound_list.ContainsKey(GameConstants.EVENT_ID.CLICK)&& !_is_background)
			{
				gameObject.GetComponent<Sprite>().playSound(_event_sound_list[GameConstants.EVENT_ID.CLICK],false);
			}
			List<ResponseObject> message_list = _config._event_reponse_list[GameConstants.EVENT_ID.CLICK];
			_command_manager.executeCommandList(message_list,gameObject);
		}
		// Runs whether or not a click response exists.
		if(_is_background)
		{
			_hint.showNormalHint();
		}

	}

	private void onMouseUp(BaseEvent evt)
	{
		if(_config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.MOUSE_UP))
		{
			if(_event_sound_list.ContainsKey(GameConstants.EVENT_ID.MOUSE_UP))
			{
				gameObject.GetComponent<Sprite>().playSound(_event_sound_list[GameConstants.EVENT_ID.MOUSE_UP],false);
			}
			List<ResponseObject> message_list = _config._event_reponse_list[GameConstants.EVENT_ID.MOUSE_UP];
			_command_manager.executeCommandList(message_list,gameObject);
		}
	}

	public void setToolTipMessageId(uint id)
	{
		_tooltip_message_id = id;
	}

	public uint getToolTipMessageId()
	{
		return _tooltip_message_id;
	}

	/// <summary>
	/// One-way: nothing here clears the flag.
	/// </summary>
	public void setIsBackGround()
	{
		_is_background = true;
	}


	#region Event Handling
	
	public void addEventListener  (CUSTOM_EVENT type, EventListenerDelegate listener)
	{
		_event_dispatcher.AddEventListener(type.ToString(),listener);
		// Called for every listener added, whatever its type.
		GameObject.Find("GameGlobals").GetComponent<MouseInteractionModule>().addMouseInteractiveObject(gameObject);
	}
	
	public void removeEventListener  (CUSTOM_EVENT type, EventListenerDelegate listener)
	{
		_event_dispatcher.removeEventListener(type.ToString(),listener);
		// Removing any one listener also removes the object from the module, even if other
		// listeners remain.
		GameObject.Find("GameGlobals").GetComponent<MouseInteractionModule>().removeMouseInteractiveObject(gameObject);
	}
	#endregion
}
