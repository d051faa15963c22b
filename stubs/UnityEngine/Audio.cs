// Stand-in for the Unity 4 engine's audio: nothing is heard; a source keeps its clip, volume and loop,
// and isPlaying holds for the clip's length (read from the WAV header).
using System;
using System.Collections.Generic;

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
		float _started = -1f;
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public float minDistance = 1f, maxDistance = 500f;

		/// <summary>Clips started with PlayOneShot, newest last.</summary>
		public readonly List<AudioClip> OneShots = new List<AudioClip> ();

		public bool isPlaying
		{
			get {
				if (_started < 0f || clip == null) return false;
				return loop || Time.time - _started < clip.length;
			}
		}

		public void Play () { _started = Time.time; }
		public void Stop () { _started = -1f; }
		public void PlayOneShot (AudioClip clip) { OneShots.Add (clip); }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}
}
