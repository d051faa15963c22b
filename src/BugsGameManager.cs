/*
 * Runs the bug-matching mini-game: Start spawns two bugs of each of five colours with child
 * outlines and gives each a random velocity, then Update turns clicks or touches into selections
 * in bugsList. A second pick is compared with the first by object name. On a match, both bugs'
 * deactive flag is set so BugsPlayer flies them off and later clears the list. On a mismatch, red
 * outlines show for a second before the list is cleared. bugsList is shared with BugsPlayer, and
 * two entries block further picks; when no Player-tagged bug remains, the end-game prefab appears
 * once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class BugsGameManager : MonoBehaviour {

	public           GameObject                     bugRedPrefab;
	public           GameObject                     bugOrangePrefab;
	public           GameObject                     bugBrownPrefab;
	public           GameObject                     bugGreenPrefab;
	public           GameObject                     bugBluePrefab;
	public           GameObject                     bug_outline_Prefab1;
	public           GameObject                     bug_outline_Prefab2;
	public           GameObject                     bug_outline_Prefab3;
	public           GameObject                     bug_outline_Prefab4;
	public           GameObject                     bug_outline_Prefab5;
	public           GameObject                     prefabEndGame;

	/// <summary>
	/// Holds the current selection, at most two bugs; the 2 is only the initial capacity.
	/// </summary>
	public           List<GameObject>               bugsList    = new List<GameObject>(2);
	/// <summary>
	/// Speed bands in forceBugs derive from this: maxVelocity/2 is 39 by integer division, so a
	/// fast component is drawn from 39 to 77.
	/// </summary>
	private          int                            maxVelocity = 78;
	/// <summary>
	/// Set once the end prefab is spawned or showFinalStateOFMiniGame is called; it stops gamePlay
	/// and keeps the prefab from spawning again.
	/// </summary>
	private          bool                           endGame;
	private          bool                           canUpdateBugsPosition;
	public           Texture2D[]                    outlineTextures;
	/// <summary>
	/// Stays false until forceBugs has given every bug its velocity, so no input is read before the
	/// bugs move.
	/// </summary>
	private          bool                           startGameLogic;

	// Use this for initialization
	void Start () 
	{
		spawnBugs();

		// Dims every icon to 35% alpha; BugsPlayer restores full alpha on the icon of a matched
		// colour.
		foreach(GameObject go in GameObject.FindGameObjectsWithTag("icon"))
		{
			Color color = go.GetComponent<MeshRenderer>().material.color;
			color.a = 0.35f;
			go.GetComponent<MeshRenderer>().material.color = color;
		}
	}

	// Update is called once per frame
	void Update () 
	{	
		if(startGameLogic)
		{gamePlay();}

		// FindGameObjectsWithTag returns only active objects, so this fires once BugsPlayer has
		// switched every bug inactive.
		if(GameObject.FindGameObjectsWithTag("Player").Length == 0 && !endGame)
		{
			// play animation end game
			GameObject.Find("nex_button_animation").GetComponent<SkipButtonAnimation>().detectedTexture = 29;
			Instantiate(prefabEndGame, new Vector3(0, 0, 2), Quaternion.identity);

			endGame = true;
		}

		
	}

	// Spawn bugs prefabs in scene
	void spawnBugs()
	{	
		// contador counts spawn points in the order found: 0 and 5 give red, 1 and 6 orange, 2 and
		// 7 brown, 3 and 8 green, 4 and 9 blue, so ten points yield one pair per colour and any
		// further point spawns nothing.
		int contador = 0;
		// Each point is moved before use; on a 1024-pixel-wide screen Screen.width/2 is 512, so x
		// is drawn from -537 up to 486, and y likewise from the height.
		foreach(GameObject respawn in GameObject.FindGameObjectsWithTag("Respawn"))
		{	
			// random positioning bugs
			respawn.gameObject.transform.position = new Vector3(Random.Range((Screen.width/2 + 25)*-1, (Screen.width/2) - 25), Random.Range((Screen.height/2 + 25)*-1, (Screen.height/2) - 25),0);

			if(contador == 0 || contador == 5) //  instatiating red bugs and the outline
			{
				GameObject redBugPrefabInstance = (GameObject)Instantiate(bugRedPrefab, respawn.gameObject.transform.position, bugRedPrefab.transform.rotation);
				// The outline starts at z -10 and is parented to the bug so it follows the bug's
				// movement.
				GameObject redOutlinePrefabInstance   = (GameObject)Instantiate(bug_outline_Prefab1, new Vector3(redBugPrefabInstance.transform.position.x,redBugPrefabInstance.transform.position.y,-10), redBugPrefabInstance.transform.rotation);
				
				redOutlinePrefabInstance.transform.parent = redBugPrefabInstance.transform;
			}
			
			if(contador == 1  || contador == 6) //  instatiating orange bugs and the outline
			{
				GameObject orangeBugPrefabInstance = (GameObject)Instantiate(bugOrangePrefab, respawn.gameObject.transform.position, bugOrangePrefab.transform.rotation);
				GameObject orangeOutlinePrefabInstance   = (GameObject)Instantiate(bug_outline_Prefab2, new Vector3(orangeBugPrefabInstance.transform.position.x,orangeBugPrefabInstance.transform.position.y,-10), orangeBugPrefabInstance.transform.rotation);


				
				orangeOutlinePrefabInstance.transform.parent = orangeBugPrefabInstance.transform;
			}
			
			if(contador == 2  || contador == 7) //  instatiating brown bugs and the outline
			{
				GameObject brownBugPrefabInstance = (GameObject)Instantiate(bugBrownPrefab, respawn.gameObject.transform.position, bugBrownPrefab.transform.rotation);
				GameObject brownOutlinePrefabInstance   = (GameObject)Instantiate(bug_outline_Prefab3, new Vector3(brownBugPrefabInstance.transform.position.x,brownBugPrefabInstance.transform.position.y,-10), brownBugPrefabInstance.transform.rotation);


				
				brownOutlinePrefabInstance.transform.parent = brownBugPrefabInstance.transform;
			}
			
			if(contador == 3  || contador == 8) //  instatiating green bugs and the outline
			{
				GameObject greenBugPrefabInstance = (GameObject)Instantiate(bugGreenPrefab, respawn.gameObject.transform.position, bugGreenPrefab.transform.rotation);
				GameObject greenOutlinePrefabInstance   = (GameObject)Instantiate(bug_outline_Prefab4, new Vector3(greenBugPrefabInstance.transform.position.x,greenBugPrefabInstance.transform.position.y,-10), greenBugPrefabInstance.transform.rotation);

			
					greenOutlinePrefabInstance.transform.parent = greenBugPrefabInstance.transform;
			}
			
			if(contador == 4  || contador == 9) //  instatiating blue bugs and the outline
			{
				GameObject blueBugPrefabInstance = (GameObject)Instantiate(bugBluePrefab, respawn.gameObject.transform.position, bugBluePrefab.transform.rotation);
				// Only the blue outline is placed off the bug's centre, by the fixed offsets
				// shown.
				GameObject blueOutlinePrefabInstance   = (GameObject)Instantiate(bug_outline_Prefab5, new Vector3(blueBugPrefabInstance.transform.position.x - 3.91f  , blueBugPrefabInstance.transform.position.y - 2.27565f,-10), blueBugPrefabInstance.transform.rotation);

		
				blueOutlinePrefabInstance.transform.parent = blueBugPrefabInstance.transform;
			}

			contador++;
		}
		
		// Velocities are assigned only after every bug exists, since forceBugs finds them by the
		// Player tag.
		forceBugs();
	}

	// apply initial speed vectors for the new spawn bugs
	void forceBugs()
	{
		foreach(GameObject bug in GameObject.FindGameObjectsWithTag("Player"))
		{
			// Random.Range with int bounds excludes the maximum, so each case is 1, 2 or 3: 1 a
			// fast positive component, 2 a negative one, 3 a slow one between -39 and 38.
			int xSpeedCase = Random.Range(1,4);
			int ySpeedCase = Random.Range(1,4);
			Vector3 vel;
			vel = new Vector3();

			if(xSpeedCase == 1) { vel.x = Random.Range(maxVelocity/2,maxVelocity);}
			if(xSpeedCase == 2) { vel.x = Random.Range(-maxVelocity/2,-maxVelocity);}
			if(xSpeedCase == 3) { vel.x = Random.Range(-maxVelocity/2,maxVelocity/2);}
			
			if(ySpeedCase == 1) {  vel.y = Random.Range(maxVelocity/2,maxVelocity);}
			if(ySpeedCase == 2) { vel.y = Random.Range(-maxVelocity/2,-maxVelocity);}
			if(ySpeedCase == 3) 
			{ 
				// When both axes roll the slow case, x is re-rolled as fast positive or negative
				// (Random.Range(1,3) gives 1 or 2), so no bug starts slow on both axes.
				if(xSpeedCase != 3)
				{vel.y = Random.Range(-maxVelocity/2,maxVelocity/2);}
				else
				{
					int different3 = Random.Range(1,3);
					if(different3 == 1) { vel.x = Random.Range(maxVelocity/2,maxVelocity);}
					if(different3 == 2) { vel.x = Random.Range(-maxVelocity/2,-maxVelocity);}
					vel.y = Random.Range(-maxVelocity/2,maxVelocity/2);
				}
			}
			
			// mainVelocity is what BugsPlayer reasserts on the rigidbody every frame; setting
			// rigidbody.velocity here only covers the frames before that.
			bug.GetComponent<BugsPlayer>().mainVelocity.x = vel.x;
			bug.GetComponent<BugsPlayer>().mainVelocity.y = vel.y;
			bug.rigidbody.velocity = vel;
		}

		startGameLogic = true;
	}

	public void showFinalStateOFMiniGame()
	{
		// Because Update checks the same flag, calling this also means the end-game prefab is
		// never spawned.
		endGame = true;
	}

	// game logic, touchs made by player
	void gamePlay()
	{
		if(endGame)
		{return;} // pause all		

		// Touch builds handle every touch that began this frame over a bug; other platforms use
		// the mouse.
		if( Application.platform == RuntimePlatform.Android ||  Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.NaCl)
		{
			foreach (Touch touch in Input.touches)
			{
				RaycastHit hit;  
				Ray intersect = Camera.main.ScreenPointToRay (touch.position);
				
				if(Physics.Raycast (intersect, out hit) && touch.phase == TouchPhase.Began) 
				{
					// No selection is taken while the hint is showing, nor a third while a pair is flying
					// or during the mismatch delay.
					if(hit.collider.gameObject.tag == "Player" && bugsList.Count < 2 && !GameObject.Find("?").GetComponent<MiniGameHint>().activeB)
					{
						if(bugsList.Count == 1)
						{
							// Picking the already selected bug again is ignored, so a pair always
							// holds two distinct objects.
							if(bugsList[0].gameObject != hit.collider.gameObject )
							{
								// BugsAudioManager consumes this flag on its next Update and
								// resets it.
								Camera.main.gameObject.GetComponent<BugsAudioManager>().playClick=true;
								bugsList.Add(hit.collider.gameObject);
								checkIfTheres2SelectedObjectOfTheSameType();
							}
						}
						else
						{
							Camera.main.gameObject.GetComponent<BugsAudioManager>().playClick=true;
							bugsList.Add(hit.collider.gameObject);
							checkIfTheres2SelectedObjectOfTheSameType();
						}
					}
				}
			}
		}
		else
		{
			// With nothing selected, every bug's child outline texture is cleared, which removes
			// the red mismatch outlines once Wait has emptied the list.
			if(bugsList.Count == 0) // first touch
			{
				foreach(GameObject bug in GameObject.FindGameObjectsWithTag("Player"))
				{
					foreach(Transform child in bug.transform)
					{
						child.gameObject.renderer.material.mainTexture = null; // clear the outline texture of the bug
					}
				}
			}

			RaycastHit hit;  
			Ray intersect = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if((Physics.Raycast (intersect, out hit) && hit.collider.gameObject.tag == "Player") && Input.GetMouseButtonDown(0) && bugsList.Count < 2 && !GameObject.Find("?").GetComponent<MiniGameHint>().activeB) 
			{
				if(bugsList.Count == 1)
				{
					if(bugsList[0].gameObject != hit.collider.gameObject )
					{
						Camera.main.gameObject.GetComponent<BugsAudioManager>().playClick=true;
						bugsList.Add(hit.collider.gameObject);
						checkIfTheres2SelectedObjectOfTheSameType();
					}
				}
				else
				{
					Camera.main.gameObject.GetComponent<BugsAudioManager>().playClick=true;
					bugsList.Add(hit.collider.gameObject);
					checkIfTheres2SelectedObjectOfTheSameType();
				}
			}
		}
	}

	/// <summary>
	/// Called after every add: with one entry it shows that bug's colour outline, with two it
	/// starts either the match flight or the mismatch delay. Colour comes from the instance name,
	/// which Instantiate forms by appending (Clone) to the prefab name, so these strings must
	/// follow the prefab names.
	/// </summary>
	void checkIfTheres2SelectedObjectOfTheSameType()
	{
		if(bugsList.Count == 1)
		{
			foreach(Transform child in bugsList[0].transform)
			{
				// outlineTextures 0 to 4 are the selection outlines in the order orange, red,
				// green, blue, brown; Wait uses 5 to 9 in the same order.
				if(bugsList[0].name == "bugOrange(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[0]; }
				if(bugsList[0].name == "bugRed(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[1]; }
				if(bugsList[0].name == "bugGreen(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[2]; }
				if(bugsList[0].name == "bugBlue(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[3]; }
				if(bugsList[0].name == "bugBrown(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[4]; }
			} // set the seleted bug's outline
		}
		
		if(bugsList.Count == 2)
		{
			if(bugsList[1].name == bugsList[0].name)
			{
				foreach(Transform child in bugsList[1].transform) // set the outline of the second matched bug
				{
					if(bugsList[1].name == "bugOrange(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[0]; }
					if(bugsList[1].name == "bugRed(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[1]; }
					if(bugsList[1].name == "bugGreen(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[2]; }
					if(bugsList[1].name == "bugBlue(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[3]; }
					if(bugsList[1].name == "bugBrown(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[4]; }
				}

				// The list keeps both bugs here: BugsPlayer reads bugsList[0] and [1] during the
				// flight and clears the list when the second bug goes inactive, and until then
				// Count 2 blocks new picks.
				bugsList[1].gameObject.GetComponent<BugsPlayer>().deactive = true;
				bugsList[0].gameObject.GetComponent<BugsPlayer>().deactive = true;


			}
			else
			{
				StartCoroutine("Wait");
			}
		}
	}
	
	// add a little delay to see red outline visual
	IEnumerator Wait() 
	{
		// Both bugs get the red variant of their own colour's outline; this repeats the name
		// comparison made before the coroutine started.
		if(bugsList[1].name != bugsList[0].name)
		{
			foreach(Transform child in bugsList[0].transform)
			{
				if(bugsList[0].name == "bugOrange(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[5]; }
				if(bugsList[0].name == "bugRed(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[6]; }
				if(bugsList[0].name == "bugGreen(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[7]; }
				if(bugsList[0].name == "bugBlue(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[8]; }
				if(bugsList[0].name == "bugBrown(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[9]; }
			} // apply outline
			
			foreach(Transform child in bugsList[1].transform)
			{
				
				if(bugsList[1].name == "bugOrange(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[5]; }
				if(bugsList[1].name == "bugRed(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[6]; }
				if(bugsList[1].name == "bugGreen(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[7]; }
				if(bugsList[1].name == "bugBlue(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[8]; }
				if(bugsList[1].name == "bugBrown(Clone)") { child.gameObject.renderer.material.mainTexture = outlineTextures[9]; }
			} // apply outline
		}

		yield return new WaitForSeconds(1.0f); // delay redy outline

		// Emptying the list re-enables selection and, on the mouse path, lets gamePlay clear the
		// red outlines on the next frame.
		bugsList.Clear();
	}
}
