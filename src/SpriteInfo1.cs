/*
 * Holds four int fields x, y, w and h with rotated and trimmed flags, and declares a parameterless
 * callback for the completion of sprite loading.
 */
using UnityEngine;

public struct SpriteInfo1
{
	public int x;
	public int y;
	public int w;
	public int h;
	
	public bool rotated;
	public bool trimmed;
}

public delegate void spriteLoadComplete ();
