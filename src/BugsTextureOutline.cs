/*
 * Keeps an outline 10 units in front of its parent on z and shows it only while its material has a
 * texture: alpha 0 when mainTexture is null, 1 otherwise.
 */
using UnityEngine;

public class BugsTextureOutline : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{

	} 
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.parent.position.z-10);

		if(renderer.material.mainTexture == null)
		{
			Color color = renderer.material.color;
			color.a = 0;
			renderer.material.color = color;
		}
		else
		{
			Color color = renderer.material.color;
			color.a = 1;
			renderer.material.color = color;
		}
	}
}
