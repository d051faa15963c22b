/*
 * Lets the player drag a gem along its waypoint path with the mouse and moves its linked and
 * cross-linked gems along their own paths in step. OnMouseDown records where the pointer starts,
 * OnMouseDrag turns vertical pointer movement into path fractions placed with iTween.PutOnPath,
 * and OnMouseUp snaps each gem to its nearest marker and stores its slot and resting fraction.
 * Update picks the marker the next drag measures against, scores the gem at height 39 and times
 * the skip flag. Gems read and write each other's fields directly.
 */
using UnityEngine;

public class TopGemInput_test2 : MonoBehaviour {
	
	/// <summary>
	/// Fraction along the path, 0 at home and 1 at the end, recomputed on each drag frame before
	/// clamping.
	/// </summary>
	private float percentage;
	private float[] linkedGemPercentage;
	/// <summary>
	/// True while this gem's point is counted, so the point is added once on arriving at height 39
	/// and taken back once on leaving.
	/// </summary>
	private bool scoreCalculated;
	/// <summary>
	/// Cleared on release; set on the first drag frame with vertical pointer movement, which
	/// latches isMovingUp for the rest of that drag.
	/// </summary>
	private bool directionCalculated;
	private bool canMove;
	/// <summary>
	/// Local positions of the three markers, captured in Start as snap targets; a dragging gem also
	/// reads these from its connected gems.
	/// </summary>
	private Vector3 childHomeSphere;
	private Vector3 childMidSphere;
	private Vector3 childHigherSphere;
	
	/// <summary>
	/// Found once in Awake by tag and stays null when no object has the MINIGAME_MAIN tag.
	/// </summary>
	private MiniGameController controllerToSkip;
	
	private enum CurrentSlot{
		HOME = 1,
		MID = 2,
		END = 3,
		SOMEWHEREUNKNOWN
	}
	
	private enum CurrentRunTimeSlot{
		HOME = 1,
		END = 2
	}
	
	private int score;
	
	public Transform[] path;
	
	/// <summary>
	/// Static, so it is shared by every gem: any gem's OnMouseDown clears it, any OnMouseUp sets
	/// it, and every gem's Update scores against it.
	/// </summary>
	public static bool mouseReleased = false;
	/// <summary>
	/// Also static; only its y is written, in OnMouseDown, and all drag fractions are measured from
	/// it.
	/// </summary>
	private static Vector3 oldMousePos;
	/// <summary>
	/// 1 home, 2 mid, 3 end, 4 between markers, as set in OnMouseUp; a dragging gem also sets this
	/// on its connected gems.
	/// </summary>
	private int currentGemSlot = 1;
	private int currentRunTimeSlot;
	private Vector3 mouseUpPos;
	private Vector3 lastMousePos;
	
	public bool IsHalfGem;
	
	private bool moveGem5; // moving anti clock wise
	
	/// <summary>
	/// Direction of the current drag, where a rising pointer means up; OnMouseUp also forces it
	/// true at the end marker and false at home.
	/// </summary>
	private bool isMovingUp;
	private bool checkForDirectionDone;
	/// <summary>
	/// Chosen from the tag in Start; of the two flags, only moveSamePlaneLinks is read, in
	/// OnMouseDrag.
	/// </summary>
	private bool moveSamePlaneLinks;
	private bool moveLinkedPlaneOppDirection;
	
	public GameObject[] LinkedGems;
	public GameObject[] CrossLinkedGems;
	
	private int numberOfLinkedGems;
	private int numberOfCrossLinkedGems;
	
	public TopGemInput_test2 Gem5;
	
	public Transform refHomeSphere;
	public Transform refMidSphere;
	public Transform refEndPointSphere;
	
	/// <summary>
	/// Marker the drag divides by: the end marker while at home and the home marker while at the
	/// end, left unchanged at mid or between markers.
	/// </summary>
	private Transform refSphere;
	
	private TopGemInput_test2[] connectedToHigherGems;
	GemWinCondition gameScore;
	private float journeyLength;
	
	public GUISkin _style;
	private bool _show_skip_button;
	private float _skip_button_timer;
	/// <summary>
	/// Seconds of play, counted in Update, before the skip flag turns on.
	/// </summary>
	private const float _SKIP_BUTTON_SHOW_TIME = 180f;
	
