using UnityEngine;
using System.Collections;
using Assets.Scripts;
using Assets.Scripts.Engine;
using Assets.Scripts.Core;

/// <summary>
/// Base class for visible, graphical classes in the game.
/// Exposes a convenient interface with which to work with the graphical objects, which are
/// referred to as sprites to maintain a consistent naming convention with ActionScript3.
/// Does not usually have to be used directly.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(EventDispatcher))]
[RequireComponent(typeof(DepthHandler))]
public class Sprite : MonoBehaviour {

    EventDispatcher _event_dispatcher;
    DepthHandler _depth_handler;
    public Texture2D _sprite_image;
   
    public int dep;
    protected uint _depth;
    public Quaternion _rotation;
    public float _x;
    public float _y;
    public string _name;
    public uint _display_name_id;
    public uint _id;
    public bool _is_ho;
    public bool _is_animated;
    public bool _is_movie;
    public bool _is_locked;
    public bool _is_visible;
    uint _layer_no;
    public bool _is_button;
    public int _temp_layer_no;
    public int _temp_id;
    public GameObject _sprite_text_object;
    Transform _base_of_button_object;
    AnimationData _animation_data;
    HUD _hud;
    Hint _hint;
    SoundManager _sound_manger;
    DialogueManager _dialogue_manager;
    ResolutionManager _resolution_manager;
    Vector3 _actual_pos;
    bool _is_button_scaled;

    public AnimationData animation_data
    {
        get { return _animation_data; }
    }

    public Vector3 actual_pos {
        get {
            return _actual_pos;
        }
    }

    public void Awake()
    {
        _event_dispatcher = GetComponent<EventDispatcher>();
        _depth_handler = GetComponent<DepthHandler>();
        // Every global is left null when GameGlobals is missing. applyTexture and setPosition
        // still read _resolution_manager.
        if (GameObject.Find("GameGlobals") != null)
        {
            _hud = GameObject.Find("GameGlobals").GetComponent<HUD>();
            _hint = GameObject.Find("GameGlobals").GetComponent<Hint>();
            _sound_manger = GameObject.Find("GameGlobals").GetComponent<SoundManager>();
            _dialogue_manager = GameObject.Find("GameGlobals").GetComponent<DialogueManager>();
            _resolution_manager = GameObject.Find("GameGlobals").GetComponent<ResolutionManager>();
        }
        gameObject.renderer.material.shader = Shader.Find("Sprites/Pixel Snap/Alpha Blended");
        gameObject.renderer.material.color = Color.white;
        
        applyTexture();
    }

    public void Start()
    {
        // Object names come from _name. MovieSprite relies on this to look up its data.
        gameObject.name = _name;
        if (_is_button)
        {
            _base_of_button_object = gameObject.transform.FindChild("BUTTON_BASE");
            // Buttons start fully transparent through both the material alpha and the
            // _Transparency shader property.
            gameObject.renderer.material.color = new Color(gameObject.renderer.material.color.r,gameObject.renderer.material.color.g,gameObject.renderer.material.color.b, 0);
            gameObject.renderer.material.SetFloat("_Transparency", 0f);
        }
    }

    public void Update()
    {
        // Mirrors uint fields into ints, presumably so they show in the Inspector.
        _temp_layer_no = (int)_layer_no;
        _temp_id = (int)_id;
    }

    /// <summary>
    /// Adds an event listener to listen for particular event types.
    /// Forwards the request to the EventDispatcher component.
    /// </summary>
    /// <param name="type">Type of event.</param>
    /// <param name="listener">Function that should execute when the event occurs.</param>
    public void addEventListener(CUSTOM_EVENT type, EventListenerDelegate listener)
    {
        _event_dispatcher.AddEventListener(type.ToString(), listener);
        GameObject.Find("GameGlobals").GetComponent<MouseInteractionModule>().addMouseInteractiveObject(gameObject);
    }

    /// <summary>
    /// Removes an event listener to stop listening for an event.
    /// </summary>
    /// <param name="type">Type of event listener.</param>
    /// <param name="listener">Function registered to listen for the event.</param>
    public void removeEventListener(CUSTOM_EVENT type,EventListenerDelegate listener)
    {
        _event_dispatcher.removeEventListener(type.ToString(),listener);
        GameObject.Find("GameGlobals").GetComponent<MouseInteractionModule>().removeMouseInteractiveObject(gameObject);
    }

