using UnityEngine;
using System.Collections;
using System.IO;
using com.soomla.unity.example;

public partial class GameInitializer : MonoBehaviour {
	/// <summary>
	/// Called in Awake so it runs before any Start.
	/// </summary>
	void Awake () {
		InitilizeGame();
	}

	/// <summary>
	/// Seeds the save folders on a first start, then creates the objects that the loaded level's
	/// scripts find by name or tag, with the inspector values they read.
	/// </summary>
	private void InitilizeGame () {
		FileIO file_io = new GameObject("FileIO").AddComponent<FileIO>();
		seedSaveFolders(file_io);

		// Everything that reads MyCamera._sort_ui in its Awake comes after it.
		new GameObject("MyCamera").AddComponent<MyCamera>();
		if (GameObject.Find("AdsManager") == null) {
			new GameObject("AdsManager").AddComponent<AdsManager>();
		}
		new GameObject("GoogleAnalytics").AddComponent<GoogleAnalytics>();
		if (GameObject.Find("InAppManager") == null) {
			new GameObject("InAppManager").AddComponent<InAppPurchaseManager>();
		}

		switch (Application.loadedLevelName) {
		case "Splash":
			createSplash();
			break;
		case "Menu":
			createMenu();
			break;
		case "SORT":
			createGame();
			break;
		case "Leaves":
			createLeaves();
			break;
		case "Level Editor":
			createLevelEditor();
			break;
		case "Hint Editor":
			createHintEditor();
			break;
		case "Match3":
			createMatch3();
			break;
		case "Coconut":
			createCoconut();
			break;
		case "Bugs":
			createBugs();
			break;
		case "Collect Medal":
			createCollectMedal();
			break;
		case "Chair":
			createChair();
			break;
		case "Pump":
			createPump();
			break;
		case "Tile Puzzle":
			createTilePuzzle();
			break;
		case "Sudoku":
			createSudoku();
			break;
		case "Necklace":
			createNecklace();
			break;
		case "ShellMatch":
			createShellMatch();
			break;
		case "Solar System":
			createSolarSystem();
			break;
		}
	}

	/// <summary>
	/// On a first start (no profiles.xml yet) copies the empty profile list, the original scene
	/// files and the starting game data out of the streaming assets into the persistent folders.
	/// </summary>
	private void seedSaveFolders (FileIO file_io) {
		string profiles_folder = FileIO.getProfilesFolderPath() + "/Profiles";
		if (File.Exists(profiles_folder + "/profiles.xml")) {
			return;
		}
		copyNow(file_io.copyFolderFromStreamingToPersistanceAndroid(Application.streamingAssetsPath + "/Profiles",
		                                                             profiles_folder, GameConstants.FILE_LIST.PROFILES_XML, false));
		copyNow(file_io.copyFolderFromStreamingToPersistanceAndroid(Application.streamingAssetsPath + "/Original XML Files",
		                                                             FileIO.getXMLFilesFolderPath() + "/XML Files",
		                                                             GameConstants.FILE_LIST.SCENE_XML_FILES, false));
		copyNow(file_io.copyFolderFromStreamingToPersistanceAndroid(Application.streamingAssetsPath + "/Game Data",
		                                                             FileIO.getGameDataFolderPath() + "/Game Data",
		                                                             GameConstants.FILE_LIST.GAME_DATA_FILES, false));
	}

	/// <summary>
	/// Runs a copy to its end at once, so the files are there before any Start reads them.
	/// </summary>
	private static void copyNow (IEnumerator copy) {
		while (copy.MoveNext()) {
		}
	}

	private void createSplash () {
		GameObject splash = new GameObject("Splash", typeof(AudioSource));
		splash.AddComponent<Splash>();
		splash.AddComponent<CameraFade>();
	}

	private void createMenu () {
		GameObject menu_camera = new GameObject("Menu Camera", typeof(AudioSource));
		GameObject sfx_player = new GameObject("Menu Sfx Player", typeof(AudioSource));
		sfx_player.transform.parent = menu_camera.transform;
		menu_camera.AddComponent<Menu>()._menu_sfx_player = sfx_player.GetComponent<AudioSource>();
	}

