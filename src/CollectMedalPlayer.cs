/*
 * Moves the player with the on-screen joystick through a CharacterController and handles death,
 * medal pickup and the win. Falling below a height or touching a hazard respawns the player at a
 * point that depends on medals and runs a full-screen flash. Touching ColliderEnd sets medals,
 * after which the medals fly away and reaching the start area wins. showFinalStateOFMiniGame sets
 * the skipped state and win from outside, which stops input and sends the medals to the camera's
 * icon instead.
 */
using UnityEngine;
using System.Collections;

public class CollectMedalPlayer : MonoBehaviour {
	private float jumpSpeed;

	bool diplayGui;
	public Texture2D black_texture;

	public bool medals;
	public bool win;

	float guiAlpha;

	public GameObject trailPrefab;
	GameObject trail;
	public GameObject prefabEndGame;

	bool _is_game_skipped;

    public Joystick _joystick;

    float speed = 60f;
	float gravity = 30000.0f;
	Vector3 moveDirection = Vector3.zero;
	
	
	/// <summary>
	/// The medal icon and its red X begin semi-transparent (alpha 0.55 and 0.4) and are made opaque
	/// once the medals reach their goal.
	/// </summary>
	void Start(){
		GameObject.Find ("Medal1").GetComponent<ParticleSystem> ().Stop ();
		GameObject medalIcon = GameObject.Find ("Game Camera/Medal_icon/objects");
		Color g = medalIcon.GetComponent<MeshRenderer> ().material.color;
		g.a = 0.55f;
		medalIcon.GetComponent<MeshRenderer> ().material.color = g;

		GameObject redX = GameObject.Find ("Game Camera/Medal_icon/x2");
		Color c = redX.renderer.material.color;
		c.a = 0.4f;
		redX.renderer.material.color = c;
	}
	
