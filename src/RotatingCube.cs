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
		    Vector3 temp = RotatableCube.transform.eulerAngles;
				temp.x += 0.1f;
				temp.y += 0.333f;
				RotatableCube.transform.eulerAngles = temp;
			}
		}
}
