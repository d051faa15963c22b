using UnityEngine;
using System.Collections.Generic;

public class AnimationData {
	private GameObject _base_sprite;
	
	private Vector3 [] _frames_position;
	private Vector3 [] _frames_rotation;
	private Vector3 [] _frames_scale;
	
	private List<GameObject> _frame_list = new List<GameObject>();
	
	
	public AnimationData(GameObject base_sprite){
		_base_sprite = base_sprite;
		
		// add the base sprite as the first frame
		_frame_list.Add(_base_sprite);
	}
	
	/// <summary>
	/// This constructor leaves the frame list empty, and the arrays are stored by reference, not
	/// copied.
	/// </summary>
	public AnimationData(GameObject base_sprite, Vector3[] frames_position, Vector3 [] frames_rotation, Vector3[] frames_scale){
		_base_sprite = base_sprite;
		_frames_position = frames_position;
		_frames_rotation = frames_rotation;
		_frames_scale = frames_scale;
	}
	
	
	public GameObject base_sprite{
		get { return _base_sprite; } 
	}
	
	public List<GameObject> frame_list{
		get { return _frame_list; } 
	}
	
	public Vector3 [] frames_position{
		get { return _frames_position; } 
	}
	
	public Vector3 [] frames_rotation{
		get { return _frames_rotation; } 
	}
	
	public Vector3 [] frames_scale{
		get { return _frames_scale; } 
	}
	
	
	// A new frame is added by copying the last
	// one in the queue so the whole animation 
	// can be decided in the form of a
	// general shape that moves forwards
	public GameObject AddFrame(){
		// Needs at least one frame; with an empty list the index is -1 and this throws.
		GameObject last_frame = _frame_list[_frame_list.Count - 1];
		// The clone keeps the last frame's position, rotation and scale.
		GameObject new_frame = GameObject.Instantiate(last_frame, last_frame.transform.position, last_frame.transform.rotation) as GameObject;
		
		// remove sprite text since not yet implemented
		Sprite current_sprite = new_frame.GetComponent<Sprite>();
		current_sprite._sprite_text_object = null;
		
		_frame_list.Add(new_frame);
		
		return new_frame;
	}
	
	
	public GameObject AddFrame(Vector3 position, Vector3 rotation, Vector3 scale){
		GameObject last_frame = _frame_list[_frame_list.Count - 1];
		// Rotation is read as Euler angles in degrees, e.g. (0, 0, 90) turns a quarter turn about
		// Z.
		GameObject new_frame = GameObject.Instantiate(last_frame, position, Quaternion.Euler(rotation)) as GameObject;
		
		// remove sprite text since not yet implemented
		Sprite current_sprite = new_frame.GetComponent<Sprite>();		
		current_sprite._sprite_text_object = null;
		
		// Set after cloning because Instantiate takes only position and rotation.
		new_frame.transform.localScale = scale;
		
		_frame_list.Add(new_frame);
		
		return new_frame;
	}
	 
}