    /// <summary>
    /// Applies the desired texture to the gameobject, scales it to the size of the texture,
    /// and sets the name of the texture.
    /// </summary>
    /// <param name="sprite_image">the texture to apply</param>
    public void setTexture(Texture2D sprite_image)
    {
        if (sprite_image != null)
        {
            _sprite_image = sprite_image;
            //update the texture of the sprite
           applyTexture();
            if (!_is_animated)
            {
                setName(sprite_image.name);
            }
        }
    }

    /// <summary>
    /// Applies the current texture of the sprite to the object and scales it
    /// according to the image size.
    /// </summary>
    private void applyTexture()
    {
        if (_sprite_image != null)
        {
            gameObject.renderer.material.mainTexture = _sprite_image;
            if (!_is_button) {
                transform.localScale = new Vector3((float)_sprite_image.width / 1f * _resolution_manager.x_resolution_ration, 0.01f, (float)_sprite_image.height / 1f *_resolution_manager.y_resolution_ration);
            }
            else if (!_is_button_scaled) {
                // Buttons keep their authored scale, multiplied by the ratios once; a later
                // texture leaves the scale as it is.
                _is_button_scaled = true;
                transform.localScale = new Vector3(transform.localScale.x * _resolution_manager.x_resolution_ration, 1f, transform.localScale.z * _resolution_manager.y_resolution_ration);
            }
        }
    }

    /// <summary>
    /// get texture of sprite
    /// </summary>
    public Texture2D sprite_image
    {
        get { return _sprite_image; }
    }
    /// <summary>
    /// Sets the depth of the sprite according to the provided depth value.
    /// </summary>
    /// <param name="depth">local depth of sprite</param>
    public void setDepth(uint depth)
    {
        // _depth becomes whatever DepthHandler returns, not the raw argument.
        _depth = _depth_handler.updateDepth(depth,false);
        dep = (int)_depth;
        // A higher depth gives a smaller z. For example, depth 10 gives z = 1990. A depth above
        // 2000 wraps, because it is a uint.
        transform.position = new Vector3(transform.position.x, transform.position.y, (float)(2000 - _depth));

        if (_sprite_text_object)
        {
            _sprite_text_object.GetComponent<TextMesh>().text = (_depth.ToString());
        }
    }

    /// <summary>
    /// Sets the depth directly, without DepthHandler.
    /// </summary>
    public void changeDepth(uint depth)
    {
        _depth = depth;
        dep = (int)_depth;
        transform.position = new Vector3(transform.position.x, transform.position.y, (float)(2000 - _depth));

        if (_sprite_text_object)
        {
            _sprite_text_object.GetComponent<TextMesh>().text = (_depth.ToString());
        }
    }


    /// <summary>
    /// Sets the rotation of the sprite according to the provided rotation.
    /// </summary>
    /// <param name="rotation"> Euler angles x,y and z. Axis angle w.</param>
    public void setRotation(Quaternion rotation)
    {
        _rotation = rotation;
        transform.rotation = _rotation;
    }

    /// <summary>
    /// Sets the position of the sprite based on the provided X and Y coordinates.
    /// </summary>
    /// <param name="pos">Screen coordintes to set the sprite at.</param>
    public void setPosition(Vector2 pos)
    {
        _actual_pos = pos;
        // Pulls the point toward the reference point (512, -384) as the ratio drops below 1. For
        // example, x = 0 at ratio 0.5 gives 256. At ratio 1 the position is unchanged.
        pos = new Vector2(pos.x + (512 - pos.x) * (1f - _resolution_manager.x_resolution_ration),(-384 - pos.y) * (1f - _resolution_manager.y_resolution_ration) + pos.y);
        transform.position = new Vector3(pos.x, pos.y,transform.position.z);
    }



    /// <summary>
    /// Sets the X coordinate of the sprite.
    /// </summary>
    /// <param name="x">X coordintes to set the sprite at.</param>
    public void setX(float x)
    {
        _x = x;
        transform.position = new Vector3(_x, transform.position.y, transform.position.z);
    }

    /// <summary>
    /// Sets the Y coordinate of the sprite.
    /// </summary>
    /// <param name="y">Y coordintes to set the sprite at.</param>
    public void setY(float y)
    {
        _y = y;
        transform.position = new Vector3(transform.position.x, _y, transform.position.z);
    }






