using UnityEngine;

/// <summary>
/// Moves its object with the mouse while canMove is set and the left button is held, keeping the
/// object's distance from the camera; releasing the button clears canMove.
/// </summary>
public class Drag : MonoBehaviour
{
	public bool canMove;

	void Update()
	{
		if (Input.GetMouseButtonUp(0))
		{
			canMove = false;
		}
		if (canMove && Input.GetMouseButton(0))
		{
			float depth = Camera.main.WorldToScreenPoint(transform.position).z;
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, depth));
		}
	}
}
