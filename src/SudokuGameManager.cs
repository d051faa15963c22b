/*
 * Runs a 16-tile puzzle in which the player picks one of four cursor icons and clicks tiles to
 * advance their texture stage until each tile's stage equals its clickNumber. Start indexes the
 * tiles by tilePosition. Each frame, Update syncs the system cursor with the hint panel and
 * recounts completion after a change. It then handles clicks through one raycast, tiles first and
 * icons second. cursorType links the two click paths, and clicks are ignored while the hint panel
 * is open. showFinalStateOFMiniGame jumps every tile to its last texture.
 */
using UnityEngine;

public class SudokuGameManager : MonoBehaviour
{
	
	
	public GameObject cursor_circle;
	public GameObject cursor_circle2;
	public GameObject cursor_triangle;
	public GameObject cursor_square;
	
	public GameObject[] tile;
	
	public string cursorType = string.Empty;
	
	private bool checkEndGame;
	private int complated;
	
	public GameObject end_sprite;
	GameObject end_sprite_instance;
	
	GameObject cursor;
	public GameObject[] _inv_cursors;
	
	void Start () {
		// Each index i receives the Player-tagged object whose tilePosition is i. With duplicates
		// the last one found wins, and a position no object has leaves its slot null.
		tile = new GameObject[16];
		for (int i = 0; i < 16; i++) 
		{
			foreach(var tileObject in GameObject.FindGameObjectsWithTag("Player"))
			{
				if(tileObject.GetComponent<tile>().tilePosition == i){
					tile[i] = tileObject;

				}
			}
		}
	}
	
