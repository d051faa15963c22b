/*
 * Loads the current user's profile when the game level starts and saves it on pause, on quit or on
 * request. Start fetches the managers from "GameGlobals", reads the profile, loads the profile's
 * files if the "LoadProfile" flag is 1, and loads the saved scene. It then applies the volumes,
 * restores copper plate, journal and tutorial data, and keeps its object across level loads.
 */
using UnityEngine;
using System.Collections;

public class ProfileManager : MonoBehaviour {
	private SceneInfoXMLReader _xml_reader;
	private SceneXMLWriter _xml_writer;

	public CopperPlate _copper_plate;
	journal _journal;

	SceneManager _scene_manager;
	QuestManager _quest_manager;
	SoundManager _sound_manager;
	SpriteManager _sprite_manager;
	Tutorial _tutorial;
	private SORT_UI _sort_ui;
	/// <summary>
	/// A blank profile until Start replaces it, so current_user_profile is never null before then.
	/// </summary>
	private Profile _current_user_profile = new Profile();
	
	public Profile current_user_profile {
		get {
			return _current_user_profile;
		}
	}

	void Awake () {
		// _sort_ui stays null when no MyCamera object exists.
		if (GameObject.Find("MyCamera")) {
			_sort_ui = GameObject.Find("MyCamera").GetComponent<MyCamera>()._sort_ui;
		}
	}
	// Use this for initialization
	void Start () {
		_scene_manager = GameObject.Find("GameGlobals").GetComponent<SceneManager>();
		_quest_manager = GameObject.Find("GameGlobals").GetComponent<QuestManager>();
		_sound_manager = GameObject.Find("GameGlobals").GetComponent<SoundManager>();
		_sprite_manager = GameObject.Find("GameGlobals").GetComponent<SpriteManager>();
		_journal = GameObject.Find("GameGlobals").GetComponent<journal>();
		_tutorial = GameObject.Find("GameGlobals").GetComponent<Tutorial>();

		_xml_reader = new SceneInfoXMLReader();
		_xml_writer = new SceneXMLWriter();
		_copper_plate = new CopperPlate();

		_current_user_profile = _xml_reader.getCurrentProfile();
		// The flag is reset after loading, so the files are copied only once per request.
		if ( PlayerPrefs.GetInt("LoadProfile") == 1) {
			loadProfile();
			PlayerPrefs.SetInt("LoadProfile", 0);
		}
		// Set current scene of current user
		_scene_manager.loadScene(_current_user_profile.current_scene);

		_sound_manager.setMusicVolume(_current_user_profile.music_volume);
		_sound_manager.setSoundEffectVolume(_current_user_profile.sfx_volume);
		restorePlayerProfileData();
		DontDestroyOnLoad(gameObject);
	}

	public void loadProfile () {
		_current_user_profile.loadProfile();
		string bg_sound = _xml_reader.getCurrentBgSound();
		if (bg_sound != null) {
			_sound_manager.playBackgroundSound(bg_sound);
		}
	}

	public IEnumerator saveProfile () {
		// Waits one frame, then writes scene state, the scene file, quests, tutorials and the
		// profile XML before copying the working files into the profile folder, so the copy takes
		// what was just written.
		yield return null;
		_scene_manager.saveSceneState();
		_scene_manager.saveScene(_scene_manager.getCurrentSceneName());
		_xml_writer.saveAllStartedQuest();

		_xml_writer.saveTutorialScreenDisplayed(_tutorial.displayed_tutorial_screen_list);

		_xml_writer.saveUserProfile(_current_user_profile);
		// Copy files to their profiles folder
		_current_user_profile.saveProfile();
	}

	public void onGameCompleted () {
		_current_user_profile.setIsGameCompleted(true);
	}
	public void clearGameData () {
		_xml_writer.deleteInventory();
		_xml_writer.removeCommandsFromXml();
		_xml_writer.removeStartedQuestData();
		_xml_writer.clearGameData();
	}
	/// <summary>
	/// Saves the profile, then clears the working files, in that order.
	/// </summary>
	public IEnumerator saveProfileAndClearGameData () {
		yield return StartCoroutine(saveProfile());
		clearGameData();
	}

	void OnApplicationQuit () {
		// No frame follows the quit, so the save runs to its end here, before the clear.
		IEnumerator save = saveProfile();
		while (save.MoveNext()) {
		}
		clearGameData();
	}

	void OnApplicationPause(bool pause) {
		// Only on pausing; the save runs as a coroutine, so its writes happen a frame later.
		if (pause) {
			StartCoroutine(saveProfile());
		}
	}

	public void saveCurrentSceneOfCurrentUser (string scene_name) {
		_current_user_profile.setCurrentScene(scene_name);
	}

	private void restorePlayerProfileData () {
		_copper_plate.restoreCopperPlateInfoOfProfile();
		_journal.restoreJournalInfoFromPlayerProfile();
		_tutorial.restoreTutorialScreenShown();
	}
}
