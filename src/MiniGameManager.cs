/*
 * Keeps the mini games known to the current scene and handles the switch into and out of a mini
 * game level. startMiniGame saves progress, fades out, and on timers loads the mini game level and
 * hooks up the MiniGameController found there. That controller's start, skip and won events come
 * back here, which reset the cursor and sounds. On skip or win they also run the mini game's
 * configured response commands, save, reload SORT and destroy GameGlobals.
 */
using UnityEngine;
using System.Collections.Generic;

using Assets.Scripts.Core;
using Assets.Scripts.Engine;

public class MiniGameManager : MonoBehaviour {
	/// <summary>
	/// Keyed by mini game id; both add methods ignore an id that is already present.
	/// </summary>
	private Dictionary<uint, MiniGame> _mini_game_list = new Dictionary<uint, MiniGame>();
	
	private MiniGame _current_mini_game;
 	
	/// <summary>
	/// Level name that loadMiniGameAfterFadeout loads; startMiniGame sets it.
	/// </summary>
	private string _mini_game_to_load;
	
	private SceneInfoXMLReader _xml_reader;
	private SceneXMLWriter _xml_writer;

	private CommandManager _command_manager;
	private SceneManager _scene_manager;
	private CameraFade _camera_fade;
	private QuestManager _quest_manager;
	private HUD _hud;
	private ProfileManager _profile_manager;
	private SoundManager _sound_manager;

	private MiniGameController _mini_game_controller;

	private SORT_UI _sort_ui;
	
	public Dictionary<uint, MiniGame> mini_game_list { get { return _mini_game_list; } }
	
	// Use this for initialization
	void Start () {
		_command_manager = GameObject.Find("GameGlobals").GetComponent<CommandManager>();
		_scene_manager = GameObject.Find("GameGlobals").GetComponent<SceneManager>();
		_camera_fade = GameObject.Find("GameGlobals").GetComponent<CameraFade>();
		_quest_manager = GameObject.Find("GameGlobals").GetComponent<QuestManager>();
		_profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
		_hud = GameObject.Find("GameGlobals").GetComponent<HUD>();
		_sound_manager = GameObject.Find("GameGlobals").GetComponent<SoundManager>();
		
		// These lookups are optional: the fields stay null when the tagged object or MyCamera is
		// absent, and later code checks _sort_ui before using it.
		if( GameObject.FindGameObjectWithTag("MINIGAME_MAIN") != null ) {
			_mini_game_controller = GameObject.FindGameObjectWithTag("MINIGAME_MAIN").GetComponent<MiniGameController>();
		}

		if( GameObject.Find("MyCamera") ) {
			_sort_ui = GameObject.Find("MyCamera").GetComponent<MyCamera>()._sort_ui;
		}

		_xml_reader = new SceneInfoXMLReader();
		_xml_writer = new SceneXMLWriter();
	}

	public void addMinigameToScene(uint id) {
		// The name comes from the XML reader; the overload below takes the name and response list
		// from the caller instead.
		MiniGame newMiniGame = new MiniGame(id,_xml_reader.getMiniGameById(id).name);
		
		if(!_mini_game_list.ContainsKey(newMiniGame.id)) {
			_mini_game_list.Add(newMiniGame.id,newMiniGame);
		}
	}
	
	public void addMiniGameToScene(uint id, string name, Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> event_reponse_list) {
		if( !_mini_game_list.ContainsKey(id) ) {
			MiniGame new_mini_game = new MiniGame(id, name, event_reponse_list);
			_mini_game_list.Add(new_mini_game.id, new_mini_game);
		} else {
			Debug.Log("Mini game already added!");
		}
	}
	
	public void removeMinigameFromScene(uint id) {
		_mini_game_list.Remove(id);
	}
	
	public void startMiniGame(uint id) {
		if( _quest_manager._current_quest != null ) {
			// Stores the current quest id under FirstQuest before leaving the scene.
			PlayerPrefs.SetInt("FirstQuest", ((int)_quest_manager._current_quest.getQuestId()) );
		}

		StartCoroutine( _profile_manager.saveProfile() );
		
		_hud.hideHud();
		
		// Timeline from this call: a 0.5 s fade out, the level load at 0.3 s, a fade in queued 0.5
		// s after that (0.8 s), and the controller hookup at 1 s. _mini_game_to_load is assigned
		// below, before the 0.3 s timer fires.
		_camera_fade.FadeOut(0.5f);
		Invoke("loadMiniGameAfterFadeout", 0.3f);
		_mini_game_to_load = _xml_reader.getMiniGameById(id).name;

		Invoke("startGame",1f);

		// The id must already be in _mini_game_list, or the indexer throws.
		_current_mini_game = _mini_game_list[id];
	}
	
