/*
 * Gives each blade point a randomly dented plate and lets the player step its dent state up or
 * down until every blade reaches state 2, which completes the level. Update flags the area
 * collider under the cursor for CameraMove, whose leanRight choice decides which way RemoveDent
 * steps a blade.
 */
using UnityEngine;

public class DentRemover : MonoBehaviour {
	
	RaycastHit hit;
	Ray ray;
	
	public Transform[] bladePoints;
	public GameObject[] dentPlates;
	public Transform[] areaColliders;
	int[] dentNo;
	GameObject[] plate;
	public bool[] isInArea = new bool[10];
	
	public bool levelComplete;
	int cleanBladeCounter;
	
	public static DentRemover Instance;
	
	public Transform target;
	public GameObject gameoverEffect;
	
	void Start(){
		target = transform;
		Instance = this;
		plate = new GameObject[bladePoints.Length];
		dentNo = new int[bladePoints.Length];
		
		for(int i = 0; i<bladePoints.Length; i++){
			// Draws 0 to 4 but rejects 2, so no blade starts in the completing state; dentPlates
			// needs at least five entries.
			do{
				dentNo[i] = Random.Range(0,5);
			}while(dentNo[i] == 2);
			
			plate[i] = Instantiate(dentPlates[dentNo[i]], bladePoints[i].position,Quaternion.identity) as GameObject;
			plate[i].transform.parent = bladePoints[i];
			// Clears both area flags of this blade, which fits the ten flags only while there are
			// at most five blade points.
			isInArea[i] = isInArea[i+5] = false;
		}
	}
	
	void Update(){
		ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
		if(Physics.Raycast(ray,out hit)){
			for(int i = 0; i<areaColliders.Length; i++){
				if(hit.transform.name == areaColliders[i].name){
					isInArea[i] = true;
					// Colliders 2k and 2k+1 belong to blade k: collider 3 selects blade 1 and,
					// being odd, makes CameraMove lean right.
					target = bladePoints[i/2];
				}else{
					isInArea[i] = false;
				}
			}
		}
	}
	
	public void RemoveDent(){
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		if(Physics.Raycast(ray,out hit) && hit.transform.name != string.Empty){
			for(int i = 0; i<bladePoints.Length; i++){
				if(hit.transform.parent.name == bladePoints[i].name){
					if(CameraMove.Instance.leanRight){
						// Leaning right raises the state up to 4, otherwise it falls to 0; a blade
						// at 4 needs two left-leaning hits to reach 2.
						if(dentNo[i]<4){
							dentNo[i]++;
							Destroy(plate[i]);
							plate[i] = Instantiate(dentPlates[dentNo[i]], bladePoints[i].position,Quaternion.identity) as GameObject;
							plate[i].transform.parent = bladePoints[i];
							break;							
						}
					}else{
						if(dentNo[i]>0){
							dentNo[i]--;
							Destroy(plate[i]);
							plate[i] = Instantiate(dentPlates[dentNo[i]], bladePoints[i].position,Quaternion.identity) as GameObject;
							plate[i].transform.parent = bladePoints[i];
							break;							
						}
					}
				}
			}
		}
		CheckDisks();
	}
	
	
	/// <summary>
	/// Stops at the first blade not in state 2, so the count reaches 5 only when five blades all
	/// qualify.
	/// </summary>
	void CheckDisks(){
		cleanBladeCounter = 0;
		for(int i = 0; i<bladePoints.Length; i++){
			if(dentNo[i] == 2){
				cleanBladeCounter++;
			}else{
				cleanBladeCounter = 0;
				break;
			}
		}
		
		if(cleanBladeCounter == 5){
			// Only the hit that completes the level shows the effect; a later one leaves it complete.
			if(!levelComplete){
				levelComplete = true;
				OnLevelComplete();
			}
		}else{
			levelComplete = false;
		}
	}
	
	void OnDrawGizmos(){
		if(bladePoints.Length != 0){
			for(int i = 0; i<bladePoints.Length; i++){
				Gizmos.DrawSphere(bladePoints[i].position,0.5f);
			}
		}
	}
	
	void OnLevelComplete(){
		Instantiate(gameoverEffect);
	}
}
