// Stand-in for the Unity 4 engine's audio: nothing is heard; a source keeps its clip, volume and loop,
// and isPlaying holds for the clip's length (read from the WAV header), a one shot's too.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length;

		internal static AudioClip FromWav (byte[] data)
		{
			AudioClip clip = new AudioClip ();
			int pos = 12;
			int byte_rate = 0, data_size = 0;
			while (pos + 8 <= data.Length) {
				string id = System.Text.Encoding.ASCII.GetString (data, pos, 4);
				int size = BitConverter.ToInt32 (data, pos + 4);
				if (id == "fmt ") {
					byte_rate = BitConverter.ToInt32 (data, pos + 16);
				} else if (id == "data") data_size = size;
				pos += 8 + size + (size & 1);
			}
			clip.length = byte_rate > 0 ? (float)data_size / byte_rate : 0f;
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		float _started = -1f, _one_shot_started;
		AudioClip _one_shot;
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public float minDistance = 1f, maxDistance = 500f;

		/// <summary>The clip heard now: the one Play started while it lasts (always if it loops), else the newest
		/// PlayOneShot's while it lasts; null when silent.</summary>
		public AudioClip Heard
		{
			get {
				if (_started >= 0f && clip != null && (loop || Time.time - _started < clip.length)) return clip;
				return _one_shot != null && Time.time - _one_shot_started < _one_shot.length ? _one_shot : null;
			}
		}

		public bool isPlaying { get { return Heard != null; } }

		public void Play () { _started = Time.time; }
		public void Stop () { _started = -1f; _one_shot = null; }
		public void PlayOneShot (AudioClip clip) { _one_shot = clip; _one_shot_started = Time.time; }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}
}
