/*
 * Keeps the camera behind a blade point after each frame's movement, easing its yaw and height
 * toward targets, and turns the view 20 degrees to one side when DentRemover reports the cursor
 * over an area collider; the side chosen is exposed as leanRight, which DentRemover.RemoveDent
 * reads.
 */
using UnityEngine;


public class CameraMove : MonoBehaviour {
		
	Transform target;
	Transform cam;
	Transform indicator;
	float wantedRotationAngle;
	float wantedHeight;
	
	float heightDamping = 1.5f;
	float rotationDamping = 1.5f;
	
	public float distance;
	public static CameraMove Instance;
	public float height;
	public bool leanRight;
	
	void Start(){
		Instance = this;
		cam = transform;
	}
	
	void LateUpdate(){
		if(UI_Buttons.hintOn || DentRemover.Instance.levelComplete){
			return;
		}
		target = DentRemover.Instance.bladePoints[2];
		
		
		wantedRotationAngle = target.eulerAngles.y;
		wantedHeight = target.position.y + height;
		
		
		float currentRotationAngle = cam.eulerAngles.y;
		float currentHeight = cam.position.y;
		
		// Even collider indices lean left and odd ones right; with no break, the last flagged
		// index wins.
		for(int i =0; i<10; i++){
			if(DentRemover.Instance.isInArea[i]){
				if(i%2 == 0){
					leanRight = false;
					wantedRotationAngle = target.eulerAngles.y+20;
				}else{
					leanRight = true;
					wantedRotationAngle = target.eulerAngles.y-20;
				}
			}
		}
		
		// At 60 fps the factor 1.5 * deltaTime is about 0.025, so each frame closes roughly 2.5%
		// of the remaining gap.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle,wantedRotationAngle,rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight,wantedHeight,heightDamping * Time.deltaTime);
		
		Quaternion currentRotation = Quaternion.Euler(0,currentRotationAngle,0);
		cam.position = target.position;
		cam.position -= currentRotation * Vector3.forward*distance;
		
		Vector3 tempPosition = cam.position;
		tempPosition.y = currentHeight;
		transform.position = tempPosition;
		transform.LookAt(target);
	}
}
