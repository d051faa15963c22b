/*
 * Starts moving the object along the path Path1 when it starts, and moves it back along the
 * reversed path once the first move is done.
 */
using UnityEngine;
using System.Collections;

public class MoveSample : MonoBehaviour
{

	void Start()
	{
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("Path1"), "time", 5.0f));
		StartCoroutine(reverse());
	}

	IEnumerator reverse()
	{
		// The five-second wait equals the forward tween's time, so the reverse move begins just as
		// the forward move ends.
		yield return new WaitForSeconds(5.0f);
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPathReversed("Path1"), "time", 5.0f));
	}
}
