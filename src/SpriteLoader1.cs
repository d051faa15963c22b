using UnityEngine;
using System.Collections;
using LitJson;
using System;

public class SpriteLoader1 : MonoBehaviour {
	
	public Texture2D croppedTexture;
	
	private JsonData jsonTiles;
	private GUILayer test;
	private JsonReader reader;
	private SpriteInfo1 spriteInfo = new SpriteInfo1();
	private Texture2D spriteSheet;
	public bool jsonLoaded;
	
	// Use this for initialization
	void Start () {
	}
	
	public IEnumerator LoadJsonAndSprite(string spriteSheetName){
		jsonLoaded = false;
		
		// Both files are read from the data folder with the same base name as the sheet.
		string tileJSON = "file://"+Application.dataPath + "/" + spriteSheetName + ".json";
		
		string spriteSheetUrl = "file://"+Application.dataPath + "/" + spriteSheetName +".png";
		WWW spriteSheetWWW = new WWW(spriteSheetUrl);
		yield return spriteSheetWWW;
		spriteSheet = spriteSheetWWW.texture;
		
		WWW www = new WWW(tileJSON);
		yield return www;
		
		// A failed JSON load is only logged; jsonLoaded then stays false, as it does when the sheet
		// image failed to load, so GetSprite is never called without both.
		if(www.error == null){
			jsonTiles = JsonMapper.ToObject(www.data);
		}else{
			Debug.Log("ERROR: "+ www.error);
		}
		
		jsonLoaded = www.error == null && spriteSheetWWW.error == null;
	}
	
	public Texture GetSprite (string spriteName) {
		// Find the sprite properties. Sprite Position and Size.
		spriteInfo.x = Convert.ToInt16( jsonTiles["frames"][spriteName]["frame"]["x"].ToString() );
		spriteInfo.y = Convert.ToInt16( jsonTiles["frames"][spriteName]["frame"]["y"].ToString() );
		spriteInfo.w = Convert.ToInt16( jsonTiles["frames"][spriteName]["frame"]["w"].ToString() );
		spriteInfo.h = Convert.ToInt16( jsonTiles["frames"][spriteName]["frame"]["h"].ToString() );
				
		// Cut sprite from standard sprite sheet.
		Color[] colors = spriteSheet.GetPixels(spriteInfo.x,spriteSheet.height-spriteInfo.y-spriteInfo.h,spriteInfo.w,spriteInfo.h);
		
		croppedTexture = new Texture2D(spriteInfo.w,spriteInfo.h);		
		croppedTexture.SetPixels(colors);
		// Each call allocates a new texture; croppedTexture only holds the most recent one.
		croppedTexture.Apply(true);
		
		croppedTexture.name = spriteName;
		
		return croppedTexture;
	}
	
	void OnGUI () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