	/// <summary>
	/// The game level: the camera, the hit blockers, the sound objects and "GameGlobals" with every
	/// manager. GameGlobals is filled while inactive, so each Awake finds its neighbours, and the
	/// order of the components is the order of their Starts: ProfileManager comes last since its
	/// Start loads the scene with what SceneManager.Start and SoundManager.Start set.
	/// </summary>
	private void createGame () {
		GameObject main_camera = new GameObject("Main Camera", typeof(Camera));
		main_camera.tag = "MainCamera";
		main_camera.transform.position = new Vector3(GameConstants.WIDTH_OF_GAME / 2f, -GameConstants.HEIGHT_OF_GAME / 2f, -10f);

		// Between the dialogues (z about 200) and the scene (z about 2000); DialogueManager takes
		// the first HIT_BLOCKER as its separator, so it is made first.
		GameObject separator = createHitBlocker("DialogueSceneSaperator", new Rect(0, 0, GameConstants.WIDTH_OF_GAME, GameConstants.HEIGHT_OF_GAME), 1000f, false);
		GameObject pause_blocker = createHitBlocker("PauseMenuHitBlocker", new Rect(0, 0, GameConstants.WIDTH_OF_GAME, GameConstants.HEIGHT_OF_GAME), 50f, false);
		GameObject hud_blocker = createHitBlocker("HudHitBlocker", new Rect(0, GameConstants.HEIGHT_OF_GAME - 40f, GameConstants.WIDTH_OF_GAME, 40f), 60f, true);

		GameObject bg_sound_player = new GameObject("BgSoundPlayer", typeof(AudioSource));
		bg_sound_player.audio.loop = true;
		new GameObject("AudioListener", typeof(AudioListener));

		GameObject game_globals = new GameObject("GameGlobals");
		game_globals.SetActive(false);
		// SoundManager resumes the music through it after a mini-game, so it goes along with GameGlobals.
		bg_sound_player.transform.parent = game_globals.transform;
		ResolutionManager resolution_manager = game_globals.AddComponent<ResolutionManager>();
		resolution_manager._hit_blocker_objects = new GameObject[] { separator, pause_blocker, hud_blocker };
		resolution_manager._gui_texture_objects = new GameObject[0];
		resolution_manager._gui_text_objects = new GameObject[0];
		addSceneManagers(game_globals);
		game_globals.AddComponent<CameraFade>().fadeTexture = (Texture2D)Resources.Load("Inspector/fade", typeof(Texture2D));
		game_globals.AddComponent<VideoPlayer>();
		game_globals.AddComponent<Hint>();
		HUD hud = game_globals.AddComponent<HUD>();
		hud._pause_menu_hit_blocker = pause_blocker;
		hud._hud_hit_blocker = hud_blocker;
		ParticlesManager particles_manager = game_globals.AddComponent<ParticlesManager>();
		GameObject particles = new GameObject("Particles", typeof(ParticleSystem));
		particles.SetActive(false);
		particles_manager._particles_prefab = particles;
		particles_manager._complete_object_effect = createEffectPrefab("CompleteObjectEffect");
		particles_manager._poi_effect_object = createEffectPrefab("PoiEffect");
		particles_manager._next_item_object = createEffectPrefab("NextItemRing");
		game_globals.AddComponent<VoiceOverText>();
		game_globals.AddComponent<MouseInteractionModule>();
		game_globals.AddComponent<CursorHandler>();
		game_globals.AddComponent<journal>();
		game_globals.AddComponent<Tutorial>();
		game_globals.AddComponent<ProfileManager>();
		game_globals.SetActive(true);

		// The debug build's list that loads any mini-game; it keeps itself across loads.
		if (Debug.isDebugBuild && GameObject.Find("MiniGames") == null) {
			new GameObject("MiniGames").AddComponent<MiniGames>();
		}
	}

	/// <summary>
	/// The managers that load and run a scene, shared by the game level and the level editor, in
	/// the order of their Starts: depths, sprites (the sprite prefab and the button texture),
	/// animations, the scene loader, scene, quests, dialogues (the dialogue box prefab), sounds, commands,
	/// mini-games and the inventory.
	/// </summary>
	private void addSceneManagers (GameObject game_globals) {
		game_globals.AddComponent<DepthManager>();
		SpriteManager sprite_manager = game_globals.AddComponent<SpriteManager>();
		sprite_manager._sprite_prefab = createSpritePrefab();
		sprite_manager._button_texture = (Texture2D)Resources.Load("Inspector/button_hotspot", typeof(Texture2D));
		game_globals.AddComponent<AnimManager>();
		game_globals.AddComponent<LoadScene>();
		game_globals.AddComponent<SceneManager>();
		game_globals.AddComponent<QuestManager>();
		GameObject dialogue_box = new GameObject("DialogueBox", typeof(DialogueBox));
		dialogue_box.SetActive(false);
		game_globals.AddComponent<DialogueManager>()._dialogue_box_prefab = dialogue_box;
		game_globals.AddComponent<SoundManager>();
		game_globals.AddComponent<CommandManager>();
		game_globals.AddComponent<MiniGameManager>();
		game_globals.AddComponent<Inventory>();
	}

	/// <summary>
	/// A full-size quad tagged HIT_BLOCKER over the given screen rect (y down from the top).
	/// </summary>
	private GameObject createHitBlocker (string name, Rect screen_rect, float z, bool is_shown) {
		GameObject blocker = new GameObject(name, typeof(MeshRenderer), typeof(BoxCollider));
		blocker.tag = "HIT_BLOCKER";
		blocker.transform.position = new Vector3(screen_rect.center.x, -screen_rect.center.y, z);
		blocker.transform.rotation = Quaternion.Euler(90f, -180f, 0f);
		blocker.transform.localScale = new Vector3(screen_rect.width, 1f, screen_rect.height);
		blocker.renderer.enabled = is_shown;
		return blocker;
	}

	/// <summary>
	/// The sprite prefab: a unit quad in local x/z with a renderer and a collider, and the
	/// BUTTON_BASE child that buttons look up; the dialogue editor shows and hides each child's
	/// renderer with its sprite.
	/// </summary>
	private GameObject createSpritePrefab () {
		GameObject sprite = new GameObject("Sprite", typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider));
		sprite.SetActive(false);
		new GameObject("BUTTON_BASE", typeof(MeshRenderer)).transform.parent = sprite.transform;
		return sprite;
	}

	/// <summary>
	/// An effect prefab: an animated sprite that plays its frames once and is then removed.
	/// </summary>
	private GameObject createEffectPrefab (string name) {
		GameObject effect = new GameObject(name, typeof(MeshFilter), typeof(MeshRenderer));
		effect.SetActive(false);
		effect.transform.rotation = Quaternion.Euler(90f, -180f, 0f);
		effect.transform.localScale = new Vector3(64f, 0.01f, 64f);
		AnimSprite anim_sprite = effect.AddComponent<AnimSprite>();
		anim_sprite._animation_frames = new Texture2D[] {
			(Texture2D)Resources.Load("Inspector/sparkle_0001", typeof(Texture2D)),
			(Texture2D)Resources.Load("Inspector/sparkle_0002", typeof(Texture2D))
		};
		anim_sprite._loop_animation = false;
		return effect;
	}

	// Use this for initialization
	void Start () {
	
	}
}
