/*
 * Collects a gem on a direct click or through LeafManager's GemHit: while the hint is hidden, the
 * game is running and this object's LeafManager has moveGem clear, it stores the gem's number in
 * the static GemNumber for LeafGUI, spawns a particle effect, hides the gem and adds one to
 * LeavesGUI.score.
 */
using UnityEngine;

public class LeavesGemMovement : LeafManager 
{
	public static int score = new int();
	public Transform[] path;
	public static bool GameOver;
	public bool doneMoving;
	LeafManager theLeaf;
	public static string GemNumber;
	
	public GameObject ClickParticleSystem;
	
	void  Start (){
	    theLeaf = gameObject.GetComponent<LeafManager>();
	}

	void  Update (){}

	void  OnMouseDown (){
		
		if(GameObject.Find("mini game hint").GetComponent<MeshRenderer>().enabled)
		{
			return;
		}
		
		if(!LeavesGUI.GameOver)
		{
		
			if(!theLeaf.moveGem)
			{
				
				theLeaf.moveGem = true;
				
				// Takes the piece after the first 'm' of the name: "Gem3" gives "3".
				GemNumber = transform.name.Split('m')[1];
				Instantiate(ClickParticleSystem, new Vector3(transform.position.x,transform.position.y,-30), ClickParticleSystem.transform.rotation);
				gameObject.SetActive(false);
				LeavesGUI.score++;
				DestroyImmediate(this);
			}
		}
	}
	
	public void GemHit(GameObject gem)
	{
		if(!LeavesGUI.GameOver)
		{
		
			if(!theLeaf.moveGem)
			{
				
				theLeaf.moveGem = true;
				
				GemNumber = gem.name.Split('m')[1];
				Instantiate(ClickParticleSystem, new Vector3(transform.position.x,transform.position.y,-30), ClickParticleSystem.transform.rotation);
				gameObject.SetActive(false);
				LeavesGUI.score++;
				DestroyImmediate(this);
			}
		}
	}
	
	void complete()
	{
		theLeaf.moveGem = false;
		doneMoving = true;
		// This is LeavesGemMovement.score, a separate static from the score that LeavesGUI
		// declares and checks for seven.
		score++;
		
	}
}
