/*
 * A custom cursor that follows the mouse while SudokuGameManager's cursorType equals its type, and
 * destroys itself once a different type is selected.
 */
using UnityEngine;

public class SudokuCursorManager : MonoBehaviour {

    public string type = string.Empty;

	void Start () 
    {
        
	}
	
	void Update () 
    {
        if (GameObject.Find("gameManager").GetComponent<SudokuGameManager>().cursorType == type)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            // Follows only while the mouse ray hits a collider; otherwise the cursor stays where
            // it was last placed.
            if (Physics.Raycast(ray, out hit))
            {
                // Placed 50 units in front of the camera at the mouse position.
                transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 50));
            }
        }
        else
            Destroy(gameObject);

	}
}
