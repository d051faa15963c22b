/*
 * Adds a HighlightableObject on Awake and keeps it for subclasses.
 */
using UnityEngine;

public class HighlightingController : MonoBehaviour 
{
	protected	HighlightableObject	ho;
	
	void Awake()
	{
		ho = gameObject.AddComponent<HighlightableObject>();
	}
	void Update()
	{
	}
	protected virtual void AfterUpdate()
	{
	}
}
