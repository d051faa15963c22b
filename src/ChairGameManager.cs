/*
 * Runs a puzzle in which six chairs, placed in shuffled order, are swapped pairwise until their
 * tags match chairSequenceArray slot by slot. InitGame shuffles chairArray through
 * ArrayRandomSwap, shuffles again if the result is already solved and places the chairs in two
 * rows. Update turns two clicks into a swap that changes chairArray at once, moveChair_FUNC
 * animates the move over later frames, and swapChairs snaps the chairs into place and checks for
 * the win. UI_Buttons.hintOn, set by ChairHint, suspends input while the hint panel is open.
 */
using UnityEngine;
using System.Collections;

public class ChairGameManager : MonoBehaviour {
  const int maxChair = 6;
	public AudioSource chairClick, chairSwap;
	int[] chairNumber;
	int[] randomChiar;

	Ray _ray;
	RaycastHit _hit;
	int clickCounter;
	Vector3 objPosition1, objPosition2;
	Quaternion objRotation1, objRotation2;
	Transform objClicked1, objClicked2;
	
	public Transform[] chairSequenceArray;
	public Transform[] chairArray;
	public Vector3[] positionArray;
	bool isGameCompleted;
	public bool isSwapCompleted = true;
	int counter;
	
	string[,] hintArray;
	public Texture2D[] hintTextureArray;
	public Texture2D _hint_image;
	Texture2D[] hintArrayDisplay;
	public GUIStyle tabStyle;
	public GUIStyle winStyle;
	
	public Transform gameOver;
	
	int winAnimCounter;
	
	public Shader obj1Shader, obj2Shader;
	public Transform chair;
	int objIndex1, objIndex2;

	
	Transform selectedChair1,selectedChair2;
	public Transform go_selection1;
	public Transform go_selection2;
	
	Vector2 boxSize  = new Vector2(Screen.width * 0.05f, Screen.width * 0.05f);
	
	public Light lightFlash;
	
	public Shader _glowShader;
	
	bool canMove;
	float startTime;
	float duration = 0.5f;
	
	bool isGameLoaded = false;
	
	float radius;
	Vector2 center;
	int[] arrayOfAngles;
	Vector2[] hintPosition;
	
	public static ChairGameManager instance;
	
	ProfileManager _profile_manager;
	
	void Start () {
	
		if(GameObject.Find("GameGlobals") != null){
			_profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
		}
	
		if(_profile_manager != null){
			chairClick.volume = _profile_manager.current_user_profile.sfx_volume;
			chairSwap.volume = _profile_manager.current_user_profile.sfx_volume;
		}
	
		instance = this;
		
		StartCoroutine(InitGame());
	}
	
	IEnumerator InitGame () {
	
		// The short wait defers setup past this frame's Start calls, including the one that sets
		// ArrayRandomSwap.Instance.
		yield return new WaitForSeconds(0.00001f);
		((Behaviour)go_selection1.GetComponent("Halo")).enabled = false;
		((Behaviour)go_selection2.GetComponent("Halo")).enabled = false;
		
		radius = Screen.width*0.06f;
		center = new Vector2(Screen.width * 0.1f,Screen.height/2);
		
		hintPosition = new Vector2[6];
		// Six points lie on a circle of radius 6% of screen width around a point at the left
		// middle, shifted by -30 in y; for -90 degrees the point is (center.x, center.y - radius -
		// 30).
		arrayOfAngles = new int[]{-150,-90,-30,150,90,30};
		for(int i = 0; i < 6; i++){   
			float dx = center.x + radius*Mathf.Cos(arrayOfAngles[i]*Mathf.PI/180);     
			float dy = center.y + radius*Mathf.Sin(arrayOfAngles[i]*Mathf.PI/180)-30; 
			
			hintPosition[i] = new Vector2(dx,dy);
		}
		
		isGameCompleted = false;
		isGameLoaded = true;
		hintArrayDisplay = new Texture2D[6];
		hintArray = new string[2,3];
		
		chairArray = ArrayRandomSwap.Instance.SwapRandomTransform(chairArray);
		reshuffleArray();
		
		// Slots 0-2 form the first row facing 0 degrees and slots 3-5 the second row turned 180
		// degrees; positionArray needs at least six entries.
		for(int u= 0; u<2; u++){
			for(int v = 0; v<3; v++){
				int number = v+u*3;
				chairArray[number].transform.position = positionArray[number];
				if(u==0)
					chairArray[number].transform.eulerAngles = new Vector3(0,0,0);
				else 
					chairArray[number].transform.eulerAngles = new Vector3(0,180,0);
			}
		}
	}
	
