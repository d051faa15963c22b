/*
 * Runs the hammer animation at 2.1 speed and asks CollectMedalAudioManager, if the main camera has
 * one, to play the hammer sound whenever animation time passes 8.3 times loopedTime.
 */
using UnityEngine;

public class HammerAnimation : MonoBehaviour {

	bool canPlay;
	
	int loopedTime;

	// Use this for initialization
	void Start () {
		canPlay = true;
	}
	
	// Update is called once per frame
	void Update () {

		animation ["ham"].speed = 2.1f;
		// Both checks run in the same frame, so loopedTime rises right after a request; at 0 the
		// division gives infinity, so the first request fires on the first frame with positive
		// time, then at 8.3, 16.6 and so on.
		if (animation ["ham"].time/loopedTime > 8.3f && canPlay == true && Camera.main.GetComponent<CollectMedalAudioManager>() != null) {
			Camera.main.GetComponent<CollectMedalAudioManager>().playHammer = true;
			canPlay = false;
		}

		if (animation ["ham"].time/loopedTime > 8.3f && canPlay == false) {
			loopedTime += 1;
			canPlay = true;
		}
	}
}
