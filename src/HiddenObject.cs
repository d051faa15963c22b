/*
 * Keeps a table of scripted responses for each object, keyed by event id, and runs them when the
 * object hears the matching event. HiddenObjectConfig stores the responses and replaces one when a
 * response with the same response id (for MOVIE_PAUSE, also the same time) is added again.
 * HiddenObject builds that config in Awake, listens for scene load, scene initialize, animation
 * start and animation complete through its EventDispatcher, and passes the configured list, with
 * its own GameObject as dispatcher, to the CommandManager on GameGlobals. It also holds the
 * object's STATES value and an optional inventory icon.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Engine;
using Assets.Scripts.Core;

public class HiddenObjectConfig
{
    /// <summary>
    /// Public so HiddenObject can read it directly; each event id maps to the responses to run, in
    /// list order.
    /// </summary>
    public Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> _event_reponse_list = new Dictionary<GameConstants.EVENT_ID, List<ResponseObject>>();
    public HiddenObjectConfig()
    {
    }

    public Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> getEventResponseList()
    {
        return _event_reponse_list;
    }

    private void parseDataXml()
    {

    }

    /// <summary>
    /// An event with no responses yet gets a new list. Otherwise at most one existing entry is
    /// removed first: the last one in the list with the same response id, and for MOVIE_PAUSE also
    /// the same time. Example: MOVIE_PAUSE holds (PLAY_SOUND, 3) and (PLAY_SOUND, 5); adding
    /// (PLAY_SOUND, 5) replaces only the second, while for any other event it would replace the
    /// last PLAY_SOUND entry whatever its time.
    /// </summary>
    public void addNewEvent(GameConstants.EVENT_ID event_id, GameConstants.RESPONSE_ID response_id, uint time, string action)
    {
        List<ResponseObject> list;
        ResponseObject removeResponse = new ResponseObject();
        //When you start a new scene and the object is actively watching some events, the location of the event is 
        //added twice. so we need to make sure that the event is removed and added back. making sure no duplication.
        ResponseObject newResponse = new ResponseObject();
        newResponse.id = response_id;
        newResponse.time = time;
        newResponse.action = action;
        if (_event_reponse_list.ContainsKey(event_id))
        {
            list = _event_reponse_list[event_id];
        }
        else
        {
            list = new List<ResponseObject>();
        }
        //Checking time is not enough, as you can add to event in Inventory Screen which is played at 0 time. Adding
        //a filter to remove duplication on only time condition is not correct, hence using responseid to remove correct response.
        if (event_id == GameConstants.EVENT_ID.MOVIE_PAUSE)
        {
            foreach (ResponseObject response in list)
            {
                if (response.time == time && response.id == response_id)
                {
                    removeResponse = response;
                }
            }
        }
        else
        {
            foreach (ResponseObject response in list)
            {
                if (response.id == response_id)
                {
                    removeResponse = response;
                }
            }
        }
        // The replacement is appended at the end rather than put back in the removed entry's
        // place, so it now runs after the other responses for that event.
        list.Remove(removeResponse);
        list.Add(newResponse);
        // When the key existed, list is the stored instance already, so only a new list needs
        // adding.
        if (_event_reponse_list.ContainsKey(event_id))
        {
            _event_reponse_list[event_id] = list;
        }
        else
        {
            _event_reponse_list.Add(event_id, list);
        }
    }
}

[RequireComponent(typeof(Sprite))]
public class HiddenObject : MonoBehaviour
{
    private HiddenObjectConfig _config;
    private EventDispatcher _event_dispatcher;
    private DepthHandler _depth_handler;
    private SpriteManager _sprite_manager;
    private DialogueManager _dialogue_manager;
    private CursorHandler _cursor_handler;
    private SceneManager _scene_manager;
    private QuestManager _quest_manager;
    private Inventory _inventory;
    private Sprite _sprite;
    private EventResponseExecutor _event_response_executor;
    private CommandManager _command_manager;

    public enum STATES
    {
        Neutral,
        Active,
        KeyObject,
        Locked,
        Found
    }
    //default is active.
    private STATES _current_state = STATES.Active;
    private Texture _inventory_icon;
    /// <summary>
    /// Written by CHANGE_STATE responses in EventResponseExecutor.
    /// </summary>
    public STATES current_state
    {
        get { return _current_state; }
        set
        {
            _current_state = value;
        }
    }
    public HiddenObjectConfig config
    {
        get { return _config; }
    }

    /// <summary>
    /// When null, ADD_TO_INVENTORY falls back to the object's material texture.
    /// </summary>
    public Texture inventory_icon
    {
        get { return _inventory_icon; }
    }

    /// <summary>
    /// initMe runs here, so an EventDispatcher component must already be on this object because
    /// addEventListener uses it at once; RequireComponent enforces only Sprite.
    /// </summary>
    private void Awake()
    {
        _event_dispatcher = GetComponent<EventDispatcher>();
        _depth_handler = GetComponent<DepthHandler>();
        _sprite = GetComponent<Sprite>();
        _config = new HiddenObjectConfig();
        _cursor_handler = GameObject.Find("GameGlobals").GetComponent<CursorHandler>();
        _sprite_manager = GameObject.Find("GameGlobals").GetComponent<SpriteManager>();
        _dialogue_manager = GameObject.Find("GameGlobals").GetComponent<DialogueManager>();
        _scene_manager = GameObject.Find("GameGlobals").GetComponent<SceneManager>();
        _inventory = GameObject.Find("GameGlobals").GetComponent<Inventory>();
        _quest_manager = GameObject.Find("GameGlobals").GetComponent<QuestManager>();
        _command_manager = GameObject.Find("GameGlobals").GetComponent<CommandManager>();
        _event_response_executor = new EventResponseExecutor();
        initMe();
    }

    private void Start()
    {
    }

    /// <summary>
    /// Each of the four registrations also adds this object to the MouseInteractionModule, so it is
    /// registered there four times.
    /// </summary>
    private void initMe()
    {
        //Check if there is any event when scene or level has just loaded.
        addEventListener(CUSTOM_EVENT.SCENE_LOAD, onSceneLoad);
        //Check if there is any event when hidden scene game has initialized.
        addEventListener(CUSTOM_EVENT.SCENE_INITIALIZE, onSceneInitialize);
        //Check if there is any event on animation started.
        addEventListener(CUSTOM_EVENT.ANIM_START, onAnimStart);
        //Check if there is any event on animation completed.
        addEventListener(CUSTOM_EVENT.ANIM_COMPLETE, onAnimComplete);
    }

    /// <summary>
    /// Each handler ignores the event payload and does nothing when no responses are configured for
    /// its event id; otherwise the whole list goes to CommandManager, which skips responses already
    /// queued with the same id and action.
    /// </summary>
    private void onSceneLoad(BaseEvent evt)
    {
        if (_config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.SCENE_LOAD))
        {
            List<ResponseObject> response_list = _config._event_reponse_list[GameConstants.EVENT_ID.SCENE_LOAD];
            _command_manager.executeCommandList(response_list, gameObject);
        }
    }

    private void onSceneInitialize(BaseEvent evt)
    {
        if (_config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.SCENE_INTIALIZE))
        {
            List<ResponseObject> response_list = _config._event_reponse_list[GameConstants.EVENT_ID.SCENE_INTIALIZE];
            _command_manager.executeCommandList(response_list, gameObject);
        }
    }

    private void onAnimStart(BaseEvent evt)
    {
        if (_config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.ANIM_START))
        {
            List<ResponseObject> response_list = _config._event_reponse_list[GameConstants.EVENT_ID.ANIM_START];
            _command_manager.executeCommandList(response_list, gameObject);
        }
    }

    private void onAnimComplete(BaseEvent evt)
    {
        if (_config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.ANIM_COMPLETE))
        {
            List<ResponseObject> response_list = _config._event_reponse_list[GameConstants.EVENT_ID.ANIM_COMPLETE];
            _command_manager.executeCommandList(response_list, gameObject);
        }
    }

    public void setInventoryIcon(Texture inventory_icon)
    {
        _inventory_icon = inventory_icon;
    }
    /// <summary>
    /// Listeners are registered under the CUSTOM_EVENT member name produced by ToString, and each
    /// call also registers this GameObject with the MouseInteractionModule on GameGlobals.
    /// </summary>
    public void addEventListener(CUSTOM_EVENT type, EventListenerDelegate listener)
    {
        _event_dispatcher.AddEventListener(type.ToString(), listener);
        GameObject.Find("GameGlobals").GetComponent<MouseInteractionModule>().addMouseInteractiveObject(gameObject);
    }

    /// <summary>
    /// Every removal also removes the object from the MouseInteractionModule, whether or not other
    /// listeners remain.
    /// </summary>
    public void removeEventListener(CUSTOM_EVENT type, EventListenerDelegate listener)
    {
        _event_dispatcher.removeEventListener(type.ToString(), listener);
        GameObject.Find("GameGlobals").GetComponent<MouseInteractionModule>().removeMouseInteractiveObject(gameObject);
    }
}