	/// <summary>
	/// Counts slots whose tag already matches the solved sequence; only when all six match does it
	/// shuffle again and recurse, so play never starts in the solved order.
	/// </summary>
	void reshuffleArray(){
		for(int a = 0; a<maxChair; a++){
			if(chairArray[a].tag == chairSequenceArray[a].tag){
				counter++;
				if(counter == maxChair){
					chairArray = ArrayRandomSwap.Instance.SwapRandomTransform(chairArray);
					reshuffleArray();
				}
			}
		}
		counter = 0;
	}
	
	void Update( ) {
		if(!isGameLoaded || UI_Buttons.hintOn)return;
		if(Input.GetKeyDown(KeyCode.Mouse0) && !isGameCompleted && !canMove){
			_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(_ray, out _hit)){
				
				
				// Clicks land on a child of the chair; its parent carries the tag kept in
				// chairArray and is the object that gets moved.
				if(_hit.transform.tag == "chairBull" || _hit.transform.tag == "chairEagle" || _hit.transform.tag == "chairElephant" || _hit.transform.tag == "chairLion" || _hit.transform.tag == "chairTiger" || _hit.transform.tag == "chairSnake"){
					clickCounter++;
					if(clickCounter ==1){
						
						isSwapCompleted = false;
						
						chairClick.Play();
						selectedChair1 = _hit.transform;
						objPosition1 = _hit.transform.parent.position;
						objRotation1 = _hit.transform.parent.rotation;
						objClicked1 = _hit.transform.parent;
						
						objClicked1.GetComponent<HighlightableObject>().enabled = true;
						
						for(int i = 0; i<maxChair; i++){
							if(chairArray[i].transform.tag == _hit.transform.parent.tag){
								objIndex1 = i;
								break;
							}
						}
					}else if(clickCounter ==2){
						
						isSwapCompleted = false;
						
						chairClick.Play();
						selectedChair2 = _hit.transform;
						objPosition2 = _hit.transform.parent.position;
						objRotation2 = _hit.transform.parent.rotation;
						objClicked2 = _hit.transform.parent;
						
						
						objClicked2.GetComponent<HighlightableObject>().enabled = true;
						
						// Picking the same chair twice undoes the second click, so the next click
						// is again taken as the second pick.
						if(objClicked1.transform.tag != objClicked2.transform.tag){
							for(int i = 0; i<maxChair; i++){
								if(chairArray[i].transform.tag == _hit.transform.parent.tag){
									objIndex2 = i;
									break;
								}
							}
							// chairArray is swapped before the animation so it already holds the
							// new order when swapChairs checks for a win; canMove blocks further
							// clicks until the move ends.
							chairArray[objIndex1] = objClicked2;
							chairArray[objIndex2] = objClicked1;
							canMove = true;
							startTime = Time.time;
							chairSwap.Play();
						}else{
							clickCounter--;
						}
					}
				}else
				if(_hit.transform.tag == "Blank"){
					clickCounter = 0;
					if(selectedChair1){
						
						objClicked1.GetComponent<HighlightableObject>().enabled = false;
					}
					if(selectedChair2){
						((Behaviour)go_selection2.GetComponent("Halo")).enabled = false;
						selectedChair2.renderer.material.shader = obj2Shader;
					}
				}
				
			}
		}
		
