/*
 * Switches between the system cursor and the hammer by hover: over inv_bg the cursor shows and the
 * hammer hides; over hint_bg, only while the hint is open, just the cursor toggles.
 */
using UnityEngine;

public class CursorAvtivator : MonoBehaviour {
	
	public GameObject hammer;

	void Update () {
		if(this.guiTexture.name == "inv_bg"){
			if(this.guiTexture.HitTest(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0))){
				Screen.showCursor = true;
				hammer.SetActive(false);
			}else{
				Screen.showCursor = false;
				hammer.SetActive(true);
			}
		}else if(this.guiTexture.name == "hint_bg" && UI_Buttons.hintOn){
			if(this.guiTexture.HitTest(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0))){
				Screen.showCursor = true;
			}else{
				Screen.showCursor = false;
			}
		}
	}
}
