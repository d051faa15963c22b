using UnityEngine;

/// <summary>
/// Shows textureID[tileID]; tileID must stay within 0..7 for the eight textures.
/// </summary>
public class PuzzleTile : MonoBehaviour {
	public int tileID;
	public Texture[] textureID = new Texture[8];
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		this.gameObject.renderer.material.mainTexture = textureID[tileID];
	}
}
