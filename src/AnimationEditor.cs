/*
 * In-editor tool for building motion animations for sprites picked by id, each kept as an
 * AnimationData with a list of frame objects. createNewAnimation creates or reselects a sprite's
 * data and shows its frames; while the editor is on, OnGUI draws a draggable window of frame
 * buttons and a green line through the frame positions. Adding a frame selects the new object in
 * MoveObjects so it can be placed. Test Anim snapshots frame positions and rotations and runs two
 * coroutines that move the base sprite along Bezier paths through them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimationEditor : MonoBehaviour 
{
	private SpriteManager _sprite_manager;
	private PlaceObjects _place_objects;
	private MoveObjects _move_objects;
	private bool _is_animation_editor_on;
	private AnimationData _selected_anim_data;
	/// <summary>
	/// One AnimationData per sprite id; entries are created on first request and kept for later
	/// reselection.
	/// </summary>
	private Dictionary<uint,AnimationData> _animation_list = new Dictionary<uint,AnimationData>();
	private Rect _frame_window_rect = new Rect(0,0,400,100);
	private LineRenderer _line_renderer;

	private bool _play_animation;
	private Vector3[] _anim_points_position;
	private Vector3[] _anim_points_rotation;

	public Dictionary<uint,AnimationData> animation_list
	{
		get { return _animation_list;}
	}

	public bool is_animation_editor_on
	{
		get { return _is_animation_editor_on;}
	}


	// Use this for initialization
	void Awake () 
	{
		_sprite_manager = GameObject.Find("GameGlobals").GetComponent<SpriteManager>();
		_place_objects = GameObject.Find("Place Objects").GetComponent<PlaceObjects>();
		_move_objects = GameObject.Find("Move Objects").GetComponent<MoveObjects>();
		// The LineRenderer is added to this object at runtime; its vertices are rewritten on each
		// OnGUI call.
		_line_renderer = gameObject.AddComponent<LineRenderer>();
		_line_renderer.SetColors(Color.green,Color.green);
	}

	void Start () {
	
	}
	

	public void createNewAnimation(uint id)
	{
		// A repeated id reuses its existing data rather than building new data.
		if( !_animation_list.ContainsKey(id) )
		{
			GameObject base_sprite = _sprite_manager.getSpriteById(id);
			AnimationData animation_data = new AnimationData(base_sprite); 
			_animation_list.Add(id,animation_data);

		}
		_selected_anim_data = _animation_list[id];
		showFramesOfAnimation(_selected_anim_data);

	}

	public void TurnOnAnimationEditor()
	{
		_is_animation_editor_on = true;
		// Placing objects is disabled while editing and turned back on by TurnOffAnimationEditor.
		_place_objects.enabled = false;
	}

	/// <summary>
	/// Expects an animation selected through createNewAnimation, since it hides the selected
	/// frames.
	/// </summary>
	public void TurnOffAnimationEditor()
	{
		hideFramesOfAnimation(_selected_anim_data);
		_is_animation_editor_on = false;
		_place_objects.enabled = true;
	}


	void hideFramesOfAnimation(AnimationData animation_data)
	{
		_line_renderer.enabled = false;
		// Starts at index 1, so the frame at index 0 keeps its renderer state.
		for( int i = 1; i < animation_data.frame_list.Count; i++)
		{
			animation_data.frame_list[i].renderer.enabled = false;
		}
	}

	void showFramesOfAnimation(AnimationData animation_data)
	{
		_line_renderer.enabled = true;
		for( int i = 1; i < animation_data.frame_list.Count; i++)
		{
			animation_data.frame_list[i].renderer.enabled = true;
		}
	}

	public void hideAllAnimations()
	{
		foreach(AnimationData animation_data in _animation_list.Values)
		{
			hideFramesOfAnimation(animation_data);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if(_play_animation)
		{
		}
		 
	}

	void OnGUI()
	{
		// Uses _selected_anim_data unchecked, so createNewAnimation must run before the editor is
		// turned on.
		if(_is_animation_editor_on)
		{
			_frame_window_rect =  GUI.Window(1, _frame_window_rect, frameWindow, "Animation Frames");
			// The vertex count follows the frame count on each call, so added frames join the line
			// at once.
			_line_renderer.SetVertexCount(_selected_anim_data.frame_list.Count);
			for(int i = 0; i < _selected_anim_data.frame_list.Count; i++)
			{
				GameObject frame = _selected_anim_data.frame_list[i];
				_line_renderer.SetPosition(i,frame.transform.position);
			}
		}
	}

	void OnDrawGizmos()
	{
	}
	

	private void frameWindow(int _window_id)
	{ 
		if(GUI.Button(new Rect(10, 10, 70, 25), "Add Frame") )
		{
			addFrame();
		}

		for(int i = 0; i < _selected_anim_data.frame_list.Count;i++)
		{
			// Frame buttons sit 25 px apart from x 20 and are labelled from 1.
			GUI.Button(new Rect(20+(i*25), 40, 20, 50), (i+1).ToString());
		}

		// Placed 80 px from the right edge: x 320 for the default 400 px width.
		if( GUI.Button(new Rect(_frame_window_rect.width-80,10, 70, 25), "Test Anim"))
		{
			playAnimation(_selected_anim_data);
		}
		// Lets the whole window be dragged; the moved rect comes back through GUI.Window into
		// _frame_window_rect.
		GUI.DragWindow();
	}

	public void addFrame()
	{
		GameObject object_to_select_on_add = _selected_anim_data.AddFrame();
		_move_objects.setSelectedObject(object_to_select_on_add);
	}

	public void addFrame(Vector3 position, Vector3 rotation, Vector3 scale)
	{
		GameObject object_to_select_on_add = _selected_anim_data.AddFrame(position,rotation,scale);
		_move_objects.setSelectedObject(object_to_select_on_add);
	}

	private void playAnimation(AnimationData anim_data)
	{
		_play_animation = true;
		// Positions and rotations are copied now, so moving frames during playback does not change
		// the running path.
		_anim_points_position = new Vector3[anim_data.frame_list.Count];
		_anim_points_rotation =  new Vector3[anim_data.frame_list.Count];
		for(int i = 0; i < anim_data.frame_list.Count;i++)
		{
			_anim_points_position[i] = anim_data.frame_list[i].transform.position;
			_anim_points_rotation[i] = anim_data.frame_list[i].transform.localEulerAngles;
		}
		hideFramesOfAnimation(_selected_anim_data);
		// Both coroutines run side by side, one stepping position and one rotation.
		StartCoroutine("InterPolatePosition");
		StartCoroutine("InterPolateRotation");
	}
	
	IEnumerator InterPolatePosition()
	{
		// Duration is frames over FPS: 6 frames give 6 / 24 = 0.25 s.
		float duration = _anim_points_position.Length / (float)Config.FPS;
		IEnumerable<Vector3> points_position = Interpolate.NewBezier(Interpolate.Ease(Interpolate.EaseType.Linear), _anim_points_position, duration);
		Vector3 original_pos = _selected_anim_data.base_sprite.transform.position;
		foreach (Vector3 pos in points_position) 
		{
			_selected_anim_data.base_sprite.transform.position = pos;

			// Once the sprite comes within 0.1 units of the last frame, it is put back at its
			// starting position.
			if(Vector3.Distance(_selected_anim_data.base_sprite.transform.position,_selected_anim_data.frame_list[_selected_anim_data.frame_list.Count-1].transform.position) < 0.1f )
			{
				_selected_anim_data.base_sprite.transform.position = original_pos;
			}
			
			// Waiting zero seconds resumes on a later frame, so one curve point is applied per
			// frame.
			yield return new WaitForSeconds(0f);
		}

	}

	IEnumerator InterPolateRotation()
	{
		float duration = _anim_points_rotation.Length / (float)Config.FPS;
		IEnumerable<Vector3> points_rotation = Interpolate.NewBezier(Interpolate.Ease(Interpolate.EaseType.Linear), _anim_points_rotation, duration);
		Vector3 original_rot = _selected_anim_data.base_sprite.transform.localEulerAngles;
		foreach (Vector3 rot in points_rotation) 
		{
			_selected_anim_data.base_sprite.transform.rotation = Quaternion.Euler(rot);
			// Compares Euler angles with the same 0.1 tolerance and restores the rotation taken
			// before the run.
			if(Vector3.Distance(_selected_anim_data.base_sprite.transform.localEulerAngles,_selected_anim_data.frame_list[_selected_anim_data.frame_list.Count-1].transform.localEulerAngles)<0.1f )
			{
				_selected_anim_data.base_sprite.transform.rotation = Quaternion.Euler(original_rot);
			}
			
			yield return new WaitForSeconds(0f);
		}
		
	}

}
