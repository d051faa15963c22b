/*
 * Lets the player drag a coconut onto a target and break it to pour water into the current level
 * of the CoconutGameManager on the revolving stone. Each frame it swaps colliders between picking
 * up and dragging, and snaps an idle coconut back to its start. Releasing it at the target while
 * the stone's angle is within 2.5 degrees of a snap angle breaks it: pieces, water and flow
 * animations play, and when the water level finishes it is parented to the stone and CheckEndGame
 * is called. Releasing it anywhere else returns it to the inventory icon.
 */
using UnityEngine;

public class DragCoconut : MonoBehaviour {

	public bool selected = false;
	public bool startBrocken = false;
	Vector3 startPos;
	bool canPutItAsParent;
	Vector3 startBrakePosition;
	Vector3 endBrakePosition;
	
	public bool loop;
	GameObject waterLevelGameObject;

	// Use this for initialization
	void Awake () {
		// startPos is the rest position the coconut returns to whenever it is not held; the
		// coconut starts hidden, as do the pieces of the broken coconut.
		startPos = transform.position;

		gameObject.renderer.enabled = false;
		gameObject.collider.enabled = false;

		foreach (Transform t in GameObject.Find ("coconut").transform) {
			t.gameObject.GetComponent<MeshRenderer> ().enabled = false;
		}
	}

