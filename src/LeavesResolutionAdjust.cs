/*
 * Fits the mini game's layout to the screen: Start sets the orthographic camera to half the screen
 * height, one world unit per pixel, and, when GameGlobals supplies a ResolutionManager, moves the
 * listed objects and text meshes by its ratios.
 */
using UnityEngine;


public class LeavesResolutionAdjust : MonoBehaviour {
	
	public GameObject[] _game_object_to_adjust;
	public GameObject[] _text_mesh_objects;
	public GameObject[] _gui_text_objects;
	
	Vector2 base_point = new Vector2(0,0);
	
	private ResolutionManager _resolution_manager;
	
	void Start () {
		if(GameObject.Find("GameGlobals") != null)
		{
			_resolution_manager = GameObject.Find("GameGlobals").GetComponent<ResolutionManager>();
		}
		Camera.main.orthographicSize = Screen.height/2;
		// Without GameGlobals there are no ratios, so the objects keep their places and sizes.
		if(_resolution_manager != null)
		{
			adjustObjectAsPerResolution();
		}
	}

	void Update () {
	}
	
	private void adjustObjectAsPerResolution()
	{
		foreach(GameObject obj in _game_object_to_adjust)
		{
			Vector2 vector = (Vector2)obj.transform.position;
			// With base_point at the origin, x is multiplied by the x ratio and y by the y ratio:
			// x = 200 with a ratio of 0.5 gives 200 - 200*0.5 = 100.
			vector = new Vector2((vector.x - (vector.x-base_point.x)*(1-_resolution_manager.x_resolution_ration)),
									(vector.y -1*(vector.y+base_point.y)*(1-_resolution_manager.y_resolution_ration)));
			obj.transform.position = new Vector3(vector.x,vector.y,obj.transform.position.z);
			// Scales x and z by the ratios and sets y to 1; the text meshes below are only moved.
			obj.transform.localScale = new Vector3(obj.transform.localScale.x * _resolution_manager.x_resolution_ration,1,obj.transform.localScale.z * _resolution_manager.y_resolution_ration);
		}
		
		foreach(GameObject obj in _text_mesh_objects)
		{
			Vector2 vector = (Vector2)obj.transform.position;
			vector = new Vector2((vector.x - (vector.x-base_point.x)*(1-_resolution_manager.x_resolution_ration)),
									(vector.y -1*(vector.y+base_point.y)*(1-_resolution_manager.y_resolution_ration)));
			
			obj.transform.position = new Vector3(vector.x,vector.y,obj.transform.position.z);
		}
		
	}
}
