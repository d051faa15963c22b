/*
 * Plays a flipbook animation on this object's material, using frames cut from a sprite sheet by
 * the main camera's SpriteLoader1. Start begins loading the sheet and requests playback. Once the
 * loader reports its JSON loaded, Update builds the frame textures and then advances through them
 * at fps, pausing on the last frame. OnGUI offers Play/Pause and Stop buttons.
 */
using UnityEngine;

public class SpriteAnimation : MonoBehaviour {
	
	public string animName = "anim";
	public int animLength = 26;
	public int fps = 10;
	 
	private Texture[] spriteArray;
	
	private SpriteLoader1 spriteLoader;
	private bool spritesLoaded;
	private bool playAnimation;
	private float animationTime;
	private string animationSpriteSheetName = "animation";
	
	// Use this for initialization
	void Start () {
		spriteLoader = Camera.main.transform.GetComponent("SpriteLoader1") as SpriteLoader1;
		StartCoroutine(spriteLoader.LoadJsonAndSprite(animationSpriteSheetName));
		Play();
	}
	
	// Update is called once per frame
	void Update () {
		if(spriteLoader.jsonLoaded && !spritesLoaded){
			GetSpritesForAnimation(animName, animLength);
			spritesLoaded = true;
		}
		
		if(spritesLoaded && playAnimation){
			animationTime += Time.deltaTime;
			
			// At the default 10 fps and 26 frames, 2.5 seconds gives index 25, the last frame,
			// which pauses playback and rewinds the clock to 0.
			int index = (int) (animationTime * fps);
			index = Mathf.Min(index, animLength-1);
			
			renderer.material.mainTexture = spriteArray[index];
			
			if(index >= animLength-1){
				Pause();
				animationTime = 0;
			}   
		}
	}
	
	void GetSpritesForAnimation (string spriteName, int length) {
		spriteArray = new Texture[length];
		
		// -1 so completed at not 0
		// not -1 so begins at 1
		for(int i=0;  i<length;   i++){
			// Frames are numbered from 1 with four digits, so the defaults request anim0001.png
			// through anim0026.png.
			string spriteNumber = (i+1).ToString ("D4");
			
			spriteArray[i] = spriteLoader.GetSprite(spriteName+spriteNumber+".png");
		}
	}
	
	public void Play () {
		playAnimation = true;
	}
	
	public void Pause () {
		playAnimation = false;
	}
	
	public void Stop () {
		animationTime = 0;
		playAnimation = false;
		
		// Before the sprites are loaded there is no first frame to show yet.
		if(spritesLoaded){
			renderer.material.mainTexture = spriteArray[0];
		}
	}
	
	void OnGUI () {
		if(playAnimation){
			if(GUI.Button(new Rect(Screen.width/2-50,25,100,25),"Pause")){
				Pause();
			}
		}else{
			if(GUI.Button(new Rect(Screen.width/2-50,25,100,25),"Play")){
				Play();
			}
		}
		
		if(GUI.Button(new Rect(Screen.width/2-50,60,100,25),"Stop")){
			Stop();
		}
	}
}
