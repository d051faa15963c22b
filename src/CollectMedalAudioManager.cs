/*
 * Plays one-shot and looping sounds on three audio sources, driven by flags that other scripts
 * set. Index 0 repeats the background clip, 1 plays the hammer clip and 2 the spikes clip, so
 * AudioSources needs at least three entries. Start copies the profile's sfx volume onto these
 * sources and the Player's source when GameGlobals exists.
 */
using UnityEngine;
using System.Collections;

public class CollectMedalAudioManager : MonoBehaviour {

	public bool playHammer;
	public bool playSpikes;

	public AudioSource[] AudioSources;

	
	public AudioClip bgSound;
	public AudioClip spikesSound;
	public AudioClip hammerSound;
	
	bool playBG = true;


	private ProfileManager _profile_manager;
	// Use this for initialization
	void Start () {

		if (GameObject.Find("GameGlobals") != null) {
						_profile_manager = GameObject.Find ("GameGlobals").GetComponent<ProfileManager> ();
		}
		if (_profile_manager != null) {
						foreach (AudioSource audio in AudioSources) {
								audio.volume = _profile_manager.current_user_profile.sfx_volume;
						}

			if(GameObject.Find("Player") != null) {
				GameObject.Find("Player").GetComponent<AudioSource>().volume = _profile_manager.current_user_profile.sfx_volume;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		// playBG starts true, so the background begins on the first frame; clearing it here stops
		// Play being called again every frame.
		if (playBG == true) {
			AudioSources[0].clip = bgSound;
			AudioSources[0].Play();
			// The coroutine waits one clip length and then sets playBG again, so the background
			// restarts about when it ends.
			StartCoroutine ("repeat");
			playBG = false;
		}


		// HammerAnimation sets playHammer; each flag is cleared right after Play, so a request
		// plays once.
		if (playHammer == true) {
			AudioSources[1].clip = hammerSound;
			AudioSources[1].Play();
			playHammer = false;
		}


		if (playSpikes == true) {
			AudioSources[2].clip = spikesSound;
			AudioSources[2].Play();
			playSpikes = false;
		}
	}

	IEnumerator repeat(){
		yield return new WaitForSeconds(bgSound.length);

		playBG = true;
	}
}
