/*
 * Resize handle like RightDrag but vertical: dragging up after pressing on this object grows
 * _button's z scale by 8 per Update and moves _top_arrow up by 4, and dragging down does the
 * reverse. Selection comes from a raycast through the cursor with hits sorted by z, and releasing
 * the left button ends the drag. The z scale never goes below 10.
 */
using UnityEngine;

public class TopDrag : MonoBehaviour 
{
	private Vector3 _min_scale = new Vector3(10,10,10);
	private Vector3 _old_mouse_pos;
	private Vector3 _new_mouse_pos;
	private float _increment_value = 8f;
	public GameObject _button;
	public GameObject _down_arrow;
	public GameObject _top_arrow;
	
	private bool _is_selected;

	// Update is called once per frame
	void Update () 
	{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit[] hits = Physics.RaycastAll(ray);
		int i = 0;
		if(hits.Length > 0)
		{
			// Hits are ordered by ascending z, though every hit is then checked for this object.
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
				
				// Only an enabled renderer counts, so a hidden handle cannot be grabbed.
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
		// Screen y grows upward, so moving the mouse up enlarges the button, by one 8-unit step at
		// most per Update.
		if(_new_mouse_pos.y > _old_mouse_pos.y)
		{
			if( (_button.transform.localScale+(new Vector3(0,0,_increment_value))).z >= _min_scale.z )
			{
				_button.transform.localScale += new Vector3(0,0,_increment_value);
				_top_arrow.transform.position += new Vector3(0,_increment_value/2,0);
				_old_mouse_pos = _new_mouse_pos;
			}
		}else if(_new_mouse_pos.y < _old_mouse_pos.y)
		{
			// The reference point stays put when a shrink is refused, so the mouse must come back
			// above it before growing resumes.
			if( (_button.transform.localScale-(new Vector3(0,0,_increment_value))).z >= _min_scale.z)
			{
				_button.transform.localScale -= new Vector3(0,0,_increment_value);
				_top_arrow.transform.position += new Vector3(0,-_increment_value/2,0);
				_old_mouse_pos = _new_mouse_pos;
			}
		}
	}
}
