using UnityEngine;

/// <summary>
/// The levels of the bugs and the collect-medal mini-games.
/// </summary>
public partial class GameInitializer {
	/// <summary>
	/// The colours of the bugs, in the order of the bug prefabs the manager holds.
	/// </summary>
	private static readonly string[] BUG_COLOURS = { "red", "orange", "brown", "green", "blue" };

	/// <summary>
	/// Bugs: the camera with the bugs' sounds, "gamemanager" with the bug and outline prefabs, ten
	/// "Respawn" points and the five colour icons in a row below y -240, where a matched bug's
	/// flight ends. A bug is a quad facing the camera (BugsPlayer turns it about z only).
	/// </summary>
	private void createBugs () {
		GameObject end_animation = createMiniGameCommon();

		GameObject main_camera = Camera.main.gameObject;
		BugsAudioManager audio_manager = main_camera.AddComponent<BugsAudioManager>();
		audio_manager.AudioSources = new AudioSource[4];
		for (int i = 0; i < 4; i++) {
			audio_manager.AudioSources[i] = main_camera.AddComponent<AudioSource>();
		}
		audio_manager.bugSound = (AudioClip)Resources.Load("Inspector/Bugs/bugs_crawl", typeof(AudioClip));
		audio_manager.bgAudio = (AudioClip)Resources.Load("Inspector/Bugs/bugs_bg", typeof(AudioClip));
		audio_manager.matchedBugs = (AudioClip)Resources.Load("Inspector/Bugs/bugs_matched", typeof(AudioClip));
		audio_manager.clickSound = (AudioClip)Resources.Load("Inspector/Bugs/bugs_click", typeof(AudioClip));

		GameObject trail = new GameObject("BugTrail");
		trail.SetActive(false);
		GameObject[] bugs = new GameObject[5];
		GameObject[] outlines = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			string colour = BUG_COLOURS[i];
			bugs[i] = createSpriteObject("bug" + char.ToUpper(colour[0]) + colour.Substring(1), "Bugs/bug_" + colour, Quaternion.identity, new Vector3(70f, 70f, 1f));
			bugs[i].SetActive(false);
			bugs[i].tag = "Player";
			bugs[i].AddComponent<BoxCollider>();
			bugs[i].AddComponent<Rigidbody>();
			bugs[i].AddComponent<BugsPlayer>().trailPrefab = trail;

			outlines[i] = new GameObject("bug_outline_" + colour, typeof(MeshFilter), typeof(MeshRenderer));
			outlines[i].SetActive(false);
			outlines[i].transform.localScale = new Vector3(80f, 80f, 1f);
			outlines[i].AddComponent<BugsTextureOutline>();

			createMiniGameSprite("icon_bug_" + colour, "Bugs/icon_bug_" + colour, new Vector3(-200f + 100f * i, -320f, 100f), 50f, 50f, null, false).tag = "icon";
		}

		for (int i = 0; i < 10; i++) {
			new GameObject("Respawn").tag = "Respawn";
		}

