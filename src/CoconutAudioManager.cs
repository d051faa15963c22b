using UnityEngine;

/// <summary>
/// Coconut mini-game sounds, on the main camera: other scripts raise playBreakCoconut or
/// playPickUpCoconut, and the next Update plays that clip once through this object's AudioSource and
/// clears the flag.
/// </summary>
public class CoconutAudioManager : MonoBehaviour
{
	public bool playBreakCoconut;
	public bool playPickUpCoconut;

	public AudioClip breakCoconutSound;
	public AudioClip pickUpCoconutSound;

	private AudioSource _audio_source;

	void Start()
	{
		_audio_source = GetComponent<AudioSource>();
		// Without GameGlobals the source keeps its scene volume.
		if (_audio_source != null && GameObject.Find("GameGlobals") != null)
		{
			ProfileManager profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
			if (profile_manager != null)
			{
				_audio_source.volume = profile_manager.current_user_profile.sfx_volume;
			}
		}
	}

	void Update()
	{
		if (playBreakCoconut)
		{
			playClip(breakCoconutSound);
			playBreakCoconut = false;
		}
		if (playPickUpCoconut)
		{
			playClip(pickUpCoconutSound);
			playPickUpCoconut = false;
		}
	}

	private void playClip(AudioClip clip)
	{
		if (_audio_source != null && clip != null)
		{
			_audio_source.PlayOneShot(clip);
		}
	}
}