	void Awake()
	{
		if (GameObject.FindGameObjectWithTag("MINIGAME_MAIN") != null)
		{
			controllerToSkip = GameObject.FindGameObjectWithTag("MINIGAME_MAIN").GetComponent<MiniGameController>();
		}
	}
	
	void Start(){
		canMove = true;
		directionCalculated = false;
		
		gameScore = new GemWinCondition();
		currentGemSlot = 1; // by default home position
		
		// Starting at home, so the first drag measures toward the end marker.
		refSphere = refEndPointSphere;
		
		childHomeSphere = refHomeSphere.transform.localPosition;
		childMidSphere = refMidSphere.transform.localPosition;
		childHigherSphere = refEndPointSphere.transform.localPosition;
		
		numberOfLinkedGems = LinkedGems.Length;
		numberOfCrossLinkedGems = CrossLinkedGems.Length;
		
		if(numberOfLinkedGems>0)
		{
			// Linked and cross-linked gems share these arrays: the linked ones first, then the
			// cross-linked ones from index numberOfLinkedGems.
			connectedToHigherGems = new TopGemInput_test2[numberOfLinkedGems];
			linkedGemPercentage = new float[numberOfLinkedGems];
		}
		
		
		
		
		// With cross-linked gems present, both arrays are reallocated at the combined size,
		// replacing the ones just made.
		if(numberOfCrossLinkedGems>0)
		{
			connectedToHigherGems = new TopGemInput_test2[numberOfLinkedGems + numberOfCrossLinkedGems];
			linkedGemPercentage = new float[numberOfLinkedGems + numberOfCrossLinkedGems];
		}
		
		
		
		if(Gem5 != null)
		{
			Gem5 = Gem5.GetComponent<TopGemInput_test2>();
		}
		
		// With none of the listed tags, neither flag is set, so OnMouseDrag leaves percentage
		// unchanged and only re-places the gems.
		if(this.gameObject.tag == "CrossLinkedHGem")
		{
			moveLinkedPlaneOppDirection = true;
		}
		else if(this.gameObject.tag == "LinkedHGem" || this.gameObject.tag == "IndependentHGem" ||  this.gameObject.tag == "IndependentLGem")
		{
			moveSamePlaneLinks = true;
		}
		
		
		// Caches each connected gem's component, so its slot, fraction, markers and path can be
		// used directly.
		if(numberOfLinkedGems > 0)
		{
			for(int i=0;i<numberOfLinkedGems;i++)
			{
				connectedToHigherGems[i] =  LinkedGems[i].GetComponent<TopGemInput_test2>();
			}
		}
		
		if(numberOfCrossLinkedGems > 0)
		{
			// Cross-linked gems fill the slots after the linked ones, so index i maps to
			// CrossLinkedGems[i - numberOfLinkedGems].
			for(int i=numberOfLinkedGems;i<numberOfLinkedGems+numberOfCrossLinkedGems;i++)
			{
				connectedToHigherGems[i] =  CrossLinkedGems[i-numberOfLinkedGems].GetComponent<TopGemInput_test2>();
			}
		}
		
	}
	
	void Update () {
		if(currentGemSlot == 3)
		{
			refSphere = refHomeSphere;	
		}
		else if(currentGemSlot == 1)
		{
			refSphere = refEndPointSphere;
		}
		
		// Exact float comparison, so only a gem placed at exactly y 39 earns the point, and
		// nothing is scored mid-drag because mouseReleased is false then.
		if(transform.localPosition.y ==39 && mouseReleased && !scoreCalculated)
		{
			gameScore.SetScore(1);
			scoreCalculated = true;
		}
		else if(scoreCalculated)
		{
			// Leaving height 39 after any release takes the point back and allows it to be added
			// again.
			if(transform.localPosition.y !=39 && mouseReleased)
			{
				gameScore.SetScore(-1);
				scoreCalculated = false;
			}
		}
		journeyLength = Vector3.Distance(gameObject.transform.localPosition,refSphere.transform.localPosition);
		
		// Skip //
		if(!_show_skip_button)
		{
			// The timer stops advancing once the flag is set and is clamped to 180 when it gets
			// there.
			_skip_button_timer += Time.deltaTime;
		}
		
		if(_skip_button_timer >= _SKIP_BUTTON_SHOW_TIME)
		{
			_skip_button_timer = _SKIP_BUTTON_SHOW_TIME;
			
			_show_skip_button = true;
		}

	}
	
