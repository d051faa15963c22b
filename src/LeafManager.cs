/*
 * Lets the player pick a gem or drag a leaf through stacked, partly see-through leaves.
 * OnMouseDown ray-casts through every collider under the pointer and reads the alpha of each hit's
 * texture at the hit point; a gem is collected through LeavesGemMovement.GemHit only when every
 * other hit is a see-through leaf pixel, and each opaque leaf hit is raised through LeafGUI and
 * picked for dragging. OnMouseDrag moves that leaf while keeping the grab offset, and OnMouseUp
 * clears the state.
 */
using UnityEngine;

public class LeafManager : MonoBehaviour 
{
	public Transform leaf;
	
	static int startedLeafCount = new int();

	private Vector3 oldMousePos;

	private Ray leafRay;
	private RaycastHit[] leafHits;
	private RaycastHit leafToMove;

	private Color [] pixels;
	private int leafHitLength;

	private Vector3 leafPos;

	private int leafIndex;

	private bool moveLeaf;
	public bool moveGem;

	LeavesGemMovement gemCollected;
	private int GemIndex;
	
	int temp;

	private float mouseOffsetX;
	private float mouseOffsetY;
	
	private MiniGameController controllerToSkip;
	private LeafGUI _leaf_gui;
	public GUISkin style;

	
	void Awake()
	{
		controllerToSkip = GameObject.FindGameObjectWithTag("MINIGAME_MAIN").GetComponent<MiniGameController>();
		_leaf_gui = GameObject.Find("Leaves").GetComponent<LeafGUI>();
	}
	
	void  Start (){
		// startedLeafCount is static, so it counts Start calls across all instances and stops
		// rising at 17.
		if(startedLeafCount>=0 && startedLeafCount <= 16)
		{
			startedLeafCount++;
		}
	}


	void  Update (){}

	void OnMouseDown()
	{
		if(!LeavesGUI.GameOver)
		{
			int counter = 0;
			int pixelCounter = 0;
			int EmptyCounter = 0;
			leafRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			leafHits = Physics.RaycastAll(leafRay);
			pixels = new Color[leafHits.Length];
			
			for(int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = new Color(0,0,0);
			}
			
			foreach(RaycastHit hit in leafHits)
			{
				Texture2D texture = (Texture2D)hit.transform.renderer.material.mainTexture;
				// Reads the texel under the hit from its second UV set; GetPixel needs the texture
				// to be readable.
				pixels[counter] = texture.GetPixel((int)(hit.textureCoord2.x * texture.width), (int)(hit.textureCoord2.y * texture.height));
				counter++;
			}
			
			foreach(RaycastHit hits in leafHits)
			{
				if(CheckForAlpha(pixels[pixelCounter]) && hits.transform.tag == "Gem")
				{	
					GemIndex = pixelCounter;
					moveGem = true;
				}
				else if((pixels[pixelCounter].a >= 0) && (pixels[pixelCounter].a) < 1 && hits.transform.tag == "Leaf") 
				{
					// A leaf hit counts as see-through for any alpha below 1, the complement of
					// CheckForAlpha.
					EmptyCounter++;
				}
				
				pixelCounter++;
			}
			
			// The gem is collected only when every other hit is a see-through leaf pixel, meaning
			// no opaque leaf covers it, and, as for a leaf or a gem clicked directly, not while the hint shows.
			if(EmptyCounter == (leafHits.Length-1) && moveGem && !GameObject.Find("mini game hint").GetComponent<MeshRenderer>().enabled)
			{
				gemCollected = leafHits[GemIndex].transform.gameObject.GetComponent<LeavesGemMovement>();
			
				gemCollected.GemHit(leafHits[GemIndex].transform.gameObject);
				
			}
			
			for(int i = 0; i < leafHits.Length; i++)
			{
				// Each opaque non-gem hit is raised in turn; the last one in RaycastAll's order,
				// which is not sorted by distance, becomes the dragged leaf.
				if(pixels[i].a == 1 && leafHits[i].transform.tag != "Gem" && !GameObject.Find("mini game hint").GetComponent<MeshRenderer>().enabled)
				{
					leafToMove = leafHits[i];
					_leaf_gui.changeLeaveDepthToTop(leafToMove.transform.gameObject);
					moveLeaf = true;
				}
			}
			// leafToMove keeps its value between clicks; before any leaf has been picked, its
			// default hit has no transform and leafPos is left unchanged.
			if(leafToMove.transform != null)
			{
				leafPos = leafToMove.transform.localPosition;
			}
			
			mouseOffsetX = (Camera.main.ScreenToWorldPoint(Input.mousePosition)).x - leafPos.x;
			mouseOffsetY = (Camera.main.ScreenToWorldPoint(Input.mousePosition)).y - leafPos.y;
		}
		
	}

	bool CheckForAlpha(Color entity)
	{
		if(entity.a == 1)
			return true;
		return false;
	}

	void OnMouseUp()
	{
		moveLeaf = false;
		leafIndex = 0;
		
		moveGem = false;
		GemIndex = 0;
		
		mouseOffsetX = 0.0f;
		mouseOffsetY = 0.0f;
	}
	
	void OnMouseDrag()
	{
		if(!LeavesGUI.GameOver)
		{
			if(moveLeaf) 
			{
				// Setting moveGem while dragging makes LeavesGemMovement ignore gem clicks until
				// OnMouseUp clears it.
				moveGem = true;
			
				leafPos.x = (Camera.main.ScreenToWorldPoint(Input.mousePosition)).x - mouseOffsetX;
				leafPos.y = (Camera.main.ScreenToWorldPoint(Input.mousePosition)).y - mouseOffsetY;
				leafToMove.transform.localPosition = leafPos;
			}
		}
	}
	
	void OnGUI ()
	{
	}
}
