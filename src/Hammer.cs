/*
 * Moves the hammer toward a point 2500 units along the camera ray under the mouse and tilts it to
 * match the camera's lean. A click plays the hit animation, and the dent is removed half a second
 * later. Updates stop while a hint is shown or the level is complete.
 */
using UnityEngine;
using System.Collections;

public class Hammer : MonoBehaviour
{ 
	private Ray ray;
	private Vector3 point;
	public AudioSource hitSound;
	private float distance = 2500f; 

	private float leanAngle = 20f;
	private float smoothFactor = 14f;

	void Start () { 
		Screen.showCursor = false;		
		hitSound = GetComponent<AudioSource>();
	}

	void Update () 
	{ 
		if (UI_Buttons.hintOn  || DentRemover.Instance.levelComplete) 
			return;		
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		point = ray.origin + ray.direction * distance;
		// At 60 fps, 14 * deltaTime closes about a quarter of the gap each frame.
		transform.position = Vector3.Lerp(transform.position, point, smoothFactor * Time.deltaTime);

		if (CameraMove.Instance.leanRight) {
			Quaternion newRotation = Quaternion.Euler (0, 180 - leanAngle, 0);
			transform.rotation = Quaternion.Slerp (transform.rotation, newRotation, 2);
		} else {	
			Quaternion newRotation = Quaternion.Euler (0, 180 + leanAngle, 0);
			transform.rotation = Quaternion.Slerp (transform.rotation, newRotation, 2);
		}

		// Ignoring clicks while an animation plays keeps strikes from stacking.
		if (Input.GetMouseButtonDown (0) && !animation.isPlaying) {						
			animation.Play ("Hit");
			StartCoroutine (RemoveDent ());
		}
	}
	
	IEnumerator RemoveDent()
	{
		yield return new WaitForSeconds (0.5f);
		hitSound.Play();
		DentRemover.Instance.RemoveDent ();
	}
}