	void OnMouseDown()
	{
		// Clears the shared flag so that no gem scores during the drag.
		mouseReleased = false;
		oldMousePos.y = Input.mousePosition.y;
		lastMousePos = Input.mousePosition;
	}
	
	void OnMouseDrag()
	{
		// Drags are ignored while the hint mesh is shown or the game is over; this expects an
		// object named mini game hint that has a MeshRenderer.
		if(GameObject.Find("mini game hint").GetComponent<MeshRenderer>().enabled || GemWinCondition.isGameOver){
			return;
		}
		
		if(Vector3.Distance(transform.localPosition,childHomeSphere) < 1 && !canMove) 
		{
			currentRunTimeSlot = 1;
			canMove = false;
		}
		else if(Vector3.Distance(transform.localPosition,childHigherSphere) < 1 && !canMove)
		{
			currentRunTimeSlot = 2;
			canMove = false;
		}
		
		// Frames without vertical movement leave the direction undecided, so it latches on the
		// first frame that has some.
		if(!directionCalculated)
		{
			if(Input.mousePosition.y - oldMousePos.y < 0)
			{
				isMovingUp = false;
				directionCalculated = true;
			}
		}
		if(!directionCalculated)
		{
			if(Input.mousePosition.y - oldMousePos.y > 0)
			{
				isMovingUp = true;
				directionCalculated = true;
			}
		}
		
		if(moveSamePlaneLinks)
		{
			if(this.gameObject.tag == "IndependentLGem")
			{
				// The fraction grows as the pointer rises. Example: start y 300, marker y 0,
				// pointer at 360 and lastPercentage 0 give 60/300 = 0.2.
				percentage = lastPercentage +((Input.mousePosition.y - oldMousePos.y)/(oldMousePos.y-refSphere.transform.localPosition.y));	
			}
			if(this.gameObject.tag != "IndependentLGem")
			{
				// Both slot branches compute the same value, and a downward drag raises the
				// fraction. Example: start y 300, marker y 100, pointer at 240, moving down: 0 +
				// 60/200 = 0.3.
				if(currentGemSlot == 2)// we are at half
				{
					if(!isMovingUp)
					{
						percentage = lastPercentage + (oldMousePos.y-Input.mousePosition.y)/(oldMousePos.y - refSphere.transform.localPosition.y);
					}
					else
					{
						percentage = lastPercentage + (oldMousePos.y-Input.mousePosition.y)/(oldMousePos.y + refSphere.transform.localPosition.y);
					}
				}
				else if(currentGemSlot != 2)
				{
					if(!isMovingUp)
					{
						percentage = lastPercentage + (oldMousePos.y-Input.mousePosition.y)/(oldMousePos.y - refSphere.transform.localPosition.y);
					}
					else
					{
						percentage = lastPercentage + (oldMousePos.y-Input.mousePosition.y)/(oldMousePos.y + refSphere.transform.localPosition.y);
					}
				}
				
				// Each linked gem's fraction depends on both gems' slots. Example: this gem at
				// home, a linked gem at mid and lastPercentage 0: a drag fraction of 0.3 puts it
				// at 0.8.
				for(int i=0;i<numberOfLinkedGems;i++)
				{
					if(currentGemSlot == 1 && connectedToHigherGems[i].currentGemSlot == 3)
					{
						// Once home, lastPercentage is 0, so this gives 1 and keeps the linked gem
						// at its end.
						linkedGemPercentage[i] = lastPercentage + 1;
					}
					else if(currentGemSlot == 1 && connectedToHigherGems[i].currentGemSlot == 2)
					{
						
						if(lastPercentage!=0)
						{
							linkedGemPercentage[i] = lastPercentage + .5f;
						}
						else
						{
							linkedGemPercentage[i] = percentage + .5f;
						}
					}
					else if(currentGemSlot == 3 && connectedToHigherGems[i].currentGemSlot == 2)
					{
						
						if(lastPercentage!=0)
						{
							linkedGemPercentage[i] = .5f-lastPercentage + percentage;
						}
						else
						{
							linkedGemPercentage[i] = percentage-.5f ;
						}
					}
					else if(currentGemSlot == 2 && connectedToHigherGems[i].currentGemSlot == 1)
					{
						if(isMovingUp)
						{
							linkedGemPercentage[i] = 0;
						}
						else
						{
							if(lastPercentage!=0)
							{
								linkedGemPercentage[i] = lastPercentage + percentage-1;
							}
							else
							{
								linkedGemPercentage[i] = percentage-.5f ;
							}
						}
					}
					else if(currentGemSlot == 3 && connectedToHigherGems[i].currentGemSlot == 1)
					{
						linkedGemPercentage[i] = 0;
					}
					else if(currentGemSlot == 2 && connectedToHigherGems[i].currentGemSlot == 3)
					{
						linkedGemPercentage[i] = lastPercentage + percentage;
					}
					else
					{
						// Remaining cases, including either gem at slot 4, move the linked gem by
						// the same pointer amount from its own resting fraction.
						if(!isMovingUp)
						{
							linkedGemPercentage[i] = connectedToHigherGems[i].lastPercentage + (oldMousePos.y-Input.mousePosition.y)/(oldMousePos.y - refSphere.transform.localPosition.y);
						}
						else
						{
							linkedGemPercentage[i] = connectedToHigherGems[i].lastPercentage + (oldMousePos.y-Input.mousePosition.y)/(oldMousePos.y + refSphere.transform.localPosition.y);
						}
					}
				}
				
				// Cross-linked fractions fall as this gem's rises. Example: this gem at home, a
				// cross-linked gem at mid, fraction 0.3 gives .5 - 0.3 = 0.2.
				if(CrossLinkedGems != null)	// move in opposite direction
				{
					for(int i=numberOfLinkedGems;i<numberOfLinkedGems+numberOfCrossLinkedGems;i++)
					{
						if(currentGemSlot == 1 && connectedToHigherGems[i].currentGemSlot == 1)
						{
							linkedGemPercentage[i] = connectedToHigherGems[i].lastPercentage;// no movement;
						}
						else if(currentGemSlot == 1 && connectedToHigherGems[i].currentGemSlot == 2)
						{
							linkedGemPercentage[i] = .5f-percentage;
						}
						else if(currentGemSlot == 1 && connectedToHigherGems[i].currentGemSlot == 3)// to down
						{
							linkedGemPercentage[i] = 1 - percentage;
						}
						else if(currentGemSlot == 2 && connectedToHigherGems[i].currentGemSlot == 1) // upper to down
						{
							
							if(!isMovingUp)
							{
								linkedGemPercentage[i] = connectedToHigherGems[i].lastPercentage;//no movement
							}
							else
							{
								linkedGemPercentage[i] = -((oldMousePos.y-Input.mousePosition.y)/(oldMousePos.y + refSphere.transform.localPosition.y));
							}
						}
						else if(currentGemSlot == 2 && connectedToHigherGems[i].currentGemSlot == 2)
						{
							
							// Until the direction latches, this fraction keeps whatever value it
							// already had.
							if(directionCalculated)
							{
								if(!isMovingUp)
								{
									linkedGemPercentage[i] = percentage-.5f;
								}
								else
								{
									linkedGemPercentage[i] = 1 - percentage;
								}
							}
						}
						else if(currentGemSlot == 2 && connectedToHigherGems[i].currentGemSlot == 3) // last move to middle
						{
							
							if(!isMovingUp)
							{
								linkedGemPercentage[i] = 1-percentage+.5f;
							}
							else
							{
								linkedGemPercentage[i] = 1;
							}
						}
						else if(currentGemSlot == 3 && connectedToHigherGems[i].currentGemSlot == 1)
						{
							linkedGemPercentage[i] = 1-percentage;
						}
						else if(currentGemSlot == 3 && connectedToHigherGems[i].currentGemSlot == 2)
						{
							linkedGemPercentage[i] = 1-percentage+.5f;
						}
						else if(currentGemSlot == 3 && connectedToHigherGems[i].currentGemSlot == 3)
						{
							linkedGemPercentage[i] = connectedToHigherGems[i].lastPercentage;;//no movement
						}
						else
						{
							if(!isMovingUp)
							{
								linkedGemPercentage[i] = connectedToHigherGems[i].lastPercentage;//no movement
							}
							else
							{
								linkedGemPercentage[i] = connectedToHigherGems[i].lastPercentage - (oldMousePos.y-Input.mousePosition.y)/(oldMousePos.y + refSphere.transform.localPosition.y);
							}
						}
					}
				}
			}
		}
				
		// Anything below .01, negatives included, becomes 0 and anything over 1.01 becomes 1;
		// values from 1 to 1.01 pass through unchanged.
		if(percentage<.01f)
		{
			percentage = 0;
		}
		else if(percentage>1.01)
		{
			percentage =1;
		}
		
		// Same clamp for the linked fractions and then the cross-linked ones; without connected
		// gems the array is null and both loops run zero times.
		for(int i=0;i<numberOfLinkedGems;i++)
		{
			if(linkedGemPercentage[i]<.01f)
			{
				linkedGemPercentage[i] = 0;
			}
			else if(linkedGemPercentage[i]>1.01f)
			{
				linkedGemPercentage[i] = 1;
			}
		}
		for(int i=numberOfLinkedGems;i<numberOfLinkedGems+numberOfCrossLinkedGems;i++)
		{
			if(linkedGemPercentage[i]<.01f)
			{
				linkedGemPercentage[i] = 0;
			}
			else if(linkedGemPercentage[i]>1.01f)
			{
				linkedGemPercentage[i] = 1;
			}
		}
		// Every gem is re-placed on each drag frame, and each connected gem follows the path held
		// by its own component.
		iTween.PutOnPath(gameObject,path,percentage);
		if(numberOfLinkedGems>0)
		{
			for(int i=0;i<numberOfLinkedGems;i++)
			{
				iTween.PutOnPath(LinkedGems[i],connectedToHigherGems[i].path,linkedGemPercentage[i]);
			}
		}
		if(numberOfCrossLinkedGems>0)
		{
			for(int i=numberOfLinkedGems;i<numberOfLinkedGems+numberOfCrossLinkedGems;i++)
			{
				iTween.PutOnPath(CrossLinkedGems[i-numberOfLinkedGems],connectedToHigherGems[i].path,linkedGemPercentage[i]);
			}
		}
		
	}
	
