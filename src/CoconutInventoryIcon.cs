using UnityEngine;

/// <summary>
/// The coconut count icon ("x5"): shows textures[appripiateTexture], the picture for the number of
/// coconuts left. DragCoconut raises the index when a coconut is put back.
/// </summary>
public class CoconutInventoryIcon : MonoBehaviour
{
	public int appripiateTexture;
	public Texture[] textures;

	void Update()
	{
		if (textures != null && appripiateTexture >= 0 && appripiateTexture < textures.Length)
		{
			renderer.material.mainTexture = textures[appripiateTexture];
		}
	}
}