		BugsGameManager game_manager = new GameObject("gamemanager").AddComponent<BugsGameManager>();
		game_manager.bugRedPrefab = bugs[0];
		game_manager.bugOrangePrefab = bugs[1];
		game_manager.bugBrownPrefab = bugs[2];
		game_manager.bugGreenPrefab = bugs[3];
		game_manager.bugBluePrefab = bugs[4];
		game_manager.bug_outline_Prefab1 = outlines[0];
		game_manager.bug_outline_Prefab2 = outlines[1];
		game_manager.bug_outline_Prefab3 = outlines[2];
		game_manager.bug_outline_Prefab4 = outlines[3];
		game_manager.bug_outline_Prefab5 = outlines[4];
		game_manager.prefabEndGame = end_animation;
		// Selected outlines first, then the red ones of a mismatch, each in the order orange, red,
		// green, blue, brown.
		string[] outline_order = { "orange", "red", "green", "blue", "brown" };
		game_manager.outlineTextures = new Texture2D[10];
		for (int i = 0; i < 5; i++) {
			game_manager.outlineTextures[i] = (Texture2D)Resources.Load("Inspector/Bugs/bug_" + outline_order[i] + "_outline", typeof(Texture2D));
			game_manager.outlineTextures[i + 5] = (Texture2D)Resources.Load("Inspector/Bugs/bug_" + outline_order[i] + "_outline_red", typeof(Texture2D));
		}
	}

	/// <summary>
	/// Collect Medal, seen from above: the camera is "Game Camera", 235 units high on screen as the
	/// end animation is, with the medal icon and the sounds; "Player" walks a path from its start
	/// (z -205.7) to "ColliderEnd" (z 120-140) beside the medals, past traps beside the path; the
	/// joystick sits in the lower left corner.
	/// </summary>
	private void createCollectMedal () {
		GameObject end_animation = createMiniGameCommon();

		GameObject game_camera = Camera.main.gameObject;
		game_camera.name = "Game Camera";
		CollectMedalAudioManager audio_manager = game_camera.AddComponent<CollectMedalAudioManager>();
		audio_manager.AudioSources = new AudioSource[3];
		for (int i = 0; i < 3; i++) {
			audio_manager.AudioSources[i] = game_camera.AddComponent<AudioSource>();
		}
		audio_manager.bgSound = (AudioClip)Resources.Load("Inspector/Collect Medal/medal_bg", typeof(AudioClip));
		audio_manager.hammerSound = (AudioClip)Resources.Load("Inspector/Collect Medal/medal_hammer", typeof(AudioClip));
		audio_manager.spikesSound = (AudioClip)Resources.Load("Inspector/Collect Medal/medal_spikes", typeof(AudioClip));
		game_camera.AddComponent<CollectMedalCamera>();
		GameObject medal_icon = new GameObject("Medal_icon");
		medal_icon.transform.parent = game_camera.transform;
		medal_icon.transform.localPosition = new Vector3(-440f, 320f, 30f);
		createMiniGameSprite("objects", "Collect Medal/medal_icon_objects", Vector3.zero, 64f, 64f, medal_icon.transform, false);
		createMiniGameSprite("x2", "Collect Medal/medal_icon_x2", new Vector3(48f, 0f, 0f), 32f, 32f, medal_icon.transform, false);
		// Looking down at the medals' end of the path; the scale keeps its children (the hint, the
		// skip button, the icon) where they are on the screen.
		game_camera.GetComponent<Camera>().orthographicSize = 117.5f;
		game_camera.transform.localScale = Vector3.one * (117.5f / 384f);
		game_camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		game_camera.transform.position = new Vector3(0f, 180f, 103.3127f);

		GameObject path = createSpriteObject("Path", "Collect Medal/medal_path", Quaternion.identity, new Vector3(60f, 40f, 360f));
		path.transform.position = new Vector3(0f, -20f, -37.5f);
		path.AddComponent<BoxCollider>();
		createMedalTrigger("MetalSpike", "Collect Medal/metal_spike", new Vector3(-20f, 4f, -205f), new Vector3(10f, 8f, 10f));
		GameObject hammer = createMedalTrigger("WoodenHammer", "Collect Medal/wooden_hammer", new Vector3(20f, 4f, -100f), new Vector3(10f, 8f, 10f));
		hammer.AddComponent<Animation>().wrapMode = WrapMode.Loop;
		hammer.animation.Play("ham");
		hammer.AddComponent<HammerAnimation>();
		createMedalTrigger("Magma", "Collect Medal/magma", new Vector3(-20f, 4f, 20f), new Vector3(10f, 8f, 10f));
		createMedalTrigger("ColliderEnd", null, new Vector3(0f, 4f, 130f), new Vector3(60f, 8f, 20f));

		GameObject medal = createSpriteObject("Medal1", "Collect Medal/medal", Quaternion.identity, new Vector3(8f, 1f, 8f));
		medal.transform.position = new Vector3(-6f, 4f, 128f);
		medal.AddComponent<ParticleSystem>();
		createSpriteObject("Medal2", "Collect Medal/medal", Quaternion.identity, new Vector3(8f, 1f, 8f)).transform.position = new Vector3(6f, 4f, 128f);

		GameObject joystick_object = new GameObject("Joystick", typeof(GUITexture));
		joystick_object.transform.localScale = Vector3.zero;
		Joystick joystick = joystick_object.AddComponent<Joystick>();
		joystick_object.guiTexture.texture = (Texture2D)Resources.Load("Inspector/Collect Medal/joystick", typeof(Texture2D));
		joystick_object.guiTexture.pixelInset = joystick.touchZone;

		GameObject player = createSpriteObject("Player", "Collect Medal/medal_player", Quaternion.identity, new Vector3(8f, 8f, 8f));
		player.transform.position = new Vector3(0f, 10f, -205.7355f);
		player.AddComponent<CharacterController>().height = 1f;
		player.AddComponent<AudioSource>().clip = (AudioClip)Resources.Load("Inspector/Collect Medal/medal_collected", typeof(AudioClip));
		CollectMedalPlayer medal_player = player.AddComponent<CollectMedalPlayer>();
		medal_player._joystick = joystick;
		medal_player.black_texture = (Texture2D)Resources.Load("Inspector/Collect Medal/black", typeof(Texture2D));
		medal_player.prefabEndGame = end_animation;
	}

	/// <summary>
	/// A trigger box of Collect Medal, named as CollectMedalPlayer.OnTriggerEnter tells them apart.
	/// </summary>
	private GameObject createMedalTrigger (string name, string texture, Vector3 position, Vector3 size) {
		GameObject trigger = texture == null ? new GameObject(name) : createSpriteObject(name, texture, Quaternion.identity, size);
		trigger.transform.position = position;
		trigger.transform.localScale = size;
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		return trigger;
	}

	/// <summary>
	/// An object drawn with a texture from Resources "Inspector/", its material named after the
	/// texture (BugsPlayer tells the bugs' colours apart by it).
	/// </summary>
	private GameObject createSpriteObject (string name, string texture, Quaternion rotation, Vector3 scale) {
		GameObject sprite = new GameObject(name, typeof(MeshFilter), typeof(MeshRenderer));
		Material material = new Material((Shader)null);
		material.mainTexture = (Texture2D)Resources.Load("Inspector/" + texture, typeof(Texture2D));
		material.name = material.mainTexture.name;
		sprite.renderer.material = material;
		sprite.transform.rotation = rotation;
		sprite.transform.localScale = scale;
		return sprite;
	}
}
