using UnityEngine;

/// <summary>
/// The level editor level of the editor build.
/// </summary>
public partial class GameInitializer {
	/// <summary>
	/// The level editor: the camera over the 1024x768 scene, "GameGlobals" with the managers the
	/// editor and the scene loader use, "ToolsGlobals" (layers, animation editor), "Load All
	/// Sprites", "Move Objects" and "Place Objects" with its skin. GameGlobals is filled while
	/// inactive so each Awake finds its neighbours; AnimationEditor's Awake finds the two editor
	/// objects, so they are made before it.
	/// </summary>
	private void createLevelEditor () {
		GameObject main_camera = new GameObject("Main Camera", typeof(Camera));
		main_camera.tag = "MainCamera";
		main_camera.transform.position = new Vector3(GameConstants.WIDTH_OF_GAME / 2f, -GameConstants.HEIGHT_OF_GAME / 2f, -10f);

		GameObject bg_sound_player = new GameObject("BgSoundPlayer", typeof(AudioSource));
		bg_sound_player.audio.loop = true;
		new GameObject("AudioListener", typeof(AudioListener));

		GameObject game_globals = new GameObject("GameGlobals");
		game_globals.SetActive(false);
		ResolutionManager resolution_manager = game_globals.AddComponent<ResolutionManager>();
		resolution_manager._hit_blocker_objects = new GameObject[0];
		resolution_manager._gui_texture_objects = new GameObject[0];
		resolution_manager._gui_text_objects = new GameObject[0];
		addSceneManagers(game_globals);
		// The sprite-sheet loader that LoadScene hands a loaded scene's library to.
		GameObject load_all_sprites = new GameObject("LoadAllSprites", typeof(LoadAllSprites));
		load_all_sprites.SetActive(false);
		game_globals.GetComponent<LoadScene>()._load_all_sprite_prefab = load_all_sprites;
		game_globals.AddComponent<HUD>();
		game_globals.AddComponent<MouseInteractionModule>();
		game_globals.SetActive(true);

		new GameObject("Load All Sprites").AddComponent<LoadAllSprites>();
		new GameObject("Move Objects").AddComponent<MoveObjects>();
		PlaceObjects place_objects = new GameObject("Place Objects").AddComponent<PlaceObjects>();
		place_objects.style = new GUISkin();
		foreach (string icon in new string[] { "lock", "unlock", "visible_eye", "invisible_eye" }) {
			place_objects.style.GetStyle(icon).normal.background = (Texture2D)Resources.Load("Inspector/" + icon, typeof(Texture2D));
		}
		// The backdrop shown behind a dialogue box while it is edited: a screen-sized quad, no collider.
		GameObject backdrop = new GameObject("DialogueBoxBackground", typeof(MeshRenderer));
		backdrop.transform.position = new Vector3(GameConstants.WIDTH_OF_GAME / 2f, -GameConstants.HEIGHT_OF_GAME / 2f, 1000f);
		backdrop.transform.rotation = Quaternion.Euler(90f, -180f, 0f);
		backdrop.transform.localScale = new Vector3(GameConstants.WIDTH_OF_GAME, 1f, GameConstants.HEIGHT_OF_GAME);
		backdrop.SetActive(false);
		place_objects._dialogue_box_backgeound = backdrop;

		GameObject tools_globals = new GameObject("ToolsGlobals");
		tools_globals.SetActive(false);
		GameObject layer = new GameObject("Layer", typeof(Layer));
		layer.SetActive(false);
		tools_globals.AddComponent<LayerManager>()._layer_prefab = layer;
		tools_globals.AddComponent<AnimationEditor>();
		tools_globals.SetActive(true);
	}
}
