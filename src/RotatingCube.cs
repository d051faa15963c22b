using UnityEngine;

public class RotatingCube : MonoBehaviour {


		public GameObject RotatableCube;
		// Use this for initialization
		public  void Start () {
	
		}
	
		// Update is called once per frame
		public  void Update () {
			if(RotatableCube!=null)
			{
		    // Fixed per-frame steps, so spin speed follows the frame rate.
		    Vector3 angles = RotatableCube.transform.eulerAngles;
				angles.x += 0.1f;
				angles.y += 0.333f;
				RotatableCube.transform.eulerAngles = angles;
			}
		}
}
