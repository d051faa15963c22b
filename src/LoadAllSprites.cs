/*
 * Cuts a sprite sheet into one texture per frame using a JSON frame atlas and hands the results to
 * PlaceObjects. Both loadSpriteSheet overloads collect frame names ending in .png; GetSprites then
 * reads each frame's rectangle into the shared tile and crops it into
 * croppedTexture[_sprite_sheet_count]. That list is appended to PlaceObjects' sprites and stored
 * under the sheet name, and the counter advances so the next sheet fills the next slot. The
 * coroutine loads both files from disk through WWW, while the other overload takes the texture
 * from Resources and a reader and data supplied by the caller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Pixel rectangle of one frame as given in the JSON, with y measured from the top of the sheet.
/// </summary>
public class Frames {
	
	public int x;
	public int y;
	public int w;
	public int h;
}

public class LoadAllSprites : MonoBehaviour {
	
	public Texture2D spriteSheet;
	public string[] spriteNames;

	public List<Texture2D>[] croppedTexture = new List<Texture2D> [200];
	
	private JsonData jsonTiles;
	
	private Frames tile = new Frames ();
	
	public string croppedImageName  = " ";
	
	private int spriteCount;
	
	private PlaceObjects placeObjects;
	
	private JsonReader reader;

	private int itemCount;

	private int _sprite_sheet_count;
	
	public IEnumerator loadSpriteSheet (string name)
	{
		// The lists are recreated on each load, but lists already handed to PlaceObjects stay
		// referenced there.
		for (int i = 0; i < 100; i++) {
						croppedTexture [i] = new List<Texture2D> ();
				}

		placeObjects = (PlaceObjects)GameObject.Find ("Place Objects").GetComponent ("PlaceObjects");

		string tileJSON = null;
		string spriteSheetUrl = null;

			tileJSON = "file://" + Application.streamingAssetsPath + "/Json Files/" + name + ".json";
			spriteSheetUrl = "file://" + Application.dataPath + "/Resources/Sprite Sheets/" + name + ".png";
		
		WWW spriteSheetWWW = new WWW (spriteSheetUrl);
		yield return spriteSheetWWW;
		spriteSheet = spriteSheetWWW.texture;
		
		
		WWW www = new WWW (tileJSON);
		yield return www;
		if (www.error == null) {
			jsonTiles = JsonMapper.ToObject (www.data);
			reader = new JsonReader (www.text);
			spriteNames = new string[jsonTiles ["frames"].Count];
			itemCount = 0;
						
			while (reader.Read()) {
				if (reader.Token.ToString () == "PropertyName") {
					
					string itemName = reader.Value.ToString ();
					
					
					// A name counts as a frame only if it is longer than 5 characters and ends in
					// .png; property names such as frame, x or w are skipped.
					if (itemName.Length > 5) {
						
						string subItemName = itemName.Substring (itemName.Length - 4, 4);
						
						if (subItemName == ".png") {
							
							spriteNames [itemCount] = reader.Value.ToString ();											
							itemCount++;
						}
					}								
				}
			}			
			GetSprites ();
			foreach(Texture2D sprite in croppedTexture[_sprite_sheet_count])
			{				
				placeObjects.getSprites().Add(sprite);
			}
			placeObjects._sprite_sheet_info.Add(name, croppedTexture[_sprite_sheet_count]);
			_sprite_sheet_count++;
			
		}
		else {
			Debug.Log ("ERROR: " + www.error);
		}
	}

	public void loadSpriteSheet (string name, JsonReader _reader, JsonData json_data)
	{
		reader = _reader;
		jsonTiles = json_data;

		for (int i = 0; i < 100; i++) {
						croppedTexture [i] = new List<Texture2D> ();
				}

		placeObjects = (PlaceObjects)GameObject.Find ("Place Objects").GetComponent ("PlaceObjects");

		spriteSheet = (Texture2D)Resources.Load ("Sprite Sheets/" + name);

			spriteNames = new string[jsonTiles ["frames"].Count];
			itemCount = 0;
			
			while (reader.Read()) {
				if (reader.Token.ToString () == "PropertyName") {
					
					string itemName = reader.Value.ToString ();
					
					if (itemName.Length > 5) {
						
						string subItemName = itemName.Substring (itemName.Length - 4, 4);
						
						if (subItemName == ".png") {
							
							spriteNames [itemCount] = reader.Value.ToString ();						
							
							itemCount++;
						}
					}								
				}
			}
			
			GetSprites ();
			foreach(Texture2D sprite in croppedTexture[_sprite_sheet_count])
			{				
				placeObjects.getSprites().Add(sprite);
			}
			placeObjects._sprite_sheet_info.Add(name, croppedTexture[_sprite_sheet_count]);
			_sprite_sheet_count++;
	}

	
	private void GetSprites ()
	{
		for (int i=0; i < spriteNames.Length; i++) {
			
			GetTileInfo (spriteNames [i]);
			
			cropTile();
		}
	}	

	private void GetTileInfo (string tileName)
	{
			croppedImageName = tileName;
		
		// Convert.ToInt16 limits coordinates and sizes to 32767.
		tile.x = System.Convert.ToInt16 (jsonTiles ["frames"] [tileName] ["frame"] ["x"].ToString ());
		tile.y = System.Convert.ToInt16 (jsonTiles ["frames"] [tileName] ["frame"] ["y"].ToString ());
		tile.w = System.Convert.ToInt16 (jsonTiles ["frames"] [tileName] ["frame"] ["w"].ToString ());
		tile.h = System.Convert.ToInt16 (jsonTiles ["frames"] [tileName] ["frame"] ["h"].ToString ());
				
	}
	
	private void cropTile ()
	{
		// GetPixels counts y from the bottom, so the JSON y is flipped: on a 1024-high sheet, y
		// 100 with h 50 reads from row 874.
		Color[] pix = spriteSheet.GetPixels (tile.x, spriteSheet.height - tile.y - tile.h, tile.w, tile.h);
		
		Texture2D destTex = new Texture2D (tile.w, tile.h);
		
		destTex.SetPixels (pix);
				
		// Apply(true) uploads the pixels and also builds mipmaps.
		destTex.Apply (true);

		destTex.name = croppedImageName;
		
		croppedTexture [_sprite_sheet_count].Add (destTex);
	}
	
	void OnGUI ()
	{
	}
}
