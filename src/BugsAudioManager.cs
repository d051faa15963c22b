/*
 * Plays the bug mini-game's sounds through four AudioSources: index 0 loops the bug sound, 1 the
 * background, 2 the match sound and 3 the click. Other scripts set public flags and Update
 * consumes them. Start copies the profile's sfx volume to every source when GameGlobals exists.
 */
using UnityEngine;
using System.Collections;

public class BugsAudioManager : MonoBehaviour 
{
	public AudioClip bgAudio;
	public AudioClip clickSound;
	public AudioClip bugSound;
	public AudioClip matchedBugs;
	public AudioSource[] AudioSources;
	public bool playClick=false;
	public bool playRightBugsSound=false;
	bool playBG=true,playBugSound=true;
	private ProfileManager _profile_manager;

	void Start()
	{
		if(GameObject.Find("GameGlobals") != null)
		{
			_profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
		}

		if(_profile_manager != null)
		{
			foreach(AudioSource source in AudioSources)
			{
				source.volume = _profile_manager.current_user_profile.sfx_volume;
			}
		}
	}

	void Update()
	{

		if(playClick)
		{
			AudioSources[3].clip=clickSound;
			AudioSources[3].Play();
			playClick=false;
		}

		if(playRightBugsSound)
		{
			AudioSources[2].clip=matchedBugs;
			AudioSources[2].Play();
			playRightBugsSound=false;
		}
		
		// Looping works by timers: repeat raises playBG again after one clip length, so the next
		// Update replays it, until no Player-tagged bug is left active.
		if(playBG)
		{
			AudioSources[1].clip=bgAudio;
			AudioSources[1].Play();
			StartCoroutine("repeat");
			playBG=false;
		}

		if(playBugSound)
		{
			AudioSources[0].clip=bugSound;
			AudioSources[0].Play();
			StartCoroutine("repeatBugsSound");
			playBugSound=false;
		}

		if(GameObject.FindGameObjectsWithTag("Player").Length==0)
		{
			AudioSources[0].Stop();
			AudioSources[1].Stop();
		}


	}



	IEnumerator repeat()
	{
		yield return new WaitForSeconds(bgAudio.length);
		playBG=true;
	}

	IEnumerator repeatBugsSound()
	{
		yield return new WaitForSeconds(bugSound.length);
		
		
		playBugSound=true;
	}
}
