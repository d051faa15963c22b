/*
 * Plays a sprite's texture frames at Config.FPS by swapping the renderer's main texture, and
 * switches between named frame sets held in _anim_info. Update drives animateSprite while playing,
 * which raises start and end notifications both as C# events and as dispatched BaseEvents carrying
 * the label. A label requested before setAnimInfo arrives is remembered and played once the frames
 * are supplied. For random-delay loops, each pass ends normally, then animationEnd arms a timer in
 * Update that restarts playback after two to five seconds.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Engine;

public class AnimSprite : Sprite 
{
	/// <summary>
	/// Bounds in seconds for the pause between passes of a random-delay loop, passed to
	/// UnityEngine.Random.Range.
	/// </summary>
	private const float MIN_DELAY = 2;
	private const float MAX_DELAY = 5;
	public Texture2D[] _animation_frames;
	public Dictionary<string,List<Texture2D>> _anim_info = new Dictionary<string, List<Texture2D>>();

	private float _delay;
	
	private int _index;
	public bool _loop_animation;
	
	public bool _is_animation_started = false;
	public bool _play_automatically;
	private bool _play_animation;
	private float _frame_time;
	private string _current_label;
	private bool _randomize_loop;
	private bool _start_loop_delay_timer;
	private float _loop_delay_time;
	private float _loop_delay;

	/// <summary>
	/// Labels asked for before their frames existed; setAnimInfo plays them and then sets these
	/// back to null.
	/// </summary>
	private string _label_not_found;
	private string _random_loop_label_not_found;

	private MoveObjects _move_object;
	private SceneXMLWriter _xml_writer;
	private SceneManager _scene_manager;

	public event onAnimationStart animationStartEvent;
	public event onAnimationEnd animationEndEvent;

	public bool is_animation_playing
	{
		get {return _play_animation;}
	}
	
	void Awake()
	{
		base.Awake();
		// The XML writer and scene manager exist only when GameGlobals is found, and both looping
		// play calls use them.
		if(GameObject.Find("GameGlobals") != null)
		{
			_scene_manager = GameObject.Find("GameGlobals").GetComponent<SceneManager>();
			_xml_writer = new SceneXMLWriter();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		
		base.Start();
		// One frame per 1/FPS seconds: with FPS 24 each texture stays about 0.0417 s.
		_delay			 = 1.0f/(float)Config.FPS;
		if(_play_automatically)
		{
			play ();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		base.Update();
		if(_play_animation)
		{	
			animateSprite( _animation_frames );
		}

		// Counts only while a random-delay loop is between passes; play resumes at index 0 because
		// animateSprite reset it at the end of the last pass.
		if(_start_loop_delay_timer)
		{
			_loop_delay_time += Time.deltaTime;
			if(_loop_delay_time > _loop_delay)
			{
				_loop_delay_time = 0;
				_start_loop_delay_timer = false;
				play();
			}
		}

	}
	
	private void animateSprite( Texture[] animation_frames )
	{
		if(animation_frames.Length <= 0)
		{
			Debug.Log("There are no frames to play animation" + _name);
			return;
		}
		// Start fires only once per run, on the first frame; stop resets the flag for the next run.
		if(_index == 0 && _frame_time == 0 && !_is_animation_started)
		{
			animationStart();
			_is_animation_started = true;
		}
		

		// At most one frame is advanced per Update and leftover time is dropped, so at 60 updates
		// a second with a 0.0417 s delay each texture shows for three updates (0.05 s).
		_frame_time += Time.deltaTime;
		renderer.material.mainTexture = animation_frames[_index];
		if( _frame_time >= _delay)
		{
			_index++;
			_frame_time = 0;
		}
		
		// The wrap check runs right after the increment, so the next Update never indexes past the
		// end. A plain loop just wraps to 0 and keeps _is_animation_started set, while a
		// random-delay loop is stopped like a one-shot so its timer can restart it.
		if(_index >= animation_frames.Length)
		{
			if( !_loop_animation || _randomize_loop)
			{
				stop();
				animationEnd();
			}
			_index = 0;
		}
	}
	
	public void gotoAndPlay( string label )
	{
		// Requests made while playing are ignored, not queued; an unknown label is stored for
		// setAnimInfo instead.
		if(!_play_animation)
		{
			if(_anim_info.ContainsKey(label))
			{
				_animation_frames = _anim_info[label].ToArray(); 
				_current_label = label;
				_index = 0;
				_frame_time = 0;
				_play_animation = true;
				if(_loop_animation)
				{
					_xml_writer.saveAnimationsPlayingInLoop(_scene_manager.getCurrentSceneName(),_id,label);
				}
			}else
			{
				_label_not_found = label;
			}
		}
	}

	/// <summary>
	/// Needs _loop_animation already true; otherwise the call does nothing and no label is stored.
	/// </summary>
	public void gotoAndPlayInLoopWithRandomDelay( string label )
	{
		if(!_play_animation && _loop_animation)
		{
			if(_anim_info.ContainsKey(label))
			{
				_animation_frames = _anim_info[label].ToArray(); 
				_current_label = label;
				_index = 0;
				_frame_time = 0;
				_play_animation = true;
				_randomize_loop = true;
				_xml_writer.saveAnimationsPlayingInLoop(_scene_manager.getCurrentSceneName(),_id,label);
			}else
			{
				_random_loop_label_not_found = label;
			}			
		
		}
	}

	public void play()
	{
		_play_animation = true;
	}
	
	/// <summary>
	/// Throws KeyNotFoundException for an unknown label, unlike the play calls. The texture is not
	/// set here; the first frame appears once play is called.
	/// </summary>
	public void gotoAndStop( string label)
	{
		_animation_frames = _anim_info[label].ToArray(); 
		_current_label = label;
		_index = 0;
		_frame_time = 0;
		_play_animation = false;
	}
	
	/// <summary>
	/// Clearing _is_animation_started lets the next run fire its start notification again.
	/// </summary>
	private void stop()
	{
		_play_animation = false;
		_is_animation_started = false;
	}


	private void animationStart()
	{
		if (animationStartEvent != null)
		{
			animationStartEvent(gameObject);
		}
		EventDispatcher _event_dispatcher = gameObject.GetComponent<EventDispatcher>();
		BaseEvent _event;
		Hashtable _hashtable = new Hashtable();
		_hashtable["label"] = _current_label;
		_event = new BaseEvent(CUSTOM_EVENT.ANIM_START.ToString(), _hashtable, gameObject);
		_event_dispatcher.DispatchEvent(_event);
	}

	private void animationEnd()
	{
		if (animationEndEvent != null)
		{
			animationEndEvent(gameObject);
		}

		EventDispatcher _event_dispatcher = gameObject.GetComponent<EventDispatcher>();
		BaseEvent _event;
		Hashtable _hashtable = new Hashtable();
		_hashtable["label"] = _current_label; 
		_event = new BaseEvent(CUSTOM_EVENT.ANIM_COMPLETE.ToString(), _hashtable, gameObject);

		_event_dispatcher.DispatchEvent(_event);

		if(_randomize_loop)
		{
			replayAnimationAfterRandomTime();
		}
	}

	/// <summary>
	/// Float arguments, so the delay can be any value from 2 to 5 seconds.
	/// </summary>
	private void replayAnimationAfterRandomTime()
	{
		_start_loop_delay_timer = true;
		_loop_delay_time = 0;
		_loop_delay = UnityEngine.Random.Range(MIN_DELAY,MAX_DELAY);
	}

	/// <summary>
	/// The dictionary is kept by reference, not copied. Pending labels replay plain first, then
	/// random-delay; the second is ignored if the first started playing.
	/// </summary>
	public void setAnimInfo(Dictionary<string,List<Texture2D>> anim_info)
	{
		_anim_info = anim_info;
		if(_label_not_found != null)
		{
			gotoAndPlay(_label_not_found);
			_label_not_found = null;
		}
		if(_random_loop_label_not_found != null)
		{
			gotoAndPlayInLoopWithRandomDelay(_random_loop_label_not_found);
			_random_loop_label_not_found = null;
		}

	}

	/// <summary>
	/// Nulls every frame slot, including those in the lists passed to setAnimInfo, since those
	/// lists are shared rather than copied.
	/// </summary>
	void OnDestroy(){
		if( null != _animation_frames ){
			for( int ii = 0; ii < _animation_frames.Length; ++ii ){
				_animation_frames[ii] = null;
			}
			_animation_frames = null;
		}
		foreach( List<Texture2D> list in _anim_info.Values ){
			for( int ii = 0; ii < list.Count; ++ii ){
				list[ii] = null;
			}
		}
		_anim_info = null;
	}
}
