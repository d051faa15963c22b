using UnityEngine;

/// <summary>
/// The levels of the match-three and the coconut mini-games.
/// </summary>
public partial class GameInitializer {
	/// <summary>
	/// The Match3 level: the common objects with the camera moved onto the board, the grid's
	/// CellManager with the cell prefab (each cell a quad with CellInput), the cube prefab that flies
	/// matched cells to "big_gem", and "big_gem" itself, which wins at _points_to_win.
	/// </summary>
	private void createMatch3 () {
		createMiniGameCommon();
		// bigGem shows the end animation at (0, 533), the middle of the screen.
		Camera.main.transform.position = new Vector3(0f, 533f, -1000f);

		Material[] cell_materials = new Material[5];
		string[] gem_names = { "gem_red", "gem_green", "gem_blue", "gem_yellow", "gem_purple" };
		for (int i = 0; i < gem_names.Length; i++) {
			cell_materials[i] = createTextureMaterial("Inspector/Match3/" + gem_names[i]);
		}

		GameObject trail = new GameObject("trail");
		trail.SetActive(false);
		GameObject cube = new GameObject("cube", typeof(MeshRenderer), typeof(AudioSource));
		cube.SetActive(false);
		cube.transform.localScale = new Vector3(40f, 1f, 40f);
		cube.audio.clip = (AudioClip)Resources.Load("Inspector/Match3/cube_fly", typeof(AudioClip));
		cube.AddComponent<cubeAnimation>().trailPrefab = trail;

		GameObject cell = new GameObject("Cell", typeof(MeshRenderer), typeof(BoxCollider));
		cell.SetActive(false);
		cell.transform.localScale = new Vector3(81f, 1f, 76f);
		CellInput cell_input = cell.AddComponent<CellInput>();
		cell_input.SurroundingCells = new GameObject[4];
		cell_input.cube = cube;
		cell_input.cellMaterials = cell_materials;

		// The cells take this object's rotation, which turns their quads to the camera.
		GameObject cell_manager = new GameObject("CellManager");
		cell_manager.transform.position = new Vector3(-250f, 799f, 0f);
		cell_manager.transform.rotation = Quaternion.Euler(90f, -180f, 0f);
		CellManager manager = cell_manager.AddComponent<CellManager>();
		manager.Cell = cell;
		manager.cellMaterials = cell_materials;

		// cubeAnimation pins its cubes at z -150 and they arrive only at that depth.
		GameObject big_gem = createMiniGameSprite("big_gem", "Match3/big_gem", new Vector3(-400f, 533f, -150f), 150f, 150f, null, false);
		big_gem.AddComponent<bigGem>()._points_to_win = 9;
	}

