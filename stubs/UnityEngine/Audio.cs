// Stand-in for the Unity 4 engine's audio: nothing is heard; a source keeps its clip, volume and loop,
// and isPlaying holds for the clip's length (read from the WAV header).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length;
		public int frequency, channels, samples;

		internal static AudioClip FromWav (byte[] data)
		{
			AudioClip clip = new AudioClip ();
			int pos = 12;
			int byte_rate = 0, data_size = 0;
			while (pos + 8 <= data.Length) {
				string id = System.Text.Encoding.ASCII.GetString (data, pos, 4);
				int size = BitConverter.ToInt32 (data, pos + 4);
				if (id == "fmt ") {
					clip.channels = BitConverter.ToInt16 (data, pos + 10);
					clip.frequency = BitConverter.ToInt32 (data, pos + 12);
					byte_rate = BitConverter.ToInt32 (data, pos + 16);
				} else if (id == "data") data_size = size;
				pos += 8 + size + (size & 1);
			}
			clip.length = byte_rate > 0 ? (float)data_size / byte_rate : 0f;
			clip.samples = (int)(clip.length * clip.frequency);
			return clip;
		}
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour
	{
		float _started = -1f;
		bool _paused;
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float minDistance = 1f, maxDistance = 500f;
		public AudioRolloffMode rolloffMode;

		/// <summary>Clips started with PlayOneShot, newest last.</summary>
		public readonly List<AudioClip> OneShots = new List<AudioClip> ();

		public bool isPlaying
		{
			get {
				if (_started < 0f || clip == null || _paused) return false;
				return loop || Time.time - _started < clip.length;
			}
		}

		public float time { get { return _started < 0f ? 0f : Time.time - _started; } }

		public void Play () { _started = Time.time; _paused = false; }
		public void Play (ulong delay) { Play (); }
		public void Stop () { _started = -1f; }
		public void Pause () { _paused = true; }
		public void PlayOneShot (AudioClip clip) { OneShots.Add (clip); }
		public void PlayOneShot (AudioClip clip, float volumeScale) { OneShots.Add (clip); }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
		public static float volume = 1f;
	}
}
