/*
 * Plays a 30-frame animation on the skip button and then hands over to the next button. Each
 * animation coroutine waits MINI_GAME_SKIP_TIME/30 seconds and advances detectedTexture, and
 * Update shows each new frame and starts the next wait, so the chain reaches frame 29 after 29
 * steps. There it hides this renderer and activates OverSkipButton on "nex_button".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkipButtonAnimation : MonoBehaviour
{
public Texture2D[] textures ;
public int detectedTexture = 0;
public int previousTexture = 0;

private ProfileManager _profile_manager;

void Awake()
{
if(GameObject.Find("GameGlobals") != null)
{
_profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
}
}

 void  Start (){
	textures = new Texture2D[30];
	for (int count = 1; count < 31; count++) {
	if(count<10)
	{
	// Pads the frame number to three digits: count 5 loads img_skipanim_005 and count 12 loads
	// img_skipanim_012.
	textures[count-1] = (Texture2D) Resources.Load("Mini Game Skip Animation/img_skipanim_00"+count, typeof(Texture2D));
	}
	else{
	textures[count-1] = (Texture2D) Resources.Load("Mini Game Skip Animation/img_skipanim_0"+count, typeof(Texture2D));
	}
	}
	
	if(_profile_manager != null && _profile_manager.current_user_profile.is_mini_game_skip_on)
	{
		StartCoroutine("animation");
	}}



 void  Update (){
		if(previousTexture!=detectedTexture && detectedTexture!=0 && detectedTexture!=29)
		{
		gameObject.renderer.material.mainTexture = textures[detectedTexture];
		StartCoroutine("animation");
		previousTexture = detectedTexture;
	} if (detectedTexture==29 && renderer.enabled)
		{
		    gameObject.renderer.enabled=false;
			GameObject.Find("nex_button").GetComponent<MeshRenderer>().renderer.material.mainTexture = GameObject.Find("nex_button").GetComponent<OverSkipButton>()._skip_mouse_up;
            GameObject.Find("nex_button").GetComponent<OverSkipButton>().activeSkipButton();
		  }
}
	
	
	IEnumerator animation (){
		yield return new WaitForSeconds(Config.MINI_GAME_SKIP_TIME/textures.Length);
		if(detectedTexture!=29)
			detectedTexture++;
	}}
