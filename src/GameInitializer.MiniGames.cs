using UnityEngine;

/// <summary>
/// The mini-game levels. GameGlobals comes over from the game level (ProfileManager keeps it), so a
/// mini-game level creates only its camera, the objects that every mini-game finds and its own.
/// </summary>
public partial class GameInitializer {
	/// <summary>
	/// The objects that every mini-game level finds: "Main Camera" at (0, 0, -1000) looking along +z,
	/// one world unit a pixel, with the hint panel ("?", "x", "mini game hint", "hint text") and the
	/// skip button ("nex_button_animation", "nex_button" and their texts) as its children, and the
	/// MINIGAME_MAIN object with MiniGameController. Returns the end-animation prefab
	/// "MiniGameEndAnimation" (a full-screen quad), which each game's own win prefab field takes.
	/// </summary>
	private GameObject createMiniGameCommon () {
		GameObject main_camera = new GameObject("Main Camera", typeof(Camera));
		main_camera.tag = "MainCamera";
		main_camera.transform.position = new Vector3(0f, 0f, -1000f);
		Transform ui = main_camera.transform;

		GameObject end_animation = new GameObject("MiniGameEndAnimation", typeof(MeshFilter), typeof(MeshRenderer));
		end_animation.SetActive(false);
		// A quad that covers the 1024x768 view, as the games that show it unscaled expect.
		end_animation.transform.localScale = new Vector3(1024f, 768f, 1f);
		end_animation.AddComponent<MiniGameEndAnimation>().FPS = 25f;

		// OverSkipButton finds it in Awake.
		GameObject mini_game_main = new GameObject("MiniGameMain", typeof(EventDispatcher));
		mini_game_main.tag = "MINIGAME_MAIN";
		mini_game_main.AddComponent<MiniGameController>()._mini_game_end_animation = end_animation;

		// "?" starts open; with the tutorial on, Leaves starts it closed.
		GameObject hint_button = createMiniGameSprite("?", "Mini Games/hint_query", new Vector3(470f, 340f, 50f), 64f, 64f, ui, true);
		MiniGameHint query = hint_button.AddComponent<MiniGameHint>();
		query.activeB = true;
		query.queryNormal = (Texture2D)hint_button.renderer.sharedMaterial.mainTexture;
		query.queryOver = (Texture2D)Resources.Load("Inspector/Mini Games/hint_query_over", typeof(Texture2D));
		GameObject close_button = createMiniGameSprite("x", "Mini Games/hint_close", new Vector3(280f, 180f, 50f), 48f, 48f, ui, true);
		MiniGameHint close = close_button.AddComponent<MiniGameHint>();
		close.xnormal = (Texture2D)close_button.renderer.sharedMaterial.mainTexture;
		close.xover = (Texture2D)Resources.Load("Inspector/Mini Games/hint_close_over", typeof(Texture2D));
		createMiniGameSprite("mini game hint", "Mini Games/hint_panel", new Vector3(0f, 0f, 60f), 600f, 400f, ui, false);
		GameObject hint_text = new GameObject("hint text", typeof(GUIText));
		hint_text.transform.position = new Vector3(0.5f, 0.5f, 0f);
		hint_text.guiText.fontSize = 20;

		// SkipButtonAnimation shows its frames over "nex_button" and hands over to it at the last.
		GameObject skip_animation = createMiniGameSprite("nex_button_animation", null, new Vector3(430f, -350f, 40f), 140f, 50f, ui, false);
		skip_animation.renderer.material.mainTexture = Resources.Load("Mini Game Skip Animation/img_skipanim_001", typeof(Texture2D)) as Texture2D;
		createMiniGameText("mini_game_skip_text", new Vector3(430f, -350f, 30f), ui);
		createMiniGameText("mini_game_inventory_text", new Vector3(-430f, -300f, 30f), ui);
		GameObject skip_button = createMiniGameSprite("nex_button", "Mini Games/skip_inactive", new Vector3(430f, -350f, 50f), 140f, 50f, ui, true);
		OverSkipButton over_skip_button = skip_button.AddComponent<OverSkipButton>();
		over_skip_button._skip_inactive = (Texture2D)skip_button.renderer.sharedMaterial.mainTexture;
		over_skip_button._skip_mouse_up = (Texture2D)Resources.Load("Inspector/Mini Games/skip", typeof(Texture2D));
		over_skip_button._skip_mouse_over = (Texture2D)Resources.Load("Inspector/Mini Games/skip_over", typeof(Texture2D));
		skip_animation.AddComponent<SkipButtonAnimation>();

		return end_animation;
	}