	/// <summary>
	/// Resting fraction kept between drags; set by this gem on release and by a dragging gem for
	/// its connected gems.
	/// </summary>
	float lastPercentage;
	void OnMouseUp()
	{
		mouseReleased = true;
		// Saved before snapping; for gems not tagged IndependentLGem that snap home or to the end,
		// it is then overwritten with 0 or 1 below.
		lastPercentage = percentage;
		checkForDirectionDone = false;
		directionCalculated = false;
		canMove = true;
		
		// Snaps within 3 units, testing home, then mid, then end, so the first match wins;
		// otherwise slot 4 marks the gem as between markers.
		if(Vector3.Distance(transform.localPosition,childHomeSphere) < 3)
		{
			transform.localPosition = childHomeSphere;
			currentGemSlot = 1;
		}
		else if(Vector3.Distance(transform.localPosition,childMidSphere) < 3)
		{
			transform.localPosition = childMidSphere;
			currentGemSlot = 2;
		}
		else if(Vector3.Distance(transform.localPosition,childHigherSphere) < 3)
		{
			transform.localPosition = childHigherSphere;
			currentGemSlot = 3;
		}
		else 
		{
			currentGemSlot = 4;
		}
		
		// Connected gems snap within a wider 4-unit radius and get a slot and resting fraction: 0,
		// .5 or 1 at a marker, else the fraction they were dragged to.
		if(this.gameObject.tag != "IndependentLGem")
		{
			for(int i=0;i<numberOfLinkedGems;i++)
			{
				if(Vector3.Distance(LinkedGems[i].transform.localPosition,connectedToHigherGems[i].childHomeSphere) < 4)
				{
					LinkedGems[i].transform.localPosition = connectedToHigherGems[i].childHomeSphere;
					connectedToHigherGems[i].currentGemSlot = 1;
					connectedToHigherGems[i].lastPercentage = 0;
				}
				else if(Vector3.Distance(LinkedGems[i].transform.localPosition,connectedToHigherGems[i].childMidSphere) < 4)
				{
					LinkedGems[i].transform.localPosition = connectedToHigherGems[i].childMidSphere;
					connectedToHigherGems[i].lastPercentage  = .5f;
					connectedToHigherGems[i].currentGemSlot = 2;
				}
				else if(Vector3.Distance(LinkedGems[i].transform.localPosition,connectedToHigherGems[i].childHigherSphere) < 4)
				{
					connectedToHigherGems[i].isMovingUp = true;	
					LinkedGems[i].transform.localPosition = connectedToHigherGems[i].childHigherSphere;
					connectedToHigherGems[i].lastPercentage = 1;
					connectedToHigherGems[i].currentGemSlot = 3;
				}
				else
				{
					connectedToHigherGems[i].currentGemSlot = 4;
					connectedToHigherGems[i].lastPercentage = linkedGemPercentage[i];
				}
			}
			
			for(int i=numberOfLinkedGems;i<numberOfLinkedGems+numberOfCrossLinkedGems;i++)
			{
				if(Vector3.Distance(CrossLinkedGems[i-numberOfLinkedGems].transform.localPosition,connectedToHigherGems[i].childHomeSphere) < 4)
				{
					CrossLinkedGems[i-numberOfLinkedGems].transform.localPosition = connectedToHigherGems[i].childHomeSphere;
					connectedToHigherGems[i].currentGemSlot = 1;
					connectedToHigherGems[i].lastPercentage = 0;
				}
				else if(Vector3.Distance(CrossLinkedGems[i-numberOfLinkedGems].transform.localPosition,connectedToHigherGems[i].childMidSphere) < 4)
				{
					CrossLinkedGems[i-numberOfLinkedGems].transform.localPosition = connectedToHigherGems[i].childMidSphere;
					connectedToHigherGems[i].lastPercentage  = .5f;
					connectedToHigherGems[i].currentGemSlot = 2;
				}
				else if(Vector3.Distance(CrossLinkedGems[i-numberOfLinkedGems].transform.localPosition,connectedToHigherGems[i].childHigherSphere) < 4)
				{
					connectedToHigherGems[i].isMovingUp = true;	
					CrossLinkedGems[i-numberOfLinkedGems].transform.localPosition = connectedToHigherGems[i].childHigherSphere;
					connectedToHigherGems[i].lastPercentage = 1;
					connectedToHigherGems[i].currentGemSlot = 3;
				}
				else
				{
					connectedToHigherGems[i].currentGemSlot = 4;
					connectedToHigherGems[i].lastPercentage = linkedGemPercentage[i];
				}
			}
		}
		
		// At the end, the next drag measures toward home starting from 1; at home, it measures
		// toward the end starting from 0.
		if(currentGemSlot == 3 && this.gameObject.tag != "IndependentLGem") //last position
		{
			isMovingUp = true;	
			refSphere = refHomeSphere;
			if(currentGemSlot != 4)
			{
				lastPercentage = 1;	
			}
		}
		else if(currentGemSlot == 1 && this.gameObject.tag != "IndependentLGem") // home position
		{
			isMovingUp =false;	
			refSphere = refEndPointSphere;
			if(currentGemSlot != 4)
			{
				lastPercentage = 0;	
			}
		}
		
		
		// if gem 5-8 is in third position then and gem 5 is in 2 or gem 5 is in 1 and gem 5-8 is in 3 then move gem 5 (taken of from another section that means there was a comparision of position from another section of path
		if(this.gameObject.name == "Gem4_8" && Gem5 != null && (Gem5.currentGemSlot == 2||Gem5.currentGemSlot == 1) && (currentGemSlot ==3 || currentGemSlot == 2))
		{
			moveGem5 = true;
		}
		else if(this.gameObject.name == "Gem4_8" && Gem5 != null && Gem5.currentGemSlot == 3 && (currentGemSlot == 2 || currentGemSlot == 1))
		{
			moveGem5 = true;	
		}
	}
	
	void OnGUI()
	{
	}
	
	void OnDrawGizmos() {
		// Draws this gem's waypoint path in the editor's Scene view.
		iTween.DrawPath(path);
	}
	
	/// <summary>
	/// Moves the gem to the mid marker's current local position but leaves currentGemSlot and
	/// lastPercentage as they were.
	/// </summary>
	public void placeGemOnCorrectPosition()
	{
		transform.localPosition = refMidSphere.transform.localPosition;
	}
}
