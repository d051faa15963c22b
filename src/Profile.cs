/*
 * Keeps one user's settings: name, saved scene, volumes, screen mode, difficulty, and the hint,
 * sparkle and mini-game skip options that setDifficulty derives from the difficulty. loadProfile
 * copies the user's scene XML files and Game Data folder from their profile folder into the shared
 * working folders, and saveProfile copies them back. For a user with no folder yet, loadProfile
 * starts coroutines on the FileIO object that copy the streaming-asset originals into both places,
 * so those files may still be arriving after it returns.
 */
using UnityEngine;
using System.IO;

public class Profile  {
	private string _user_name;
	private string _current_scene;
	private GameConstants.SCREEN_MODE _screen_mode;
	private GameConstants.DIFFICULTY _difficulty;

	private float _music_volume;
	private float _sfx_volume;

	private bool _is_hint_on;
	private float _hint_charging_time;

	/// <summary>
	/// Starts true, unlike the other options, which the parameterless constructor leaves false or
	/// zero until setDifficulty runs.
	/// </summary>
	private bool _is_poi_sparkle_on = true;

	private bool _is_mini_game_skip_on;
	private float _mini_game_skip_time;

	private bool _is_tutorial_on;
	private bool _is_game_completed;

	public Profile () {}
	public Profile (string name, string cur_scene, float music_vol, float sfx_vol, GameConstants.SCREEN_MODE scrn_mode, GameConstants.DIFFICULTY difficulty_mode, bool is_game_completed) {
		_user_name = name;
		_current_scene = cur_scene;
		_music_volume = music_vol;
		_sfx_volume = sfx_vol;
		_screen_mode = scrn_mode;
		// Routed through setDifficulty so the derived options match the difficulty.
		setDifficulty(difficulty_mode);
		_is_game_completed = is_game_completed;
	}

	public string user_name {
		get {
			return _user_name;
		}
	}

	public GameConstants.SCREEN_MODE screen_mode {
		get {
			return _screen_mode;
		}
	}

	public GameConstants.DIFFICULTY difficulty {
		get {
			return _difficulty;
		}
	}

	public string current_scene {
		get {
			return _current_scene;
		}
	}

	public float music_volume {
		get {
			return _music_volume;
		}
	}

	public float sfx_volume {
		get {
			return _sfx_volume;
		}
	}

	public bool is_hint_on {
		get {
			return _is_hint_on;
		}
	}

	public float hint_charging_time {
		get {
			return _hint_charging_time;
		}
	}
	public bool is_poi_sparkle_on {
		get {
			return _is_poi_sparkle_on;
		}
	}

	public bool is_mini_game_skip_on {
		get {
			return _is_mini_game_skip_on;
		}
	}

	public float mini_game_skip_time {
		get {
			return _mini_game_skip_time;
		}
	}

	public bool is_tutorial_on {
		get {
			return _is_tutorial_on;
		}
	}

	public bool is_game_completed {
		get {
			return _is_game_completed;
		}
	}

	public void setCurrentScene (string scene) {
		_current_scene = scene;
	}

	/// <summary>
	/// The name is also the profile folder name that loadProfile and saveProfile use.
	/// </summary>
	public void setUserName (string user_name) {
		_user_name = user_name;
	}

	public void setMusicVolume (float volume) {
		_music_volume = volume;
	}

	public void setSfxVolume (float volume) {
		_sfx_volume = volume;
	}

	public void setScreenType (GameConstants.SCREEN_MODE screen_type) {
		_screen_mode = screen_type;
	}

	public void setDifficulty (GameConstants.DIFFICULTY difficulty_mode) {
		_difficulty = difficulty_mode;
		// NOT_SELECTED gets the same settings as EASY. MEDIUM keeps hints with a different charge
		// time but drops the sparkle and the skip; HARD turns everything off with zero times. A
		// value matching no case leaves the derived fields as they were.
		switch (_difficulty) {
			case GameConstants.DIFFICULTY.NOT_SELECTED:
				_is_hint_on = true;
				_hint_charging_time = Config.HINT_CHARGE_TIME_FOR_EASY_MODE;
				_is_poi_sparkle_on = true;
				_is_mini_game_skip_on = true;
				_mini_game_skip_time = Config.MINI_GAME_SKIP_TIME;
				break;
			case GameConstants.DIFFICULTY.EASY:
				_is_hint_on = true;
				_hint_charging_time = Config.HINT_CHARGE_TIME_FOR_EASY_MODE;
				_is_poi_sparkle_on = true;
				_is_mini_game_skip_on = true;
				_mini_game_skip_time = Config.MINI_GAME_SKIP_TIME;
				break;
			case GameConstants.DIFFICULTY.MEDIUM:
				_is_hint_on = true;
				_hint_charging_time = Config.HINT_CHARGE_TIME_FOR_MEDIUM_MODE;
				_is_poi_sparkle_on = false;
				_is_mini_game_skip_on = false;
				_mini_game_skip_time = 0f;
				break;
			case GameConstants.DIFFICULTY.HARD:
				_is_hint_on = false;
				_hint_charging_time = 0f;
				_is_poi_sparkle_on = false;
				_is_mini_game_skip_on = false;
				_mini_game_skip_time = 0f;
				break;
		}
	}

