/*
 * Shows the cursor and a centred Restart button that loads scene index 0.
 */
using UnityEngine;

public class GameCompleteGUI : MonoBehaviour {

	void Start () {
	
		Screen.showCursor = true;
	}

	void Update () {
	
	}
	
	void OnGUI(){
		if(GUI.Button(new Rect(Screen.width/2-100, Screen.height/2, 200, 75), "Restart")){
			Application.LoadLevel(0);
		}
	}
}