	void Start(){
		this.renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {

		this.rigidbody.freezeRotation = true;
		// While held, only the drag plane collider is on, so the mouse ray hits it instead of the
		// pickup area.
		if (!selected) {
			GameObject.Find ("MyHitArea").GetComponent<BoxCollider> ().enabled = true;
			GameObject.Find ("drag").GetComponent<BoxCollider>().enabled = false;
		} else {
			GameObject.Find ("MyHitArea").GetComponent<BoxCollider> ().enabled = false;
			GameObject.Find ("drag").GetComponent<BoxCollider>().enabled = true;
		}
		if(!selected && !startBrocken){
			transform.position = startPos;
		}

		// The water level that fills is always the one the manager's previousT selects, looked up
		// again every frame.
		waterLevelGameObject = GameObject.Find("Revolving_stone_position detect").GetComponent<CoconutGameManager>().waterLevels[GameObject.Find("Revolving_stone_position detect").GetComponent<CoconutGameManager>().previousT];
		if (startBrocken) {
			waterLevelGameObject.animation.Play("Take 001");
			canPutItAsParent = true;
			GameObject.Find("coconut").animation.Play();
			GameObject.Find("flowing_water_uv").animation.Play("Flow");
			// For the first 0.19 s of the flow both animations run at high speed (30 and 48), then
			// fall back to 0.83 and 1.
			if(GameObject.Find("flowing_water_uv").animation["Flow"].time < 0.19f){
				waterLevelGameObject.animation["Take 001"].speed = 30;
				GameObject.Find("flowing_water_uv").animation["Flow"].speed = 48;
			}
		}

		if (GameObject.Find ("flowing_water_uv").animation ["Flow"].time > 0.19f) {
			waterLevelGameObject.animation["Take 001"].speed = 0.83f;
			GameObject.Find("flowing_water_uv").animation["Flow"].speed = 1;
		}
		// canPutItAsParent makes this happen once per break: after the level's fill animation
		// stops it is attached to the stone and the end-of-game check runs.
		if(canPutItAsParent == true && waterLevelGameObject.animation.IsPlaying("Take 001") == false){
			waterLevelGameObject.transform.parent = GameObject.Find("Revolving_stone").transform;
			canPutItAsParent = false;
			GameObject.Find("Revolving_stone_position detect").GetComponent<CoconutGameManager>().CheckEndGame();
		}
		// The aim direction points from the coconut toward coconut_target in the horizontal plane;
		// the ray is only 0.06 long, so the coconut must nearly touch the target.
		Vector3 aimPos = new Vector3 ((transform.position.x - GameObject.Find ("coconut_target").transform.position.x) * -1, 0, (transform.position.z - GameObject.Find ("coconut_target").transform.position.z) * -1);
		RaycastHit aimHit;
		if (Physics.Raycast (transform.position, aimPos, out aimHit, 0.06f)) {
			if(aimHit.collider.gameObject.name == "coconut_target"){
				if(!Input.GetMouseButton(0)){
					if(gameObject.renderer.enabled == true){
						// A level that is already parented to the stone has been filled, so it
						// cannot be filled again.
						if(waterLevelGameObject.transform.parent == null){
							for(int i = 0; i < GameObject.Find("Revolving_stone_position detect").GetComponent<CoconutGameManager>().snapAngle.Count; i++){
								// For example, a snap angle of 90 accepts a stone y angle strictly
								// between 87.5 and 92.5.
								if(GameObject.Find("Revolving_stone_position detect").transform.localEulerAngles.y > GameObject.Find("Revolving_stone_position detect").GetComponent<CoconutGameManager>().snapAngle[i] - 2.5f){
									if(GameObject.Find("Revolving_stone_position detect").transform.localEulerAngles.y < GameObject.Find("Revolving_stone_position detect").GetComponent<CoconutGameManager>().snapAngle[i] + 2.5f){
										// The break start position is stored only on the first
										// frame of a break.
										if(startBrocken == false){
											startBrakePosition = GameObject.Find("coconut").transform.position;
											endBrakePosition = new Vector3(startBrakePosition.x, startBrakePosition.y + 0.04f, startBrakePosition.z);
										}
										startBrocken = true;
										selected = false;
										foreach (Transform t in GameObject.Find ("coconut").transform) {
											t.gameObject.GetComponent<MeshRenderer> ().enabled = true;
										}
										Camera.main.GetComponent<CoconutAudioManager>().playBreakCoconut = true;
							}
								}
							}
						}
					}
				}
				
			}
		}
	
		if(Input.GetMouseButtonUp(0)){
			// Letting go without a break hides the coconut and shows it in the inventory;
			// appripiateTexture rises by one per drop and stops at 4.
			if(startBrocken == false){
				if (selected) {
					gameObject.collider.enabled = false;
					gameObject.renderer.enabled = false;
					
					GameObject.Find("x5").GetComponent<MeshRenderer>().enabled = true;
					GameObject.Find ("Coconut_fake_icon").GetComponent<MeshRenderer> ().enabled = true;
					GameObject.Find ("Coconut_fake_icon").GetComponent<BoxCollider> ().enabled = true;
					if(GameObject.Find ("x5").GetComponent<CoconutInventoryIcon>().appripiateTexture < 4){
						GameObject.Find ("x5").GetComponent<CoconutInventoryIcon>().appripiateTexture++;
					}
				}
				
			}
			selected = false;
		}
			if(selected){
				gameObject.GetComponent<Drag>().canMove = true;
			}else{
				transform.position = startPos;
			}

			Ray rayP = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit mouseHit;
			if(Physics.Raycast(rayP, out mouseHit)){
				// Picking up needs the stone to be still, no level filling or flow running, and
				// the hint closed.
				if(Input.GetMouseButtonDown(0) || Input.GetMouseButton(0)){
					if(startBrocken == false){
						if(GameObject.Find("Revolving_stone_position detect").GetComponent<CoconutGameManager>().rotating == false){
					if(mouseHit.collider.gameObject.name == "Coconut"){
								if(gameObject.renderer.enabled == true){
									if(GameObject.Find("Revolving_stone_position detect").GetComponent<CoconutGameManager>().waterLevels[GameObject.Find("Revolving_stone_position detect").GetComponent<CoconutGameManager>().previousT].animation.IsPlaying("Take 001") == false){
										if(GameObject.Find("flowing_water_uv").animation.IsPlaying("Flow") == false){
											if(GameObject.Find("?").GetComponent<MiniGameHint>().activeB == false){
												gameObject.GetComponent<Drag>().enabled = true;
												Camera.main.GetComponent<CoconutAudioManager>().playPickUpCoconut = true;
												selected = true;
											}
										}
									}
								}
							}
						}
					}
				}
				
			}

			if(selected){
				if(Input.GetMouseButton(0)){

		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		float yVal = 0;
		RaycastHit dragHit;
		if(Physics.Raycast(ray, out dragHit)){
			if(dragHit.collider.gameObject.name == "drag"){
				// Height follows the point where the mouse ray hits the drag plane; with no hit
				// yVal stays 0 and the clamp below lifts it to the box's minimum.
				yVal = dragHit.point.y;
			}
		}
					transform.position = new Vector3(transform.position.x, yVal, transform.position.z);

					// The coconut is kept inside a fixed box above the table.
					transform.position = new Vector3(Mathf.Clamp(transform.position.x, -0.1517372f, 0.1474439f), Mathf.Clamp(transform.position.y, 0.04002816f, 0.1203419f), Mathf.Clamp(transform.position.z, -0.1917624f, 0.8256711f));
				}
			}else
				if(startBrocken == true){
				if(Input.GetMouseButtonUp(0)){
					transform.position = startPos;
					this.renderer.enabled = false;
				}
			}

			// Once the coconut's break animation passes 1.8 s the break ends: the coconut goes
			// back to the inventory and its pieces are hidden.
			if(GameObject.Find("coconut").animation["Take 001"].time > 1.8f){
				gameObject.collider.enabled = false;
				GameObject.Find("x5").GetComponent<MeshRenderer>().enabled = true;
				GameObject.Find ("Coconut_fake_icon").GetComponent<MeshRenderer> ().enabled = true;
				GameObject.Find ("Coconut_fake_icon").GetComponent<BoxCollider> ().enabled = true;
				startBrocken = false;
				foreach (Transform t in GameObject.Find ("coconut").transform) {
						t.gameObject.GetComponent<MeshRenderer> ().enabled = false;
					}
			}

		// Between breaks the coconut model is held at a fixed height and its break animation is
		// rewound, ready to play from the start.
		if (startBrocken == false) {
						GameObject coconut = GameObject.Find ("coconut");
						coconut.transform.position = new Vector3 (coconut.transform.position.x, 0.1201657f, coconut.transform.position.z);
						GameObject.Find ("coconut").animation.Rewind ("Take 001");
				}
	}
}