	void Update () {
		
		// While the hint is open the system cursor is shown and the picked cursor object hidden.
		// Once the hint closes, the system cursor is hidden only if a cursor has been picked, so
		// before the first pick the pointer stays visible.
		if(GameObject.Find("?").GetComponent<MiniGameHint>().activeB)
			{
				Screen.showCursor = true;
				if(cursor)
				{
				cursor.GetComponent<MeshRenderer>().enabled = false;
				}
			}
			else 
			{
				if(cursor)
				{
				Screen.showCursor = false;
				cursor.GetComponent<MeshRenderer>().enabled = true;
				}
			}
		
		// Only a tile click that changed a stage sets this flag, and both branches clear it, so
		// the 16-tile count runs once per change rather than every frame.
		if(checkEndGame)
		{
			complated = 0;
			foreach (var tileObject in tile) 
			{
			 if(tileObject.GetComponent<tile>().textureStage == tileObject.GetComponent<tile>().clickNumber)
				{
				 complated ++;	
				}
			}
			
			// Example: a tile with clickNumber 2 and textureStage 0 counts after two clicks with
			// its cursor. All 16 must match before the end sprite is spawned at z 50.
			if(complated == 16){
				
			GameObject.Find("nex_button_animation").GetComponent<SkipButtonAnimation>().detectedTexture = 28; //Detect object for AD
				
			end_sprite_instance = Instantiate(end_sprite, new Vector3(0,0,50), Quaternion.identity) as GameObject;

			checkEndGame = false;
			}
			else 
			{
				checkEndGame = false;
			}
		} 
		
		// Construct a ray from the current mouse coordinates
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo;
		// Everything below, icon picking included, needs the ray to hit a collider; a click on
		// empty space does nothing.
		if(Physics.Raycast(ray,out hitInfo)){
		if(hitInfo.collider.gameObject.tag=="Player"&&Input.GetMouseButtonDown(0))
				{
				if(!GameObject.Find("?").GetComponent<MiniGameHint>().activeB)
				{	
					// Each cursor acts on its own four tile indices. The sets {0,1,4,5},
					// {8,9,12,13}, {2,3,6,7} and {10,11,14,15} cover all 16 with no overlap, so
					// each tile answers to exactly one cursor.
					if(cursorType == "icon_circle")
					{
							if(hitInfo.collider.gameObject==tile[0]||hitInfo.collider.gameObject==tile[1]||hitInfo.collider.gameObject==tile[4]||hitInfo.collider.gameObject==tile[5]){
								// A tile already at its clickNumber is left alone, so stages never
								// pass the target and extra clicks trigger no recount.
								if(hitInfo.collider.gameObject.GetComponent<tile>().textureStage != hitInfo.collider.gameObject.GetComponent<tile>().clickNumber){
							 		hitInfo.collider.gameObject.GetComponent<tile>().textureStage += 1 ;
									checkEndGame = true;
								}
							}						
					}
					
					
					if(cursorType == "icon_circle2")
					{
							if(hitInfo.collider.gameObject==tile[12]||hitInfo.collider.gameObject==tile[8]||hitInfo.collider.gameObject==tile[9]||hitInfo.collider.gameObject==tile[13]){
								if(hitInfo.collider.gameObject.GetComponent<tile>().textureStage != hitInfo.collider.gameObject.GetComponent<tile>().clickNumber){
							 		hitInfo.collider.gameObject.GetComponent<tile>().textureStage += 1 ;
									checkEndGame = true;
								}
							}						
					}
					

					if(cursorType == "icon_triangle")
					{
							if(hitInfo.collider.gameObject==tile[2]||hitInfo.collider.gameObject==tile[3]||hitInfo.collider.gameObject==tile[6]||hitInfo.collider.gameObject==tile[7]){
								if(hitInfo.collider.gameObject.GetComponent<tile>().textureStage != hitInfo.collider.gameObject.GetComponent<tile>().clickNumber){
							 		hitInfo.collider.gameObject.GetComponent<tile>().textureStage += 1 ;
									checkEndGame = true;
								}
							}						
					}
					
					
					if(cursorType == "icon_square")
					{
							if(hitInfo.collider.gameObject==tile[10]||hitInfo.collider.gameObject==tile[11]||hitInfo.collider.gameObject==tile[14]||hitInfo.collider.gameObject==tile[15]){
								if(hitInfo.collider.gameObject.GetComponent<tile>().textureStage != hitInfo.collider.gameObject.GetComponent<tile>().clickNumber){
							 		hitInfo.collider.gameObject.GetComponent<tile>().textureStage += 1 ;
									checkEndGame = true;
								}
							}						
					}
				}		
			}

			
			
			//Click Logic
			if(Input.GetMouseButtonDown(0))
			{
			if(!GameObject.Find("?").GetComponent<MiniGameHint>().activeB)
				{	
				// Tile clicks were handled above in the same frame, so a newly chosen cursorType
				// applies from the next click on. Re-clicking the icon already chosen is skipped
				// by the cursorType test.
				if(hitInfo.collider.gameObject.name=="icon_circle" && cursorType != hitInfo.collider.gameObject.name)
			 	{
				 	cursorType = hitInfo.collider.gameObject.name;
					cursor = Instantiate(cursor_circle, hitInfo.collider.gameObject.transform.position, Quaternion.identity) as GameObject;		
					
					
				 // The chosen icon drops to half alpha and the other three return to full, keeping
				 // their RGB. The branches show _inv_cursors ordered circle, circle2, square,
				 // triangle.
				 _inv_cursors[0].transform.renderer.material.color = new Color(_inv_cursors[0].transform.renderer.material.color.r, _inv_cursors[0].transform.renderer.material.color.g, _inv_cursors[0].transform.renderer.material.color.b, 0.5f);
				 _inv_cursors[1].transform.renderer.material.color = new Color(_inv_cursors[1].transform.renderer.material.color.r, _inv_cursors[1].transform.renderer.material.color.g, _inv_cursors[1].transform.renderer.material.color.b, 1f);
				 _inv_cursors[2].transform.renderer.material.color = new Color(_inv_cursors[2].transform.renderer.material.color.r, _inv_cursors[2].transform.renderer.material.color.g, _inv_cursors[2].transform.renderer.material.color.b, 1f);
				 _inv_cursors[3].transform.renderer.material.color = new Color(_inv_cursors[3].transform.renderer.material.color.r, _inv_cursors[3].transform.renderer.material.color.g, _inv_cursors[3].transform.renderer.material.color.b, 1f);
					

				}
				 if(hitInfo.collider.gameObject.name=="icon_circle2" && cursorType != hitInfo.collider.gameObject.name)
			 	{
				 	cursorType = hitInfo.collider.gameObject.name;
					cursor = Instantiate(cursor_circle2, hitInfo.collider.gameObject.transform.position, Quaternion.identity) as GameObject;	
					
					
				 _inv_cursors[0].transform.renderer.material.color = new Color(_inv_cursors[0].transform.renderer.material.color.r, _inv_cursors[0].transform.renderer.material.color.g, _inv_cursors[0].transform.renderer.material.color.b, 1f);
				 _inv_cursors[1].transform.renderer.material.color = new Color(_inv_cursors[1].transform.renderer.material.color.r, _inv_cursors[1].transform.renderer.material.color.g, _inv_cursors[1].transform.renderer.material.color.b, 0.5f);
				 _inv_cursors[2].transform.renderer.material.color = new Color(_inv_cursors[2].transform.renderer.material.color.r, _inv_cursors[2].transform.renderer.material.color.g, _inv_cursors[2].transform.renderer.material.color.b, 1f);
				 _inv_cursors[3].transform.renderer.material.color = new Color(_inv_cursors[3].transform.renderer.material.color.r, _inv_cursors[3].transform.renderer.material.color.g, _inv_cursors[3].transform.renderer.material.color.b, 1f);
	

				}
			 	if(hitInfo.collider.gameObject.name=="icon_square" && cursorType != hitInfo.collider.gameObject.name)
			 	{
				 	cursorType = hitInfo.collider.gameObject.name;
					cursor = Instantiate(cursor_square, hitInfo.collider.gameObject.transform.position, Quaternion.identity) as GameObject;	
					
					
				 _inv_cursors[0].transform.renderer.material.color = new Color(_inv_cursors[0].transform.renderer.material.color.r, _inv_cursors[0].transform.renderer.material.color.g, _inv_cursors[0].transform.renderer.material.color.b, 1f);
				 _inv_cursors[1].transform.renderer.material.color = new Color(_inv_cursors[1].transform.renderer.material.color.r, _inv_cursors[1].transform.renderer.material.color.g, _inv_cursors[1].transform.renderer.material.color.b, 1f);
				 _inv_cursors[2].transform.renderer.material.color = new Color(_inv_cursors[2].transform.renderer.material.color.r, _inv_cursors[2].transform.renderer.material.color.g, _inv_cursors[2].transform.renderer.material.color.b, 0.5f);
				 _inv_cursors[3].transform.renderer.material.color = new Color(_inv_cursors[3].transform.renderer.material.color.r, _inv_cursors[3].transform.renderer.material.color.g, _inv_cursors[3].transform.renderer.material.color.b, 1f);
	

				}
			  
				 if(hitInfo.collider.gameObject.name=="icon_triangle" && cursorType != hitInfo.collider.gameObject.name)
			 	{
				 	cursorType = hitInfo.collider.gameObject.name;
					cursor = Instantiate(cursor_triangle, hitInfo.collider.gameObject.transform.position, Quaternion.identity) as GameObject;	
					
					
				 _inv_cursors[0].transform.renderer.material.color = new Color(_inv_cursors[0].transform.renderer.material.color.r, _inv_cursors[0].transform.renderer.material.color.g, _inv_cursors[0].transform.renderer.material.color.b, 1f);
				 _inv_cursors[1].transform.renderer.material.color = new Color(_inv_cursors[1].transform.renderer.material.color.r, _inv_cursors[1].transform.renderer.material.color.g, _inv_cursors[1].transform.renderer.material.color.b, 1f);
				 _inv_cursors[2].transform.renderer.material.color = new Color(_inv_cursors[2].transform.renderer.material.color.r, _inv_cursors[2].transform.renderer.material.color.g, _inv_cursors[2].transform.renderer.material.color.b, 1f);
				 _inv_cursors[3].transform.renderer.material.color = new Color(_inv_cursors[3].transform.renderer.material.color.r, _inv_cursors[3].transform.renderer.material.color.g, _inv_cursors[3].transform.renderer.material.color.b, 0.5f);
					

				}
				
				
				}
			   }
			
		}
		
	}
	
	public void showFinalStateOFMiniGame()
	{
		GameObject tiles = GameObject.Find("Tiles");
		if(tiles!=null)
		{
			foreach(Transform tile in tiles.transform)
			{
				tile currenttile = tile.GetComponent<tile>();
				if(currenttile!=null)
				{
					// This sets stage and clickNumber to the same last index, so these tiles stop
					// accepting clicks and cannot set checkEndGame again.
					currenttile.applyCorrectTileTexture();	
				}
			}
		}
		checkEndGame = false; // Put flag in stop checking for puzzly completion. 
	}
	
	
}