	/// <summary>
	/// A sprite of a mini-game: a unit quad in local x/z turned to face the camera, scaled to the given
	/// size in pixels, with its texture from Resources "Inspector/" and a box collider if asked.
	/// </summary>
	private GameObject createMiniGameSprite (string name, string texture, Vector3 position, float width, float height, Transform parent, bool has_collider) {
		GameObject sprite = new GameObject(name, typeof(MeshFilter), typeof(MeshRenderer));
		if (has_collider) {
			sprite.AddComponent<BoxCollider>();
		}
		sprite.transform.parent = parent;
		sprite.transform.localPosition = position;
		sprite.transform.rotation = Quaternion.Euler(90f, -180f, 0f);
		sprite.transform.localScale = new Vector3(width, 1f, height);
		if (texture != null) {
			sprite.renderer.material.mainTexture = Resources.Load("Inspector/" + texture, typeof(Texture2D)) as Texture2D;
		}
		return sprite;
	}

	private void createMiniGameText (string name, Vector3 position, Transform parent) {
		GameObject text = new GameObject(name, typeof(TextMesh), typeof(MeshRenderer));
		text.transform.parent = parent;
		text.transform.localPosition = position;
	}

	/// <summary>
	/// Leaves: seven gems gem0..gem6 under seven leaves. A leaf's top right quarter is see-through, so
	/// the gems of leaves 0-2 show through it; the others lie under the opaque part until their leaf
	/// is dragged aside. "Leaves" holds LeafGUI and LeavesGUI; a leaf's LeafManager finds both in Awake.
	/// </summary>
	private void createLeaves () {
		GameObject end_animation = createMiniGameCommon();

		GameObject leaves = new GameObject("Leaves");
		LeafGUI leaf_gui = leaves.AddComponent<LeafGUI>();
		leaf_gui.GemHolderArray = new Texture[7];
		leaf_gui.CollectedGemHolderArray = new Texture[7];
		for (int i = 0; i < 7; i++) {
			leaf_gui.GemHolderArray[i] = (Texture2D)Resources.Load("Inspector/Leaves/gem_slot", typeof(Texture2D));
			leaf_gui.CollectedGemHolderArray[i] = (Texture2D)Resources.Load("Inspector/Leaves/gem_slot_full", typeof(Texture2D));
		}
		GameObject hit_blocker = new GameObject("TutorialHitBlocker", typeof(BoxCollider));
		hit_blocker.transform.position = new Vector3(0f, 0f, -500f);
		hit_blocker.transform.localScale = new Vector3(1024f, 768f, 1f);
		hit_blocker.SetActive(false);
		leaf_gui._tutorial_hit_blocker = hit_blocker;
		leaves.AddComponent<LeavesGUI>()._minigame_end_animation_prefab = end_animation;

		GameObject particles = new GameObject("ClickParticles", typeof(ParticleSystem));
		particles.SetActive(false);
		Vector2[] leaf_positions = {
			new Vector2(-360f, 130f), new Vector2(-120f, 130f), new Vector2(120f, 130f), new Vector2(360f, 130f),
			new Vector2(-240f, -130f), new Vector2(0f, -130f), new Vector2(240f, -130f)
		};
		leaf_gui._leafs_list = new GameObject[7];
		for (int i = 0; i < 7; i++) {
			Vector2 gem_offset = i < 3 ? new Vector2(50f, 50f) : new Vector2(-50f, -50f);
			GameObject gem = createMiniGameSprite("gem" + i, "Leaves/gem", new Vector3(leaf_positions[i].x + gem_offset.x, leaf_positions[i].y + gem_offset.y, 20f), 48f, 48f, null, true);
			gem.tag = "Gem";
			gem.AddComponent<LeavesGemMovement>().ClickParticleSystem = particles;

			GameObject leaf = createMiniGameSprite("leaf" + i, "Leaves/leaf", new Vector3(leaf_positions[i].x, leaf_positions[i].y, i), 200f, 200f, null, true);
			leaf.tag = "Leaf";
			leaf.AddComponent<LeafManager>();
			leaf_gui._leafs_list[i] = leaf;
		}
	}
}
