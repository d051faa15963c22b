/*
 * Holds one tile's texture stages. Update shows textureAvailible[textureStage] each frame when
 * that entry is set, and applyCorrectTileTexture jumps to the last entry.
 */
using UnityEngine;

public class tile : MonoBehaviour {
	
	public int tilePosition;
	public int clickNumber;
	public int textureStage;
	public Texture2D[] textureAvailible;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(textureAvailible[textureStage] != null){
			this.renderer.material.mainTexture = textureAvailible[textureStage];
			}
		
	}
	
	public void applyCorrectTileTexture()
	{
		if(textureAvailible[textureAvailible.Length-1] != null)
			this.renderer.material.mainTexture = textureAvailible[textureAvailible.Length-1];
		// Both counters then equal the last index, so the tile reads as finished.
		textureStage = textureAvailible.Length-1;
		clickNumber = textureAvailible.Length-1; 
	}
}