    /// <summary>
    /// Sets the sprite object name according to the provided name. Name of the sprite should be unique
    /// within the world of the game, as than the base name of the texture is by default.
    /// </summary>
    /// <param name="name">name of the sprite object</param>
    public void setName(string name)
    {
        _name = name;
        gameObject.name = _name;
    }

    /// <summary>
    /// Sets the visibility of the sprite object in the scene.
    /// </summary>
    /// <param name="visible">true to set the object as visible, else false</param>
    public void setVisible(bool visible)
    {
        _is_visible = visible;
        // A sprite inside a dialogue box changes its renderer only while that dialogue is open.
        // The flag is stored either way.
        DialogueBox dialogue_box = _dialogue_manager.isInDialogueBox(gameObject);
        if (dialogue_box != null)
        {
            if (_dialogue_manager.isDialogueOpen(dialogue_box.getDialogueID()))
            {
                transform.renderer.enabled = _is_visible;
            }
        }
        else
        {
            transform.renderer.enabled = _is_visible;
        }


        // Movies stop only when a HUD was found. stopMovie is a no-op if the movie is not playing.
        if (_is_movie && _hud!=null)
        {
            //For movies, if visible is false then also stop the movie
            if (!_is_visible)
            {
                MovieSprite movie_clip = gameObject.GetComponent<MovieSprite>();
                movie_clip.stopMovie();

            }
        }
    }

    public uint getDepth()
    {
        return _depth;
    }

    public Quaternion getRotation()
    {
        return _rotation;
    }

    public float getX()
    {
        return _x;
    }

    public float getY()
    {
        return _y;
    }

    public bool getVisible() {
        return _is_visible;
    }

    /// <summary>
    /// Returns the priority level of the texture. This level is used to
    /// assign the priority of loading the texture
    /// </summary>
    /// <returns> priority level of the texture</returns>
    public uint getLayerNo()
    {
        return _layer_no;
    }

    /// <summary>
    /// Sets the priority level of the texture. This level is used to
    /// assign the priority of loading the texture
    /// </summary>
    /// <param name="layer_no"> sprite layer no</param>
    public void setLayerNoOfSprite(uint layer_no)
    {
        _layer_no = layer_no;
    }


    public void playSound(string sound_name, bool loop_sound)
    {
        AudioClip sound_clip = (AudioClip)Resources.Load("Sounds/"+sound_name, typeof(AudioClip));
        
        if (sound_clip != null)
        {
            if (gameObject.GetComponent<AudioSource>() == null) {
                // Creates the AudioSource only when missing, before audio is used.
                _sound_manger.configerAudioSource(gameObject);
            }
            audio.clip = sound_clip;
            audio.loop = loop_sound;
            audio.Play();
        }
        else
        {
            Debug.Log("Warning : Sound not found!");
        }
           
        
    }

    public void stopSound()  {
        audio.Stop();
    }

    public void SetAnimationData(AnimationData animation_data )
    {
        _animation_data = animation_data;
    }

    public void  playCustomAnimation(){
	
         if(_animation_data!=null){
            StartCoroutine("InterPolatePosition");
            StartCoroutine("InterPolateRotation");
         }
        
    }

    IEnumerator InterPolatePosition()
    {
        // Assumes the keyframes were authored at 24 fps. For example, 48 frames gives 2 seconds.
        // The distance sum is never used.
        float duration = _animation_data.frames_position.Length / 24f;
        float distance = 0f;

        for (int i = 0; i < _animation_data.frames_position.Length - 1; i++) {
            distance += Vector3.Distance(_animation_data.frames_position[i], _animation_data.frames_position[i + 1]);
        }

        var points =Interpolate.NewBezier(Interpolate.Ease(Interpolate.EaseType.Linear), _animation_data.frames_position,duration);
        foreach (var p in points)
        {
            gameObject.transform.position = p;
            // Waiting zero seconds yields one frame, so the Bezier points advance once per frame.
            yield return new WaitForSeconds(0);
        }

    }

    IEnumerator InterPolateRotation()
    {
        
        float duration = _animation_data.frames_rotation.Length /24f;
        var points =Interpolate.NewBezier(Interpolate.Ease(Interpolate.EaseType.Linear), _animation_data.frames_rotation,duration);
        foreach (var p in points)
        {
            gameObject.transform.rotation = Quaternion.Euler(p);
            yield return new WaitForSeconds(0);
        }

    }

    void  OnDestroy(){
        // Destroys the debug text object with the sprite, because it is a separate object.
        Destroy(_sprite_text_object);
        _sprite_image = null;
    }

}