	void Update() {
		// Falling below this height counts as a death: before medals the player goes back to the
		// start, afterwards to a point near the far end.
		if (transform.position.y < -14.75717f) {
						if (medals == false) {
								transform.position = new Vector3 (0, 10, -205.7355f);
						} else {
								transform.position = new Vector3 (0, 10.11873f, 129.0521f);
						}
						StartCoroutine ("redTextureFunct");
				}

		CharacterController controller = GetComponent<CharacterController>();
        // Input is read only when the hint is inactive, the game is not won and the camera has
        // finished its opening move.
        if (!GameObject.Find("?").GetComponent<MiniGameHint>().activeB && !win && true == GameObject.Find("Game Camera").GetComponent<CollectMedalCamera>().camera_lerp_complete)
        {
            Debug.Log("_joystick.position = " + _joystick.position);
            // Joystick x and y map to world x and z in local space, scaled by speed 60.
            moveDirection = new Vector3(_joystick.position.x, 0.0f, _joystick.position.y);
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= speed;
            // moveDirection is rebuilt each frame, so gravity is only a per-frame downward push:
            // at 0.02 s per frame y becomes -600, and Move then shifts the player 12 units down.
            moveDirection.y -= gravity * Time.deltaTime;
            controller.Move(moveDirection * Time.deltaTime);
        }
		if (medals == true) {
			// With medals, getting back past z -200 wins once: the skip button gets texture index
			// 29 and the end-game panel is spawned in front of the camera.
			if(transform.position.z < -200 && win == false){

				GameObject.Find("nex_button_animation").GetComponent<SkipButtonAnimation>().detectedTexture = 29;
				GameObject endGame = (GameObject)Object.Instantiate(prefabEndGame, new Vector3(0, 140, -215), Quaternion.Euler(90,0,0));
				endGame.transform.localScale = new Vector3(300, 235, 1);
				win = true;
			}



			// Both medals are lifted to height 160 and eased toward (-5, 160, -48), covering 3 ×
			// deltaTime of the remaining gap each frame.
			if(GameObject.Find("Medal2") != null && GameObject.Find("Medal1") != null){
			GameObject.Find("Medal2").transform.position = new Vector3(GameObject.Find("Medal2").transform.position.x, 160, GameObject.Find("Medal2").transform.position.z);
			GameObject.Find("Medal1").transform.position = new Vector3(GameObject.Find("Medal1").transform.position.x, 160, GameObject.Find("Medal1").transform.position.z);

				if(trail == null) {
					GameObject.Find("Medal1").GetComponent<ParticleSystem>().Play();
				}

			GameObject.Find("Medal2").transform.position = Vector3.Lerp(GameObject.Find("Medal2").transform.position, new Vector3(-5, 160, -48), 3 * Time.deltaTime);
			GameObject.Find("Medal1").transform.position = Vector3.Lerp(GameObject.Find("Medal1").transform.position, new Vector3(-5, 160, -48), 3 * Time.deltaTime);
			}

			if(GameObject.Find("Medal2") != null){
				// When Medal2 passes z -47.4 both medals are hidden and the icon and red X become
				// fully opaque.
				if(GameObject.Find("Medal2").transform.position.z < -47.4f){
					GameObject.Find("Medal1").active = false;
					GameObject.Find("Medal2").active = false;

					GameObject medalIcon = GameObject.Find ("Game Camera/Medal_icon/objects");
					Color g = medalIcon.GetComponent<MeshRenderer> ().material.color;
					g.a = 1;
					medalIcon.GetComponent<MeshRenderer> ().material.color = g;
					
					GameObject redX = GameObject.Find ("Game Camera/Medal_icon/x2");
					Color c = redX.renderer.material.color;
					c.a = 1;
					redX.renderer.material.color = c;
				}
			}
		}

		// On skip the medals ease toward the icon's position instead, and are hidden once Medal2
		// is within 2 units of it on z.
		if (_is_game_skipped == true) {

			if(GameObject.Find("Medal2") != null && GameObject.Find("Medal1") != null){
				if(trail == null) {
					GameObject.Find("Medal1").GetComponent<ParticleSystem>().Play();
				}
				
				GameObject.Find("Medal2").transform.position = Vector3.Lerp(GameObject.Find("Medal2").transform.position, GameObject.Find("Game Camera/Medal_icon/objects").transform.position, 3.5f * Time.deltaTime);
				GameObject.Find("Medal1").transform.position = Vector3.Lerp(GameObject.Find("Medal1").transform.position, GameObject.Find("Game Camera/Medal_icon/objects").transform.position, 3.5f * Time.deltaTime);
			}
			
			if(GameObject.Find("Medal2") != null){
				if(GameObject.Find("Medal2").transform.position.z <= GameObject.Find("Game Camera/Medal_icon/objects").transform.position.z + 2){
					GameObject.Find("Medal1").active = false;
					GameObject.Find("Medal2").active = false;
					
					GameObject medalIcon = GameObject.Find ("Game Camera/Medal_icon/objects");
					Color g = medalIcon.GetComponent<MeshRenderer> ().material.color;
					g.a = 1;
					medalIcon.GetComponent<MeshRenderer> ().material.color = g;
					
					GameObject redX = GameObject.Find ("Game Camera/Medal_icon/x2");
					Color c = redX.renderer.material.color;
					c.a = 1;
					redX.renderer.material.color = c;
				}
			}
		}
	}

	
	/// <summary>
	/// Each hazard respawns the player the same way as the fall check in Update.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.collider.gameObject.name == "death_collider") {
						if (medals == false) {
								transform.position = new Vector3 (0, 10, -205.7355f);
						} else {
								transform.position = new Vector3 (0, 10.11873f, 129.0521f);
						}
						StartCoroutine ("redTextureFunct");
				}

		if(other.collider.gameObject.name == "MetalSpike"){
			if(medals == false){
				transform.position = new Vector3(0, 10, -205.7355f);
			}else{
				transform.position = new Vector3(0, 10.11873f, 129.0521f);
			}

			StartCoroutine("redTextureFunct");
		}

		if (other.collider.gameObject.name == "WoodenHammer") {
			if(medals == false){
				transform.position = new Vector3(0, 10, -205.7355f);
			}else{
				transform.position = new Vector3(0, 10.11873f, 129.0521f);
			}

			StartCoroutine("redTextureFunct");
		}

		if (other.collider.gameObject.name == "Magma") {
			if(medals == false){
				transform.position = new Vector3(0, 10, -205.7355f);
			}else{
				transform.position = new Vector3(0, 10.11873f, 129.0521f);
			}
			
			StartCoroutine("redTextureFunct");
		}

		// ColliderEnd plays the pickup sound and sets medals only the first time.
		if (other.collider.gameObject.name == "ColliderEnd") {
			if(medals == false){
				audio.Play();
				medals = true;
			}
		}
	}

	/// <summary>
	/// Parenting to a stone piece carries the player along with a moving platform; leaving it or
	/// reaching the end or the off-platform collider detaches it.
	/// </summary>
	void OnTriggerStay(Collider coll){
		if(coll.collider.gameObject.name == "Stone piece"){
			transform.parent = coll.collider.gameObject.transform;
		}

		if(coll.collider.gameObject.name == "ColliderEnd"){
			transform.parent = null;
		}

		if (coll.collider.gameObject.name == "ColliderOutPlatform") {
			transform.parent = null;
		}
	}

	/// <summary>
	/// Any trigger exit detaches, including the exit from a stone piece.
	/// </summary>
	void OnTriggerExit(Collider other){
		transform.parent = null;
	}

	/// <summary>
	/// Fades the black overlay in over 0.25 s and back out over 0.25 s; diplayGui keeps it drawn
	/// only during the fades.
	/// </summary>
	IEnumerator redTextureFunct(){
		diplayGui = true;

		yield return StartCoroutine (GUIFade (0f,1f,0.25f));
		yield return StartCoroutine (GUIFade (1f,0f,0.25f));
		
		diplayGui = false;
	}

	void OnGUI(){
		Color c = GUI.color;
		c.a = guiAlpha;
		GUI.color = c;

		if (diplayGui == true) {
						GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), black_texture);
				}

	}

	/// <summary>
	/// i advances by deltaTime / length, e.g. 0.08 per frame at 0.02 s frames and length 0.25, so
	/// about 13 frames; the last step may stop short of 1, so alpha is set to end afterwards.
	/// </summary>
	IEnumerator GUIFade(float start, float end, float length){
		
		for (float i = 0f; i <= 1f; i+= Time.deltaTime*(1/length))
		{
			guiAlpha = Mathf.Lerp(start,end,i);
			yield return 0;
		}
		
		guiAlpha = end;
	}


	/// <summary>
	/// Setting win stops joystick movement and the z -200 win check, while _is_game_skipped starts
	/// the medal flight to the icon.
	/// </summary>
	public void showFinalStateOFMiniGame(){
		audio.Play();
		_is_game_skipped = true;
		win = true;
	}
	
}
