/*
 * Holds the camera still for two seconds, then glides it to a fixed view and, once there, follows
 * the player along z. While gliding the hint is switched off. Within one unit of the target it
 * sets camera_lerp_complete, which CollectMedalPlayer checks before taking joystick input, and
 * switches the hint back on.
 */
using UnityEngine;

public class CollectMedalCamera : MonoBehaviour {

	Vector3 startPos;
	Vector3 _target_position_to_lerp = new Vector3 (0, 180f, -232.7583f);
	float _timer;
	float _camera_lerp_speed = 0.05f;
	bool _lerp_camera;
	bool _camera_lerp_complete;
	public bool camera_lerp_complete {
		get{
			return _camera_lerp_complete; 
		}
	}
	MiniGameHint _mini_game_hint;
	// Use this for initialization
	void Start () {
		startPos = _target_position_to_lerp;
		Invoke ("moveCameraFromMedalToPlayer", 2);
		_mini_game_hint = GameObject.Find ("?").GetComponent<MiniGameHint> ();
		_mini_game_hint.activeB = false;
	}
	
	// Update is called once per frame
	void Update () {

		if (_lerp_camera == true) {
			_timer += Time.deltaTime;
			// The lerp factor grows with elapsed time, e.g. 0.05 after one second and 0.1 after
			// two, so the approach speeds up.
			transform.position = Vector3.Lerp(transform.position, _target_position_to_lerp, _timer * _camera_lerp_speed);
				if(Vector3.Distance(transform.position, _target_position_to_lerp) <= 1){
				_lerp_camera = false;
				_camera_lerp_complete = true;
				_mini_game_hint.activeB = true;
				}
			}

		// After arrival x and y are pinned each frame and z eases toward the player: 70 units
		// behind once medals is set, 30 before that.
		if (_camera_lerp_complete == true) {
						transform.position = new Vector3 (0f, 180f, transform.position.z);
						if (GameObject.Find ("Player").GetComponent<CollectMedalPlayer> ().medals == true) {
								transform.position = Vector3.Slerp (transform.position, new Vector3 (transform.position.x, transform.position.y, GameObject.Find ("Player").transform.position.z - 70f), 2.2f * Time.deltaTime);
						} else {
								transform.position = Vector3.Slerp (transform.position, new Vector3 (transform.position.x, transform.position.y, GameObject.Find ("Player").transform.position.z - 30f), 2.2f * Time.deltaTime);
						}
						// The clamp keeps the camera inside the level's z range even when the
						// player falls or respawns.
						transform.position = new Vector3 (transform.position.x, transform.position.y, Mathf.Clamp (transform.position.z, -232.7583f, 103.3127f));
				}
	}

	void moveCameraFromMedalToPlayer(){
		_lerp_camera = true;
	}
}
