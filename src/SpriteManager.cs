/*
 * Builds every scene object from one prefab, whether a plain, animated, movie or button sprite,
 * adds the matching script and registers the object in a dictionary keyed by a unique uint id.
 * Textures, animation frames and movies load through coroutines started on this component, so a
 * sprite is created and registered before its content arrives. A hidden-object sprite also gets a
 * HiddenObject component with a parsed state and a copy of its event responses. The typed lists
 * are filtered from the dictionary on each call, and removal unregisters an object from the depth
 * and dialogue managers before destroying it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Xml.Linq;
using System.Xml;

public class SpriteManager : MonoBehaviour
{
	/// <summary>
	/// Cloned for every kind of sprite; the clone's z coordinate is its depth.
	/// </summary>
	public GameObject _sprite_prefab;
	public GameObject _sprite_text_prefab;
	public GameObject _button_prefab;
    
    private DepthManager _depth_manager;
    private LayerManager _layer_manager;
    private AnimManager _anim_manager;
    private QuestManager _quest_manager;
    private DialogueManager _dialogue_manager;
    private MoveObjects moveObjects;
    private PlaceObjects _place_objects;
    private CommandManager _command_manager;
    private ResolutionManager _resolution_manager;
    
	/// <summary>
	/// Shared by every button that createButtonSprite makes.
	/// </summary>
	public Texture2D _button_texture;
    
    /// <summary>
    /// Holds every sprite created here and not yet removed, keyed by id; all lookups and typed
    /// lists read from it.
    /// </summary>
    Dictionary<uint, GameObject> _sprite_list = new Dictionary<uint, GameObject>();
    /// <summary>
    /// The next id given out when a caller passes 0; starting at 1 leaves 0 free to mean that no id
    /// was given.
    /// </summary>
    private uint _sprite_id = 1;
    
    SpriteLoader _sprite_loader = new SpriteLoader();

    private XmlDocument config_xml = new XmlDocument();
    
    void Awake()
	{
        // DepthManager sits on this same object, while the other managers are found on
        // GameGlobals.
        _depth_manager = this.GetComponent<DepthManager>();
        _anim_manager = GameObject.Find("GameGlobals").GetComponent<AnimManager>();
        _quest_manager = GameObject.Find("GameGlobals").GetComponent<QuestManager>();
        _dialogue_manager = GameObject.Find("GameGlobals").GetComponent<DialogueManager>();
        _resolution_manager = GameObject.Find("GameGlobals").GetComponent<ResolutionManager>();
        _command_manager = GameObject.Find("GameGlobals").GetComponent<CommandManager>();
    }

    public GameObject createSprite(
        string sprite_name, 
        Vector2 position,
        uint depth,
        uint id,
        uint display_name_id,
        Quaternion rotation,
        Texture2D texture,
        bool is_animated,
        bool is_visible,
        String ho_state,
        Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> event_reponse_list,
        Texture inventory_icon)
    {
        // Example: depth 3 at position (10, 20) places the object at (10, 20, 3).
        GameObject go = (GameObject)GameObject.Instantiate(_sprite_prefab, new Vector3(position.x, position.y, depth), rotation);
		go.AddComponent<Sprite>();
		Sprite sprite_script = go.GetComponent<Sprite>();

        sprite_script.setPosition(position);
		sprite_script.setName(sprite_name);
		sprite_script.setTexture(texture);
        // The texture passed in is shown until the coroutine loads the Sprites resource of the
        // same name.
        StartCoroutine(_sprite_loader.loadSprite("Sprites/" + sprite_name, go));
        
        // A nonzero id is kept and moves the counter past it. Example: with the counter at 1, id 5
        // sets it to 6; a following id of 0 gets 6 and the counter becomes 7; id 3 then leaves the
        // counter at 7. A repeated id makes the Add at the end throw.
        if (id != 0)
        {
            sprite_script._id = id;
            if (id >= _sprite_id)
            {
                _sprite_id = id + 1;
            }
        }
        else
        {
            sprite_script._id = _sprite_id;
            _sprite_id++;
        }

        sprite_script._display_name_id = display_name_id;

        sprite_script._is_animated = is_animated;
        sprite_script.setVisible(is_visible);
        sprite_script.setDepth(depth);
        sprite_script._is_visible = is_visible;

        // A non-null state string marks a hidden object; Enum.Parse throws on a name that is not
        // in HiddenObject.STATES.
        if (ho_state != null)
        {
            sprite_script._is_ho = true;
            go.AddComponent<HiddenObject>();
            HiddenObject ho = go.GetComponent<HiddenObject>();
            ho.current_state = (HiddenObject.STATES)Enum.Parse(typeof(HiddenObject.STATES), ho_state);

            if (event_reponse_list != null)
            {
                // The dictionary itself is copied, but the response lists inside it are shared
                // with the caller.
                ho.config._event_reponse_list =  new Dictionary<GameConstants.EVENT_ID, List<ResponseObject>>(event_reponse_list);
            }

            ho.setInventoryIcon(inventory_icon);
        }
        else
        {
            // Only hidden objects keep the prefab's collider.
            Destroy(go.collider);
        }

        _sprite_list.Add(sprite_script._id, go);
        return go;
    }

    public GameObject createAnimSprite(
        string anim_name,
        Vector2 position,
        uint depth,
        uint id,
        uint display_name_id,
        Quaternion rotation,
        Texture2D texture,
        Dictionary<String, List<Texture2D>> anim_info,
        bool is_animated,
        bool loop_animation,
        bool is_visible,
        String ho_state,
        Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> event_reponse_list,
        Texture inventory_icon)
    {
        GameObject go = (GameObject)GameObject.Instantiate(_sprite_prefab, new Vector3(position.x, position.y, depth), rotation);
        go.AddComponent<AnimSprite>();
        AnimSprite sprite_script = go.GetComponent<AnimSprite>();

        sprite_script.setPosition(position);
        sprite_script._is_animated = is_animated;
        sprite_script.setTexture(texture);
        // Both loads are coroutines on this component and go on running after this method returns.
        StartCoroutine(_anim_manager.loadFirstFrameOfAnimation(anim_name, go));

        sprite_script.setName(anim_name);
        sprite_script._anim_info = anim_info;

        StartCoroutine(_anim_manager.loadAllLabelsAndFramesInAnimation(anim_name, go));
        
        if (id != 0)
        {
            sprite_script._id = id;
            if (id >= _sprite_id)
            {
                _sprite_id = id + 1;
            }
        }
        else
        {
            sprite_script._id = _sprite_id;
            _sprite_id++;
        }

        sprite_script._display_name_id = display_name_id;

        sprite_script._loop_animation = loop_animation;
        sprite_script.setVisible(is_visible);
        sprite_script.setDepth(depth);

        // Sets the renderer directly as well as through setVisible.
        go.renderer.enabled = is_visible;

        if (ho_state != null)
        {
            sprite_script._is_ho = true;
            go.AddComponent<HiddenObject>();
            HiddenObject ho = go.GetComponent<HiddenObject>();
            ho.current_state = (HiddenObject.STATES)Enum.Parse(typeof(HiddenObject.STATES), ho_state);
            
            if (event_reponse_list != null)
            {
                ho.config._event_reponse_list =  new Dictionary<GameConstants.EVENT_ID, List<ResponseObject>>(event_reponse_list);
            }

            ho.setInventoryIcon(inventory_icon);
        }
        else
        {
            Destroy(go.collider);
        }

        // Every label key of anim_info is appended to AnimManager's _anim_label_list.
        foreach (KeyValuePair<string, List<Texture2D>> obj in anim_info)
        {
            _anim_manager._anim_label_list.Add(obj.Key);
        }

        _sprite_list.Add(sprite_script._id, go);
        return go;
    }

    /// <summary>
    /// A movie sprite keeps its collider and gets no HiddenObject; its event responses go on the
    /// MovieSprite's own config.
    /// </summary>
    public GameObject createVideoSprite(
        string video_name,
        Vector2 position,
        uint depth,
        uint id,
        uint display_name_id,
        Quaternion rotation, 
        bool is_movie,
        bool loop_movie,
        bool is_visible,
        String ho_state,
        Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> event_reponse_list)
    {
        GameObject go = (GameObject)GameObject.Instantiate(_sprite_prefab, new Vector3(position.x, position.y, depth), rotation);
        go.AddComponent<MovieSprite>();
        MovieSprite sprite_script = go.GetComponent<MovieSprite>();

        sprite_script.setPosition(position);
        StartCoroutine(_sprite_loader.loadMovieSprite(video_name, go));
        sprite_script.setName(video_name);

        if (id != 0)
        {
            sprite_script._id = id;
            if (id >= _sprite_id)
            {
                _sprite_id = id + 1;
            }
        }
        else
        {
            sprite_script._id = _sprite_id;
            _sprite_id++;
        }

        sprite_script._display_name_id = display_name_id;

        sprite_script._is_movie = is_movie;
        sprite_script.setLoopMovie(loop_movie);
        sprite_script.setVisible(is_visible);
        sprite_script.setDepth(depth);

        sprite_script.setVisible(is_visible);

        if (event_reponse_list != null)
        {
            sprite_script.config._event_reponse_list = new Dictionary<GameConstants.EVENT_ID, List<ResponseObject>>(event_reponse_list);
        }

        _sprite_list.Add(sprite_script._id, go);
        return go;
    }
    
    public GameObject createButtonSprite(
        String button_name,
        Vector2 position,
        uint depth,
        uint id,
        uint display_name_id,
        uint tool_tip_msg_id,
        Quaternion rotation,
        Vector2 base_position,
        Vector3 button_base_scale,
        bool is_visible,
        Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> event_reponse_list)
    {
        // A button is placed and recorded at base_position and scaled by button_base_scale.
        GameObject go = (GameObject)GameObject.Instantiate(_sprite_prefab, new Vector3(base_position.x, base_position.y, depth), rotation);
		go.transform.localScale = button_base_scale;
        go.AddComponent<Sprite>();
        go.AddComponent<Button>();
        Sprite sprite_script = go.GetComponent<Sprite>();
        Button button_script = go.GetComponent<Button>();

        sprite_script.setPosition(base_position);
        sprite_script._is_button = true;
        sprite_script.setTexture(_button_texture);
        sprite_script.setName(button_name);

        button_script._tooltip_message_id = tool_tip_msg_id;

        if (id != 0)
        {
            sprite_script._id = id;
            if (id >= _sprite_id)
            {
                _sprite_id = id + 1;
            }
        }
        else
        {
            sprite_script._id = _sprite_id;
            _sprite_id++;
        }

        sprite_script._display_name_id = display_name_id;

        sprite_script.setVisible(is_visible);
        sprite_script.setDepth(depth);

        go.renderer.enabled = is_visible;

        if (event_reponse_list != null)
        {
            button_script.config._event_reponse_list = new Dictionary<GameConstants.EVENT_ID, List<ResponseObject>>(event_reponse_list);
        }

        _sprite_list.Add(sprite_script._id, go);
        return go;
    }
    
    /// <summary>
    /// Returns the live dictionary, not a copy.
    /// </summary>
    public Dictionary<uint, GameObject> getSpriteList()
    {
        return _sprite_list;
    }

    /// <summary>
    /// Builds a new dictionary on each call by reading _is_animated through each object's Sprite
    /// component; the hidden-object, button and movie lists below follow the same pattern with
    /// their own flags.
    /// </summary>
    public Dictionary<uint, GameObject > getAnimSpriteList()
    {
        Dictionary<uint, GameObject> anim_sprite_list = new Dictionary<uint, GameObject>();

        foreach (KeyValuePair<uint,GameObject> obj in _sprite_list)
        {
            Sprite sprite_sprite_script = obj.Value.GetComponent<Sprite>();
            if (sprite_sprite_script._is_animated)
            {
                anim_sprite_list.Add(obj.Key, obj.Value);
            }
        }

        return anim_sprite_list;
    }

    public Dictionary<uint, GameObject > getHiddenObjectList()
    {
        Dictionary<uint, GameObject> ho_sprite_list = new Dictionary<uint, GameObject>();
        
        foreach (KeyValuePair<uint,GameObject> obj in _sprite_list)
        {
            Sprite sprite_sprite_script = obj.Value.GetComponent<Sprite>();
            if (sprite_sprite_script._is_ho)
            {
                ho_sprite_list.Add(obj.Key, obj.Value);
            }
        }

        return ho_sprite_list;
    }

    public Dictionary<uint, GameObject > getButtonObjectList()
	{
		Dictionary<uint, GameObject> button_sprite_list = new Dictionary<uint, GameObject>();
		
		foreach (KeyValuePair<uint,GameObject> obj in _sprite_list)
		{
			Sprite sprite_sprite_script = obj.Value.GetComponent<Sprite>();
			if (sprite_sprite_script._is_button)
			{
				button_sprite_list.Add(obj.Key, obj.Value);
			}
		}
		
		return button_sprite_list;
	}

    public Dictionary<uint, GameObject > getMovieObjectList()
    {
        Dictionary<uint, GameObject> movie_list = new Dictionary<uint, GameObject>();
        
        foreach (KeyValuePair<uint,GameObject> obj in _sprite_list)
        {
            Sprite sprite_script = obj.Value.GetComponent<Sprite>();
            if (sprite_script._is_movie)
            {
                movie_list.Add(obj.Key, obj.Value);
            }
        }
        
        return movie_list;
    }

    bool checkIfSpriteAlreadyExist(uint id)
    {
        if (_sprite_list.ContainsKey(id))
        {
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public GameObject getSpriteById(uint id)
    {
        if (_sprite_list.ContainsKey(id))
        {
            return _sprite_list[id];
        }

        return null;
    }

    public GameObject getSpriteAtDepth(uint depth)
    {
        return _depth_manager.getSpriteAtDepth(depth);
    }

    /// <summary>
    /// The object is read as a Sprite, dropped from the id dictionary and unregistered from the
    /// depth and dialogue managers. Destroy takes effect at the end of the frame, so the renderer
    /// can still be reached when its texture is cleared.
    /// </summary>
    public void removeSprite(GameObject game_object)
    {
        Sprite sprite_script = game_object.GetComponent<Sprite>();
        if (_sprite_list.ContainsKey(sprite_script._id))
        {
            _sprite_list.Remove(sprite_script._id);
        }

        _depth_manager.removeSprite(game_object);
        _dialogue_manager.removeObjectFromDialogueBoxes(game_object);
        Destroy(game_object);
        game_object.renderer.material.mainTexture = null;
    }
    
    /// <summary>
    /// The sprite stays unchanged when the id is unknown, the object has no Sprite, or the Sprites
    /// resource fails to load.
    /// </summary>
    public void changeTextureOfTheSprite(uint id, string tex_name)
    {
        GameObject go = getSpriteById(id);
        Texture2D texture;
        texture = (Texture2D)Resources.Load("Sprites/" + tex_name);
        if (go != null)
        {
            Sprite sprite_script = go.GetComponent<Sprite>();
            if (sprite_script != null)
            {
                if (texture != null)
                {
                    sprite_script.setTexture(texture);
                }
            }
            
        }
    }

    /// <summary>
    /// removeSprite deletes entries from _sprite_list, so the values are copied first, because
    /// changing a Dictionary while enumerating it throws.
    /// </summary>
    public void clearSpriteManager()
    {
        List<GameObject> sprite_list_copy = new List<GameObject>();
        
        foreach (KeyValuePair<uint,GameObject> obj in _sprite_list)
        {
            sprite_list_copy.Add(obj.Value);
        }

        foreach (GameObject obj in sprite_list_copy)
        {
            removeSprite(obj);
        }
    }

    /// <summary>
    /// Marks the button with the lowest depth as the background button, and a tie keeps the first
    /// one found. Example: depths 5, 2, 2 pick the first button at depth 2. With no buttons nothing
    /// changes.
    /// </summary>
    public void setBackgroundButton()
    {
        Dictionary<uint, GameObject> all_button_list = getButtonObjectList();
        if (all_button_list.Count == 0)
        {
            return;
        }

        GameObject min_depth_button = all_button_list.Values.First();
        foreach (KeyValuePair<uint, GameObject> obj in all_button_list)
        {
            GameObject go = obj.Value;
            Sprite sprite_script = go.GetComponent<Sprite>();
            if (sprite_script.getDepth() < min_depth_button.GetComponent<Sprite>().getDepth())
            {
                min_depth_button = go;
            }
        }

        min_depth_button.GetComponent<Button>().setIsBackGround();        
    }

    /// <summary>
    /// For each hidden-object animation that is still playing and does not loop, queues its
    /// ANIM_COMPLETE responses with the command manager, with the object passed along.
    /// </summary>
    public void saveCommandsOfAnimationEnd()
    {
        foreach (KeyValuePair<uint, GameObject> obj in getAnimSpriteList())
        {
            GameObject go = obj.Value;
            AnimSprite anim_script = go.GetComponent<AnimSprite>();
            HiddenObject ho_script = go.GetComponent<HiddenObject>();

            if (ho_script != null && anim_script.is_animation_playing && !anim_script._loop_animation)
            {
                if (ho_script.config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.ANIM_COMPLETE))
                {
                    List<ResponseObject> respose_list = ho_script.config._event_reponse_list[GameConstants.EVENT_ID.ANIM_COMPLETE];
                    _command_manager.addCommands(respose_list, go);
                }
            }
        }
    }

    /// <summary>
    /// Returns the comma-separated ids of the movies now playing, in the dictionary's enumeration
    /// order; playing movies 4 and 9 give "4,9", and none gives an empty string.
    /// </summary>
    public String getPlayingMovieList()
    {
        String movie_list = String.Empty;
        foreach (KeyValuePair<uint, GameObject> obj in getMovieObjectList())
        {
            MovieSprite movie_sprite_script = obj.Value.GetComponent<MovieSprite>();
            if (movie_sprite_script.is_cenamatic_playing)
            {
                if (movie_list == String.Empty)
                {
                    movie_list = movie_sprite_script._id.ToString();
                }
                else
                {
                    movie_list = movie_list + "," + movie_sprite_script._id.ToString();
                }
            }
        }

        return movie_list;
    }

    /// <summary>
    /// Ids that are not registered, and objects without a MovieSprite, are skipped.
    /// </summary>
    public void replayMoviesWhichWerePlayingOnQuit(List<uint> playing_movie_list)
    {
        foreach (uint id in playing_movie_list)
        {
            if (_sprite_list.ContainsKey(id))
            {
                GameObject go = _sprite_list[id];
                MovieSprite movie_sprite_script = go.GetComponent<MovieSprite>();
                if (movie_sprite_script != null)
                {
                    movie_sprite_script.playMovie();
                }
            }
        }
    }
}