		// Runs every frame; it does nothing unless a swap is in progress.
		moveChair_FUNC(objClicked1,objClicked2);
	}
	
	
	/// <summary>
	/// Snaps both chairs exactly onto each other's recorded pose, removing whatever the eased move
	/// left, then clears the selection and counts matching slots; six matches spawn gameOver and
	/// end input.
	/// </summary>
	void swapChairs(Transform _obj1, Transform _obj2,Transform chair1,Transform chair2){
		_obj1.transform.position = objPosition2;
		_obj1.transform.rotation = objRotation2;
		_obj2.transform.position = objPosition1;
		_obj2.transform.rotation = objRotation1;
		
		
		_obj1.GetComponent<HighlightableObject>().enabled = false;
		
		_obj2.GetComponent<HighlightableObject>().enabled = false;
		
		
		
		clickCounter = 0;
		counter = 0;
		isSwapCompleted = true;
		
		for(int i = 0; i<maxChair; i++){
			if(chairArray[i].tag == chairSequenceArray[i].tag){
				counter++;
				if(counter == maxChair){
					Instantiate(gameOver,new Vector3(0,0,0),Quaternion.identity);
					isGameCompleted = true;
					
					StartCoroutine(loadWinGameScene());
				}
			}
		}
	}
	
	void OnGUI () {
		if(!isGameLoaded)return;
		showWinAnimation();
		drawHint();
	}
	
	IEnumerator loadWinGameScene(){
		yield return new WaitForSeconds(2f);
	}
	
	/// <summary>
	/// A click on the close button of the chair hint panel closes the panel.
	/// </summary>
	void drawHint() {
		if(ChairHint.Instance.closeBtn.enabled && Input.GetMouseButtonDown(0) && ChairHint.Instance.closeBtn.HitTest(Input.mousePosition)){
			ChairHint.Instance.EnableBG(false);
		}
	}
	
	
	void moveChair_FUNC(Transform _obj1, Transform _obj2){
		if(canMove){
			// percentageComplete grows at twice real time and the move ends once it reaches
			// duration (0.5), after 0.25 s; at 0.1 s it is 0.2 and the lerp factor 0.2/0.5 is 0.4.
			// Each lerp starts from the current pose, so the chairs ease in before swapChairs
			// snaps them.
			float timeSinceStarted  = Time.time - startTime;
			float percentageComplete  = timeSinceStarted /  duration;
			if(percentageComplete < duration){
				_obj1.transform.position = Vector3.Lerp(_obj1.transform.position, objPosition2, percentageComplete/duration);
				_obj1.transform.rotation = Quaternion.Lerp(_obj1.transform.rotation,objRotation2, percentageComplete/duration);
				_obj2.transform.position = Vector3.Lerp(_obj2.transform.position, objPosition1, percentageComplete/duration);
				_obj2.transform.rotation = Quaternion.Lerp(_obj2.transform.rotation,objRotation1, percentageComplete/duration);
			}else{
				canMove = false;
				swapChairs(objClicked1,objClicked2,selectedChair1,selectedChair2);
			}
		}
	}
	
	void showWinAnimation(){
	}
	
	/// <summary>
	/// Moves every chair into solved order without reordering chairArray: chairArray[i] takes the
	/// current pose of slot j whose sequence tag equals its own, e.g. a chair tagged like
	/// chairSequenceArray[3] moves to where chairArray[3] stands. All poses are read before any is
	/// written so earlier moves do not change later reads.
	/// </summary>
	public void showFinalStateOFMiniGame(){
		Vector3[] posArray = new Vector3[maxChair];
		Quaternion[] rotArray = new Quaternion[maxChair];
		
		
		for(int i = 0; i<chairArray.Length; i++){
			for(int j = 0; j<chairArray.Length; j++){
				if(chairSequenceArray[j].tag == chairArray[i].tag){
					posArray[i] = chairArray[j].transform.position;
					rotArray[i] = chairArray[j].transform.rotation;
					break;
				}
			}
		}
		
		for(int i = 0; i<posArray.Length; i++){
			chairArray[i].transform.position = posArray[i];
			chairArray[i].transform.rotation = rotArray[i];
		}
		
		isGameCompleted = true;
	}
}
