// Stand-in for the Unity 4 engine: Time, Application, Screen, Debug and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, NaCl, LinuxPlayer }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		public bool isDone;
	}

	public static class Application
	{
		internal static string _loaded_level_name = "";
		static string _data_path;

		/// <summary>The game's Assets folder; the host sets it (src/Assets).</summary>
		public static string dataPath
		{
			get { return _data_path ?? Path.Combine (Directory.GetCurrentDirectory (), "Assets"); }
			set { _data_path = value; }
		}

		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

		public static string persistentDataPath
		{
			get {
				string p = Environment.GetEnvironmentVariable ("UNITY_PERSISTENT_DATA");
				if (string.IsNullOrEmpty (p))
					p = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".game-persistent");
				Directory.CreateDirectory (p);
				return p;
			}
		}

		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static bool isEditor = false;
		public static string loadedLevelName { get { return _loaded_level_name; } }

		/// <summary>URLs the game asked to open.</summary>
		public static readonly List<string> OpenedURLs = new List<string> ();

		public static void OpenURL (string url) { OpenedURLs.Add (url); }

		public static void Quit () { Host.QuitRequested = true; }

		static string LevelName (int index)
		{
			if (index < 0 || index >= Host.Levels.Count) throw new ArgumentException ("Level " + index + " is not in the build");
			return Host.Levels[index];
		}

		public static void LoadLevel (int index) { Host.RequestLevel (LevelName (index)); }

		public static void LoadLevel (string name) { LoadLevelAsync (name); }

		public static AsyncOperation LoadLevelAsync (int index) { return LoadLevelAsync (LevelName (index)); }

		/// <summary>A name that is not in the build is logged and nothing loads, as in Unity.</summary>
		public static AsyncOperation LoadLevelAsync (string name)
		{
			if (!Host.Levels.Contains (name)) {
				Debug.LogError ("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			Host.RequestLevel (name);
			return new AsyncOperation { isDone = true };
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool fullScreen = true;
		public static bool showCursor = true;
	}

	public static class Debug
	{
		/// <summary>Written to standard error when set (the host sets it with --log).</summary>
		public static bool Echo;
		/// <summary>Set by the host (the start program's "debug" argument).</summary>
		public static bool isDebugBuild;
		public static readonly List<string> Lines = new List<string> ();

		public static void Log (object message)
		{
			string s = message == null ? "Null" : message.ToString ();
			Lines.Add (s);
			if (Lines.Count > 2000) Lines.RemoveAt (0);
			if (Echo) Console.Error.WriteLine (s);
		}

		public static void LogError (object message) { Log (message); }
	}

	/// <summary>Kept in a file under persistentDataPath: one "key\ttype\tvalue" a line.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> _values;
		static string _file;

		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Reload () { _values = null; }

		static Dictionary<string, string> Values
		{
			get {
				if (_values != null && _file == FilePath) return _values;
				_file = FilePath;
				_values = new Dictionary<string, string> ();
				if (File.Exists (_file))
					foreach (string line in File.ReadAllLines (_file)) {
						int tab = line.IndexOf ('\t');
						if (tab > 0) _values[line.Substring (0, tab)] = line.Substring (tab + 1).Replace ("\\n", "\n");
					}
				return _values;
			}
		}

		static void Set (string key, string value)
		{
			Values[key] = value;
			Save ();
		}

		public static void Save ()
		{
			File.WriteAllLines (FilePath, Values.Select (kv => kv.Key + "\t" + kv.Value.Replace ("\n", "\\n")));
		}

		public static bool HasKey (string key) { return Values.ContainsKey (key); }
		public static void SetInt (string key, int value) { Set (key, value.ToString ()); }
		public static void SetString (string key, string value) { Set (key, value ?? ""); }

		public static int GetInt (string key) { return GetInt (key, 0); }

		public static int GetInt (string key, int defaultValue)
		{
			string v;
			int i;
			return Values.TryGetValue (key, out v) && int.TryParse (v, out i) ? i : defaultValue;
		}

		public static string GetString (string key) { return GetString (key, ""); }

		public static string GetString (string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue (key, out v) ? v : defaultValue;
		}
	}
}