	private void loadMiniGameAfterFadeout() {
		Invoke("fadeIn",0.5f);
		// The current scene is saved and unloaded before Application.LoadLevel replaces it.
		_scene_manager.saveScene(_scene_manager.getCurrentSceneName());
		_scene_manager.unloadScene();
		
		if( _sort_ui != null ) {
			_sort_ui.disableHint();
		}
		
		Application.LoadLevel(_mini_game_to_load);
	}
	
	private void fadeIn() {
		_camera_fade.FadeIn(0.3f);
	}
	
	private void startGame() {
		// This runs after the level load, so MINIGAME_MAIN is found in the mini game level.
		// Listeners are attached before onGameStart, so MINIGAME_START reaches onMiniGameStart.
		MiniGameController controller = GameObject.FindGameObjectWithTag("MINIGAME_MAIN").GetComponent<MiniGameController>();
		controller.addEventListener(CUSTOM_EVENT.MINIGAME_START, onMiniGameStart);
		controller.addEventListener(CUSTOM_EVENT.MINIGAME_SKIP, onMiniGameSkip);
		controller.addEventListener(CUSTOM_EVENT.MINIGAME_WON, onMiniGameWon);
		controller.onGameStart();
	}

	private void onMiniGameStart(BaseEvent evt) {
		if( GoogleAnalytics.instance && _current_mini_game != null && _current_mini_game.name != null ) {
			GoogleAnalytics.instance.LogScreen(_current_mini_game.name + " Start");
		}

		if( _sort_ui != null ) {
			_sort_ui.chanageCursor(SORT_UI.CURSOR.NORMAL);
		}

		_sound_manager.stopAllSfxSounds();
	}

	public void onMiniGameSkip(BaseEvent evt) {
		if( _current_mini_game != null && _current_mini_game.name != null ) {
			GoogleAnalytics.instance.LogScreen(_current_mini_game.name + " Skip");
		}
		
		if( _sort_ui != null ) {
			_sort_ui.chanageCursor(SORT_UI.CURSOR.NORMAL);
		}

		_sound_manager.resumeBackgroundSound();
		_sound_manager.resumeAllSfxSounds();

		// Skip responses run only when the config has a MINI_GAME_SKIP entry. The commands execute
		// first, then commands and profile are saved, and SORT loads asynchronously.
		if( _current_mini_game.config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.MINI_GAME_SKIP) ) {
			List<ResponseObject> event_reponse_list = _current_mini_game.config._event_reponse_list[GameConstants.EVENT_ID.MINI_GAME_SKIP];

			_xml_writer = new SceneXMLWriter();

			_command_manager.executeCommandList(event_reponse_list, null);
			_xml_writer.saveCommands();

			StartCoroutine( _profile_manager.saveProfile() );

			Application.LoadLevelAsync("SORT");
		}
		
		// GameGlobals is destroyed in every case, whether or not a response list ran.
		Destroy( GameObject.Find("GameGlobals"));
	}
	
	private void onMiniGameWon(BaseEvent evt) {
		if( _current_mini_game != null && _current_mini_game.name != null ) {
			GoogleAnalytics.instance.LogScreen(_current_mini_game.name + " Complete");
		}

		if( _sort_ui != null ) {
			_sort_ui.chanageCursor(SORT_UI.CURSOR.NORMAL);
		}

		_sound_manager.resumeBackgroundSound();
		_sound_manager.resumeAllSfxSounds();
		
		// Same sequence as the skip handler, using the MINI_GAME_WIN responses.
		if( _current_mini_game.config._event_reponse_list.ContainsKey(GameConstants.EVENT_ID.MINI_GAME_WIN) ) {
			List<ResponseObject> event_reponse_list = _current_mini_game.config._event_reponse_list[GameConstants.EVENT_ID.MINI_GAME_WIN];
			
			_xml_writer = new SceneXMLWriter();
			
			_command_manager.executeCommandList(event_reponse_list, null);
			_xml_writer.saveCommands();

			StartCoroutine( _profile_manager.saveProfile() );
			
			Application.LoadLevelAsync("SORT");
		}
		
		Destroy( GameObject.Find("GameGlobals"));
	}
}
