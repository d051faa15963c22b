using UnityEngine;

public class CellInput : MonoBehaviour 
{
	public GameObject [] SurroundingCells;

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
			MainStr = transform.name.ToString().Split('_')[1];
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
	
	void OnMouseDown()
	{
	}
	
}
