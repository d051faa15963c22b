using UnityEngine;
using System.Collections.Generic;

public class CellInput : MonoBehaviour 
{
	public GameObject [] SurroundingCells;
	/// <summary>
	/// The cube prefab (with cubeAnimation) sent to the big gem from each cell of a line.
	/// </summary>
	public GameObject cube;
	/// <summary>
	/// The materials a cell of a line may take anew, as CellManager's.
	/// </summary>
	public Material [] cellMaterials;

	/// <summary>
	/// The cell clicked first, waiting for a click on one of its neighbours.
	/// </summary>
	private static CellInput _selected_cell;

	private string temp = string.Empty;
	private string MainStr = string.Empty;
	private string RightCellStr = string.Empty;
	private string LeftCellStr = string.Empty;
	private string BottomCellStr = string.Empty;
	private string TopCellStr = string.Empty;
	
	private int RightCellInt;
	private int LeftCellInt;
	private int BottomCellInt;
	private int TopCellInt;



	// Use this for initialization
	void Start () 
	{
		if(transform.tag != "FirstCell")
		{
			// Cell index is the text after the first "_" in the name, from 0 to 63 on an 8-wide
			// grid.
			MainStr = transform.name.Split('_')[1];
			TopCellInt = int.Parse(MainStr) - 8;
			TopCellStr = TopCellInt.ToString();
			BottomCellInt = int.Parse(MainStr) + 8;
			BottomCellStr = BottomCellInt.ToString();
			RightCellInt = int.Parse(MainStr) + 1;
			RightCellStr = RightCellInt.ToString();
			LeftCellInt = int.Parse(MainStr) - 1;
			LeftCellStr = LeftCellInt.ToString();
			
			// Slots hold neighbours in this order: 0 right, 1 bottom, 2 left, 3 top. Edge cells
			// leave out slots that would point off the grid or wrap to another row.
			if((int.Parse(MainStr)%8) == 0)
			{
				// Cell 0 is the top-left corner and cell 56 is the bottom-left corner.
				if(MainStr != "0")
				{	
					if(MainStr != "56")
					{
						SurroundingCells[0] = GameObject.Find("Cell_" + RightCellStr);
						SurroundingCells[1] = GameObject.Find("Cell_" + BottomCellStr);
						SurroundingCells[3] = GameObject.Find("Cell_" + TopCellStr);
					}
					else
					{
						SurroundingCells[0] = GameObject.Find("Cell_" + RightCellStr);
						SurroundingCells[3] = GameObject.Find("Cell_" + TopCellStr);
					}
				}
				else
				{
					SurroundingCells[0] = GameObject.Find("Cell_" + RightCellStr);
					SurroundingCells[1] = GameObject.Find("Cell_" + BottomCellStr);
				}
			}
			else if((int.Parse(MainStr)%8) == 7)
			{
				// Cell 7 is the top-right corner and cell 63 is the bottom-right corner.
				if(MainStr != "7")
				{
					if(MainStr != "63")
					{	
						SurroundingCells[1] = GameObject.Find("Cell_" + BottomCellStr);
						SurroundingCells[2] = GameObject.Find("Cell_" + LeftCellStr);
						SurroundingCells[3] = GameObject.Find("Cell_" + TopCellStr);
					}
					else
					{
						SurroundingCells[2] = GameObject.Find("Cell_" + LeftCellStr);
						SurroundingCells[3] = GameObject.Find("Cell_" + TopCellStr);
					}
				}
				else
				{
					SurroundingCells[1] = GameObject.Find("Cell_" + BottomCellStr);
					SurroundingCells[2] = GameObject.Find("Cell_" + LeftCellStr);
				
				}
			}
			else if(int.Parse(MainStr) > 0 && int.Parse(MainStr) < 7)
			{
				SurroundingCells[0] = GameObject.Find("Cell_" + RightCellStr);
				SurroundingCells[1] = GameObject.Find("Cell_" + BottomCellStr);
				SurroundingCells[2] = GameObject.Find("Cell_" + LeftCellStr);
			}
			else if(int.Parse(MainStr) > 56 && int.Parse(MainStr) < 63)
			{
				SurroundingCells[0] = GameObject.Find("Cell_" + RightCellStr);
				SurroundingCells[2] = GameObject.Find("Cell_" + LeftCellStr);
				SurroundingCells[3] = GameObject.Find("Cell_" + TopCellStr);
			}
			else
			{
				SurroundingCells[0] = GameObject.Find("Cell_" + RightCellStr);
				SurroundingCells[1] = GameObject.Find("Cell_" + BottomCellStr);
				SurroundingCells[2] = GameObject.Find("Cell_" + LeftCellStr);
				SurroundingCells[3] = GameObject.Find("Cell_" + TopCellStr);
			}
		}
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// A click on a neighbour of the cell clicked before swaps their materials and clears the
	/// lines they make; a click on any other cell picks that cell instead.
	/// </summary>
	void OnMouseDown()
	{
		if(_selected_cell != null && System.Array.IndexOf(_selected_cell.SurroundingCells, gameObject) >= 0)
		{
			Material selected_material = _selected_cell.renderer.sharedMaterial;
			_selected_cell.renderer.material = renderer.sharedMaterial;
			renderer.material = selected_material;
			_selected_cell.clearLines();
			clearLines();
			_selected_cell = null;
		}
		else
		{
			_selected_cell = this;
		}
	}

	/// <summary>
	/// Each cell of a line of three or more of this cell's material through it, across (slots 0
	/// and 2) or down (slots 1 and 3), sends a cube of that material to the big gem and takes a
	/// new material.
	/// </summary>
	private void clearLines()
	{
		List<GameObject> matched = new List<GameObject>();
		foreach(List<GameObject> line in new List<GameObject>[] { lineThrough(0, 2), lineThrough(1, 3) })
		{
			if(line.Count >= 3)
			{
				matched.AddRange(line);
			}
		}
		foreach(GameObject cell in new HashSet<GameObject>(matched))
		{
			GameObject cube_object = (GameObject)Instantiate(cube, cell.transform.position, cell.transform.rotation);
			cube_object.renderer.material = cell.renderer.sharedMaterial;
			cell.renderer.material = cellMaterials[Random.Range(0, cellMaterials.Length)];
		}
	}

	/// <summary>
	/// This cell and the cells of its material that follow it without a gap through the two
	/// given neighbour slots.
	/// </summary>
	private List<GameObject> lineThrough(int slot, int opposite_slot)
	{
		List<GameObject> line = new List<GameObject>();
		line.Add(gameObject);
		foreach(int direction in new int[] { slot, opposite_slot })
		{
			GameObject next = SurroundingCells[direction];
			while(next != null && next.renderer.sharedMaterial == renderer.sharedMaterial)
			{
				line.Add(next);
				next = next.GetComponent<CellInput>().SurroundingCells[direction];
			}
		}
		return line;
	}
}
