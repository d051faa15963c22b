/*
 * Animates a 24-frame, one-row sprite strip at 10 frames per second by moving the texture offset;
 * at 3.0 s the index is 30 mod 24 = 6, giving offset x 0.25.
 */
using UnityEngine;

public class BugsLoadSprites : MonoBehaviour 
{
	int columns = 24;
	int rows = 1;
	float fps = 10.0f;
	void Update () 
	{
		int index = (int) (Time.time * fps);
		index = index % (columns * rows);

		Vector2 size = new Vector2(1.0f / columns, 1.0f / rows);

		int uIndex = index % columns;
		int vIndex = index / columns;

		Vector2 offset = new Vector2(uIndex * size.x, (1.0f - size.y) - vIndex * size.y);

		renderer.material.SetTextureOffset("_MainTex", offset);
		renderer.material.SetTextureScale("_MainTex", size);
	}
}