	public bool getIsHintOn () {
		return _is_hint_on;
	}

	public float getHintChargingTime () {
		return _hint_charging_time;
	}

	public void setIsTutorialOn (bool is_tutorial_on) {
		_is_tutorial_on = is_tutorial_on;
	}

	public void setIsGameCompleted (bool status) {
		_is_game_completed = status;
	}

	public void loadProfile () {
		string user_profile_path = null;
		string orignal_scene_xml_src = null;
		string scene_xml_dest = null;
		string game_data_folder_path = null;

		orignal_scene_xml_src = Application.streamingAssetsPath + "/Original XML Files";
		user_profile_path = FileIO.getProfilesFolderPath() +  "/Profiles/" + _user_name;
		scene_xml_dest = FileIO.getXMLFilesFolderPath() + "/XML Files";
		game_data_folder_path = FileIO.getGameDataFolderPath() + "/Game Data";

		// A "FileIO" object must exist, or GetComponent on the null Find result throws, even when
		// the branch that uses it is not taken.
		FileIO fileIo = GameObject.Find("FileIO").GetComponent<FileIO>();

		// For an existing user, each XML file overwrites the working copy; a failed copy is logged
		// and the rest continue.
		if (Directory.Exists(user_profile_path)) {
			string[] files = Directory.GetFiles(user_profile_path, "*.xml");
			foreach (string s in files) {
				string fileName = Path.GetFileName(s);
				try {
					File.Copy(user_profile_path + "/" + fileName, scene_xml_dest + "/" + fileName, true);
				} catch (System.Exception e) {
					Debug.Log("file copy exception " + e.Data);
				}
			}
			CopyDirectory.DirectoryCopy(user_profile_path + "/Game Data", game_data_folder_path, true);
		}
		else {
			Debug.Log("loadProfile Android create files of new profile");
			// Four copies are made: the scene XML and Game Data originals go into the new profile
			// folder and into the working folders. StartCoroutine runs each only up to its first
			// yield, so the rest follows on later frames.
			fileIo.StartCoroutine(fileIo.copyFolderFromStreamingToPersistanceAndroid(orignal_scene_xml_src, 
			                                                                          user_profile_path, 
			                                                                          GameConstants.FILE_LIST.SCENE_XML_FILES, 
			                                                                          true));
			fileIo.StartCoroutine(
				fileIo.copyFolderFromStreamingToPersistanceAndroid(Path.Combine(Application.streamingAssetsPath, "Game Data"), 
				                                                   Path.Combine(user_profile_path, "Game Data"), 
				                                                   GameConstants.FILE_LIST.GAME_DATA_FILES, 
				                                                   true));
			fileIo.StartCoroutine(fileIo.copyFolderFromStreamingToPersistanceAndroid(orignal_scene_xml_src, 
			                                                                         scene_xml_dest, 
			                                                                         GameConstants.FILE_LIST.SCENE_XML_FILES, 
			                                                                         true));
			fileIo.StartCoroutine(
				fileIo.copyFolderFromStreamingToPersistanceAndroid(Path.Combine(Application.streamingAssetsPath, "Game Data"), 
				                                                   game_data_folder_path, 
				                                                   GameConstants.FILE_LIST.GAME_DATA_FILES, 
				                                                   true));
		}
	}

	public void saveProfile () {
		string user_profile_path = null;
		string scene_xml_dest = null;
		string game_data_folder_path = null;

		user_profile_path = FileIO.getProfilesFolderPath() + "/Profiles/" + _user_name;
		scene_xml_dest = FileIO.getXMLFilesFolderPath() + "/XML Files";
		game_data_folder_path = FileIO.getGameDataFolderPath() + "/Game Data";
		// The working XML folder must exist or GetFiles throws; copies into the profile folder
		// that fail, such as into a missing folder, are logged and skipped.
		string[] files = Directory.GetFiles(scene_xml_dest, "*.xml");
		foreach (string s in files) {
			string fileName = Path.GetFileName(s);
			try {
				File.Copy(scene_xml_dest + "/" + fileName, user_profile_path + "/" + fileName, true);
			} catch (System.Exception e) {
				Debug.Log("file copy exception " + e.Data);
			}
		}
		// Game Data is copied after the scene files.
		CopyDirectory.DirectoryCopy(game_data_folder_path, user_profile_path + "/Game Data", true);
	}
}
