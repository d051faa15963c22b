/*
 * Resize handle that widens or narrows _button along x while the left mouse button stays held
 * after pressing on this object. Each Update raycasts through the cursor, sorts the hits by z, and
 * starts a drag when this object's visible collider is hit on mouse down; releasing the button
 * ends it. Every step changes the x scale by 8 and shifts _right_arrow by half that, never letting
 * the scale fall below 10.
 */
using UnityEngine;

public class RightDrag : MonoBehaviour
{
	private Vector3 _min_scale = new Vector3(10,10,10);
	private Vector3 _old_mouse_pos;
	private Vector3 _new_mouse_pos;
	private float _increment_value = 8f;
	public GameObject _button;
	public GameObject _left_arrow;
	public GameObject _right_arrow;

	private bool _is_selected;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit[] hits = Physics.RaycastAll(ray);
		int i = 0;
		if(hits.Length > 0)
		{
			// Bubble sort putting hits in ascending z order, smallest z first.
			for(int k = 0; k < hits.Length; k++)
			{
				for(int j = 0; j < hits.Length-1; j++)
				{
					if(hits[j].transform.position.z > hits[j+1].transform.position.z)
					{
						RaycastHit swap_object = hits[j+1];
						hits[j+1] = hits[j];
						hits[j] = swap_object;
					}
				}
			}
			
			
			while (i < hits.Length) 
			{
				
				RaycastHit hit = hits[i];
				
				GameObject game_object = hit.collider.gameObject;
				
				// Hidden handles never start a drag even when the ray hits their collider; a
				// collider without a renderer is no handle.
				if(game_object.transform.renderer != null && game_object.transform.renderer.enabled)
				{
					if(game_object == gameObject && Input.GetMouseButtonDown(0) )
					{
						_is_selected = true;
						// The drag is measured from where it starts.
						_old_mouse_pos = Input.mousePosition;
					}
					
					
				}
				
				i++;
			}
		}
		if(_is_selected)
		{
			MouseDrag();
		}
		if(Input.GetMouseButtonUp(0))
		{
			_is_selected = false;
		}
	}

	void MouseDrag()
	{
		_new_mouse_pos = Input.mousePosition;
		// At most one 8-unit step per Update, however far the mouse moved; _old_mouse_pos moves
		// only when a step is taken, so after a refused shrink the mouse must pass the old point
		// again before growing resumes.
		if(_new_mouse_pos.x > _old_mouse_pos.x)
		{
			if( (_button.transform.localScale+(new Vector3(_increment_value,0,0))).x >= _min_scale.x )
			{
				_button.transform.localScale += new Vector3(_increment_value,0,0);
				_right_arrow.transform.position += new Vector3(_increment_value/2,0,0);
				_old_mouse_pos = _new_mouse_pos;
			}
		}else if(_new_mouse_pos.x < _old_mouse_pos.x)
		{
			// Example: scale 18 shrinks to 10, but at 10 the next result 2 is below the minimum
			// and nothing changes.
			if( (_button.transform.localScale-(new Vector3(_increment_value,0,0))).x >= _min_scale.x )
			{
				_button.transform.localScale -= new Vector3(_increment_value,0,0);
				_right_arrow.transform.position += new Vector3(-_increment_value/2,0,0);
				_old_mouse_pos = _new_mouse_pos;
			}
		}
	}
}
