/*
 * Runs a sliding puzzle of eight numbered tiles and one empty tile on a three-by-three grid. Start
 * deals each tile a random target id and keeps the deal solvable. gameLogic starts a slide when a
 * neighbour of "tile_empty" is clicked, and moveFunction animates the swap over several frames,
 * raising check when done. Update then counts the tiles standing on their id's cell. Eight correct
 * tiles set win, which blocks further clicks and spawns the end prefab once, unless
 * showFinalStateOFMiniGame marked the game skipped.
 */
using UnityEngine;
using System.Collections.Generic;
public class TilePuzzleManager : MonoBehaviour {
	
	
	public List<GameObject> Tiles;
	GameObject[] cubesPosition;
	
	
	int ID;
	bool move;
	
	
	GameObject SelectedTile;
	GameObject EmptyTile;
	Vector3 SelectedTilePosition;
	Vector3 EmptyTilePosition;
	public bool check;
	bool win;
	bool spwned;
	int doneTiles;
	
	public GameObject prefabEndGame;
	
	private bool _is_minigame_skipped = false;
	
	
	// Use this for initialization
	void Start () {
		// The eight slots hold tiles, not positions. Each random draw repeats until it lands on an
		// unused slot, which relies on there being no more than eight non-empty tiles.
		cubesPosition = new GameObject[8];
		foreach (var tile in GameObject.FindGameObjectsWithTag("Player"))
			{
				if(tile.name!="tile_empty")
				{
					Tiles.Add(tile);
				}
			}
		
		for(int i = 0; i < Tiles.Count; i ++){
			int rndTile = Random.Range(0,8);
			while(cubesPosition[rndTile]!=null){
				rndTile = Random.Range(0,8);
			}
			
			cubesPosition[rndTile] = Tiles[i];		
		}
		
		// IDs follow the shuffled slot order, so each tile's target cell differs from where it
		// starts. Every slot must be filled, or tile is null and this throws.
		foreach(var tile in cubesPosition){
			if(tile.name!="tile_empty"){
				tile.GetComponent<PuzzleTile>().tileID = ID;
				ID ++;
			}
		}
		
		// On three columns a slide keeps the parity of the ids' inversions in reading order, so
		// only an even deal can be solved; an odd one swaps the first two ids.
		int inversions = 0;
		foreach(var a in Tiles){
			foreach(var b in Tiles){
				if((a.transform.position.y > b.transform.position.y || (a.transform.position.y == b.transform.position.y && a.transform.position.x < b.transform.position.x)) && a.GetComponent<PuzzleTile>().tileID > b.GetComponent<PuzzleTile>().tileID)
					inversions ++;
			}
		}
		if(inversions % 2 == 1){
			cubesPosition[0].GetComponent<PuzzleTile>().tileID = 1;
			cubesPosition[1].GetComponent<PuzzleTile>().tileID = 0;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(check){
			doneTiles = 0;
			for(int i = 0; i < 8; i ++){
				foreach(var tile in Tiles){
					if(tile.GetComponent<PuzzleTile>().tileID == i){
						// Id i belongs in column i%3 and row i/3, at x = col*142 - 152 and y = 189
						// - row*140. So id 4 belongs at (-10, 49) and id 7 at (-10, -91). The
						// exact == test works because moveFunction snaps tiles to exact positions.
						if(tile.transform.position.x == 0 + (i - Mathf.FloorToInt(i/3) * 3) * 142 - 152){
							if(tile.transform.position.y == 189 - Mathf.FloorToInt(i/3) * 140){
								doneTiles ++;
							}
						}
					}
				}
			}
			
			check = false;
		}
		
		// doneTiles keeps its last count between checks, so once win is reached it stays set.
		if(doneTiles == 8)
		win = true;
		
		
		
		if(win&&!spwned&&!_is_minigame_skipped){
			
			GameObject.Find("nex_button_animation").GetComponent<SkipButtonAnimation>().detectedTexture = 29; //Detect object for AD
			
			//fading the puzzle
			Color newColor = GameObject.Find("tile_9").GetComponent<MeshRenderer>().material.color;
			newColor.a = 1;
			GameObject.Find("tile_9").GetComponent<MeshRenderer>().material.color = newColor;
			
			Instantiate(prefabEndGame, new Vector3(0,0,20), Quaternion.identity);
			spwned = true;
		}
		
		
		gameLogic();
	}
	
	void gameLogic(){
		// Construct a ray from the current mouse coordinates
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo;
		if(Physics.Raycast(ray,out hitInfo)){
		if(hitInfo.collider.gameObject.tag=="Player"){
			if(Input.GetMouseButtonDown(0)){
				// While a slide runs, clicks are ignored, so SelectedTile and the stored positions
				// stay fixed until it ends.
				if(!move){
				if(!win)
				{
				if(!GameObject.Find("?").GetComponent<MiniGameHint>().activeB)
				{
				// The tile must share x or y with the empty tile and lie under 150 away.
				// Neighbours are 142 or 140 apart and the cell beyond is 280 or more, so only a
				// direct neighbour moves.
				if(hitInfo.collider.gameObject.transform.position.x == GameObject.Find("tile_empty").transform.position.x || hitInfo.collider.gameObject.transform.position.y == GameObject.Find("tile_empty").transform.position.y){
					
					float distance = Vector3.Distance( hitInfo.collider.gameObject.transform.position, GameObject.Find("tile_empty").transform.position);
					
					if(distance < 150)
					{
						move = true;
						SelectedTile = hitInfo.collider.gameObject;
						EmptyTile = GameObject.Find("tile_empty");
						SelectedTilePosition = SelectedTile.transform.position;
						EmptyTilePosition = GameObject.Find("tile_empty").transform.position;
					}
					
				}
					}
					}
					
			}
			}
		}
		}
		
		
		if(move){
			moveFunction();
		}
	}
	
	void moveFunction(){
		// Each frame both tiles cover 15*deltaTime of the remaining distance, a quarter at 60 fps,
		// so they ease in and never fully arrive on their own.
		SelectedTile.transform.position = Vector3.Lerp(SelectedTile.transform.position, EmptyTilePosition, 15 * Time.deltaTime);
		EmptyTile.transform.position = Vector3.Lerp(EmptyTile.transform.position, SelectedTilePosition, 15 * Time.deltaTime);
		
		float distance = Vector3.Distance(SelectedTile.transform.position, EmptyTilePosition);
		// Once within 0.1, both tiles are snapped onto each other's starting positions exactly, as
		// the == tests in Update need. Setting check then triggers the count.
		if(distance < 0.1){
			EmptyTile.transform.position = SelectedTilePosition;
			SelectedTile.transform.position = EmptyTilePosition;
			
			check = true;
			move = false;
		}
	}
	
	public void showFinalStateOFMiniGame()
	{   
		// Setting the skip flag before win keeps Update from spawning the end prefab or setting
		// detectedTexture. The tiles are placed with the same formula that Update checks.
		_is_minigame_skipped = true;
		win=true;
		for(int i = 0; i < 8; i ++){
			foreach(var tile in Tiles){
				if(tile.GetComponent<PuzzleTile>().tileID == i){
					tile.transform.position = new Vector3(0 + (i - Mathf.FloorToInt(i/3) * 3) * 142 - 152, 189 - Mathf.FloorToInt(i/3) * 140 , tile.transform.position.z);
				}
			}
		}
		Color newColor = GameObject.Find("tile_9").GetComponent<MeshRenderer>().material.color;
		newColor.a = 1;
		GameObject.Find("tile_9").GetComponent<MeshRenderer>().material.color = newColor;
	}
	
	
}