	/// <summary>
	/// The Coconut level, seen from above: the revolving stone (its yaw detector with
	/// CoconutGameManager, the stone as its child), five water levels and the flowing water, the
	/// breaking coconut model at coconut_target, the coconut icon and its count "x5", and the
	/// draggable "Coconut" with the planes its drag looks at ("drag" above, "MyHitArea" below).
	/// </summary>
	private void createCoconut () {
		createMiniGameCommon();
		// DragCoconut works in hundredths of a unit: the camera looks down on them, 768 pixels a
		// unit, and its scale brings the common UI (its children) to the same size on screen.
		GameObject camera = Camera.main.gameObject;
		camera.transform.position = new Vector3(0f, 2f, 0.3f);
		camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		camera.transform.localScale = Vector3.one / 768f;
		camera.GetComponent<Camera>().orthographicSize = 0.5f;
		camera.GetComponent<Camera>().nearClipPlane = 0.01f;
		camera.AddComponent<AudioSource>();
		CoconutAudioManager audio_manager = camera.AddComponent<CoconutAudioManager>();
		audio_manager.breakCoconutSound = (AudioClip)Resources.Load("Inspector/Coconut/break_coconut", typeof(AudioClip));
		audio_manager.pickUpCoconutSound = (AudioClip)Resources.Load("Inspector/Coconut/pick_up_coconut", typeof(AudioClip));

		GameObject stone_detect = new GameObject("Revolving_stone_position detect");
		stone_detect.transform.position = new Vector3(-0.08f, 0f, 0.3f);
		GameObject stone = createCoconutQuad("Revolving_stone", new Vector3(-0.08f, 0f, 0.3f), new Vector3(0.3f, 1f, 0.3f), "Inspector/Coconut/revolving_stone");
		stone.transform.parent = stone_detect.transform;
		CoconutGameManager manager = stone_detect.AddComponent<CoconutGameManager>();
		manager.waterLevels = new GameObject[5];
		for (int i = 0; i < manager.waterLevels.Length; i++) {
			manager.waterLevels[i] = new GameObject("water_level_" + (i + 1), typeof(Animation));
			manager.waterLevels[i].transform.position = new Vector3(-0.08f, 0.01f, 0.18f);
			manager.waterLevels[i].animation["Take 001"].length = 1f;
			manager.snapAngle.Add(i * 72f);
		}
		new GameObject("flowing_water_uv", typeof(Animation)).animation["Flow"].length = 1f;

		// DragCoconut ends a break 1.8 s into this clip, so it is longer than that.
		GameObject coconut = new GameObject("coconut", typeof(Animation));
		coconut.transform.position = new Vector3(-0.08f, 0.12f, 0.06f);
		coconut.animation.clip = new AnimationClip { name = "Take 001" };
		coconut.animation["Take 001"].length = 2.5f;
		createCoconutQuad("coconut_half_1", new Vector3(-0.1f, 0.12f, 0.06f), new Vector3(0.04f, 1f, 0.04f), "Inspector/Coconut/coconut_half").transform.parent = coconut.transform;
		createCoconutQuad("coconut_half_2", new Vector3(-0.06f, 0.12f, 0.06f), new Vector3(0.04f, 1f, 0.04f), "Inspector/Coconut/coconut_half").transform.parent = coconut.transform;

		// A coconut breaks when it is let go within 0.06 of this box at its own height.
		GameObject target = new GameObject("coconut_target", typeof(BoxCollider));
		target.transform.position = new Vector3(-0.08f, 0.08f, 0.06f);
		target.transform.localScale = new Vector3(0.04f, 0.16f, 0.04f);

		GameObject drag_plane = new GameObject("drag", typeof(BoxCollider));
		drag_plane.transform.position = new Vector3(0f, 0.19f, 0.3f);
		drag_plane.transform.localScale = new Vector3(2f, 0.02f, 2f);
		GameObject hit_area = new GameObject("MyHitArea", typeof(BoxCollider));
		hit_area.transform.position = new Vector3(0f, -0.02f, 0.3f);
		hit_area.transform.localScale = new Vector3(2f, 0.02f, 2f);

		createCoconutQuad("Coconut_fake_icon", new Vector3(0.1f, 0.1f, 0.6f), new Vector3(0.08f, 0.08f, 0.08f), "Inspector/Coconut/coconut_icon").AddComponent<BoxCollider>();
		GameObject count_icon = createCoconutQuad("x5", new Vector3(0.2f, 0.1f, 0.6f), new Vector3(0.06f, 0.06f, 0.06f), "Inspector/Coconut/x5");
		CoconutInventoryIcon inventory_icon = count_icon.AddComponent<CoconutInventoryIcon>();
		inventory_icon.textures = new Texture[5];
		for (int i = 0; i < inventory_icon.textures.Length; i++) {
			inventory_icon.textures[i] = (Texture)Resources.Load("Inspector/Coconut/x" + (i + 1), typeof(Texture2D));
		}
		inventory_icon.appripiateTexture = 4;

		// Comes after the manager, so a press on the icon shows it before its own Update looks.
		GameObject coconut_to_drag = createCoconutQuad("Coconut", new Vector3(0.1f, 0.1f, 0.6f), new Vector3(0.06f, 0.06f, 0.06f), "Inspector/Coconut/coconut");
		coconut_to_drag.AddComponent<BoxCollider>();
		coconut_to_drag.AddComponent<Rigidbody>();
		coconut_to_drag.AddComponent<Drag>();
		coconut_to_drag.AddComponent<DragCoconut>();
	}

	/// <summary>
	/// A material showing the texture at the given Resources path, named as the texture.
	/// </summary>
	private static Material createTextureMaterial (string texture_path) {
		Texture2D texture = (Texture2D)Resources.Load(texture_path, typeof(Texture2D));
		Material material = new Material(Shader.Find("Diffuse"));
		material.name = texture.name;
		material.mainTexture = texture;
		return material;
	}

	/// <summary>
	/// A unit quad in local x/z with a renderer showing the given texture.
	/// </summary>
	private static GameObject createCoconutQuad (string name, Vector3 position, Vector3 scale, string texture_path) {
		GameObject quad = new GameObject(name, typeof(MeshRenderer));
		quad.transform.position = position;
		quad.transform.localScale = scale;
		quad.renderer.material = createTextureMaterial(texture_path);
		return quad;
	}
}
