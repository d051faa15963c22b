using UnityEngine;

public class CellManager : MonoBehaviour 
{
	public GameObject Cell;

	public Material [] cellMaterials;
	
	float offsetX = 81.0f;
	float offsetY = 76.0f;

	// Use this for initialization
	void Start () 
	{
		// Deactivates the manager itself once the grid is built.
		gameObject.active = false;
		int count = 0;
		
		int [,] cell = new int[8,8];
		
		for(int j = 0; j < 8; j++)
		{
			for(int i = 0; i < 8; i++)
			{
				// Cells are laid out in rows 81 units apart horizontally and 76 units apart
				// vertically, numbered row by row from 0.
				Object cellObject = Instantiate(Cell, new Vector3(transform.localPosition.x + (offsetX * i), transform.localPosition.y - (offsetY*j), transform.localPosition.z), transform.rotation);
				(cellObject as GameObject).name = "Cell_" + count++;
				// Randomly picks one of the cell materials for this cell.
				cell[j,i] = Random.Range(0,cellMaterials.Length);
				
				// Rerolls while this cell matches the two cells to its left or the two above it.
				while((i > 1) && (cell[j,i] == cell[j,i-2] && cell[j,i] == cell[j,i-1]) || (j > 1) && (cell[j,i] == cell[j-2,i] && cell[j,i] == cell[j-1,i]))
				{
					cell[j,i] = Random.Range(0,cellMaterials.Length);
				}
				
				(cellObject as GameObject).renderer.material = cellMaterials[cell[j,i]];
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnMouseDown()
	{
	}
}
