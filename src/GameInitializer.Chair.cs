using UnityEngine;

/// <summary>
/// The levels of the chair and the pump mini-games. Both end in the GameOveranimator prefab.
/// </summary>
public partial class GameInitializer {
	private static readonly string[] CHAIR_TAGS = { "chairBull", "chairEagle", "chairElephant", "chairLion", "chairTiger", "chairSnake" };

	/// <summary>
	/// The chair level: six chairs on two rows ("code" places them at positionArray), each a parent with
	/// the chair tag and a HighlightableObject that is off, over a child collider with the same tag; the
	/// "Blank" floor behind them; the two selection objects with a Halo; the hint panel with ChairHint.
	/// The target order is the order of CHAIR_TAGS: back row bull, eagle, elephant, front row lion,
	/// tiger, snake.
	/// </summary>
	private void createChair () {
		createMiniGameCommon();
		GameObject.FindGameObjectWithTag("MINIGAME_MAIN").GetComponent<MiniGameController>()._mini_game_end_animation = createGameOverPrefab();
		// The chair hint panel is the one open at the start.
		GameObject.Find("?").GetComponent<MiniGameHint>().activeB = false;

		GameObject blank = new GameObject("Blank", typeof(BoxCollider));
		blank.tag = "Blank";
		blank.transform.position = new Vector3(0f, 0f, 50f);
		blank.transform.localScale = new Vector3(1024f, 768f, 1f);

		Transform[] chairs = new Transform[CHAIR_TAGS.Length];
		for (int i = 0; i < CHAIR_TAGS.Length; i++) {
			GameObject chair = new GameObject(CHAIR_TAGS[i]);
			chair.tag = CHAIR_TAGS[i];
			chair.AddComponent<HighlightableObject>().enabled = false;
			GameObject seat = new GameObject(CHAIR_TAGS[i] + " seat", typeof(MeshRenderer), typeof(BoxCollider));
			seat.tag = CHAIR_TAGS[i];
			seat.transform.parent = chair.transform;
			seat.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
			seat.transform.localScale = new Vector3(150f, 1f, 180f);
			seat.renderer.material.mainTexture = (Texture2D)Resources.Load("Inspector/Chair/chair_" + CHAIR_TAGS[i].Substring(5).ToLower(), typeof(Texture2D));
			chairs[i] = chair.transform;
		}

		GameObject code = new GameObject("code");
		code.AddComponent<ArrayRandomSwap>();
		ChairGameManager manager = code.AddComponent<ChairGameManager>();
		manager.chairArray = (Transform[])chairs.Clone();
		manager.chairSequenceArray = chairs;
		manager.positionArray = new Vector3[] {
			new Vector3(-250f, 130f, 0f), new Vector3(0f, 130f, 0f), new Vector3(250f, 130f, 0f),
			new Vector3(-250f, -150f, 0f), new Vector3(0f, -150f, 0f), new Vector3(250f, -150f, 0f)
		};
		manager.chairClick = new GameObject("chairClick", typeof(AudioSource)).audio;
		manager.chairSwap = new GameObject("chairSwap", typeof(AudioSource)).audio;
		GameObject selection1 = new GameObject("selection1");
		selection1.AddComponent("Halo");
		manager.go_selection1 = selection1.transform;
		GameObject selection2 = new GameObject("selection2");
		selection2.AddComponent("Halo");
		manager.go_selection2 = selection2.transform;
		manager.gameOver = createGameOverPrefab().transform;

		GameObject hint = new GameObject("hint");
		GameObject hint_panel = new GameObject("hint_bg");
		hint_panel.transform.parent = hint.transform;
		GUITexture panel = createGUITexture(hint_panel, "Inspector/Chair/chair_hint", new Rect(-256f, -192f, 512f, 384f));
		GameObject close = new GameObject("hint_close");
		close.transform.parent = hint.transform;
		GameObject hint_text = new GameObject("hint_text", typeof(GUIText));
		hint_text.transform.parent = hint.transform;
		hint_text.transform.position = new Vector3(0.5f, 0.5f, 1f);
		hint_text.guiText.fontSize = 20;
		ChairHint chair_hint = hint_panel.AddComponent<ChairHint>();
		chair_hint.closeBtn = createGUITexture(close, "Inspector/Chair/chair_hint_close", new Rect(200f, 130f, 48f, 48f));
		chair_hint.hintText = hint_text.guiText;
	}

	/// <summary>
	/// The pump level: "Blades_Container" with five blades in a row, each with a left and a right area
	/// collider (a hit on the left area lowers the dent, on the right raises it); the dent plate prefabs
	/// 0-4, of which 2 is flat; the hammer with its "Hit" animation and no collider; the camera that
	/// leans around the middle blade from 2500 units in front of it.
	/// </summary>
	private void createPump () {
		createMiniGameCommon();
		GameObject.FindGameObjectWithTag("MINIGAME_MAIN").GetComponent<MiniGameController>()._mini_game_end_animation = createGameOverPrefab();

		GameObject container = new GameObject("Blades_Container", typeof(AudioSource));
		PumpDentRemover dent_remover = container.AddComponent<PumpDentRemover>();
		dent_remover.bladePoints = new Transform[5];
		dent_remover.areaColliders = new Transform[10];
		for (int i = 0; i < 5; i++) {
			GameObject blade = new GameObject("blade" + (i + 1));
			blade.transform.parent = container.transform;
			blade.transform.position = new Vector3(-360f + 180f * i, 0f, 0f);
			dent_remover.bladePoints[i] = blade.transform;
			for (int side = 0; side < 2; side++) {
				GameObject area = new GameObject("blade" + (i + 1) + (side == 0 ? " left" : " right"), typeof(BoxCollider));
				area.transform.parent = blade.transform;
				area.transform.localPosition = new Vector3(side == 0 ? -40f : 40f, 0f, 0f);
				area.transform.localScale = new Vector3(80f, 300f, 10f);
				dent_remover.areaColliders[i * 2 + side] = area.transform;
			}
		}
		dent_remover.dentPlates = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			GameObject plate = new GameObject("plate" + i);
			plate.SetActive(false);
			GameObject face = new GameObject("dent plate", typeof(MeshRenderer));
			face.transform.parent = plate.transform;
			face.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
			face.transform.localScale = new Vector3(140f, 1f, 280f);
			face.renderer.material.mainTexture = (Texture2D)Resources.Load("Inspector/Pump/pump_plate_" + i, typeof(Texture2D));
			dent_remover.dentPlates[i] = plate;
		}
		dent_remover.gameoverEffect = createGameOverPrefab();

		GameObject hammer = new GameObject("Hammer", typeof(Animation));
		hammer.AddComponent<PumpHammer>();
		GameObject head = new GameObject("hammer head", typeof(MeshRenderer));
		head.transform.parent = hammer.transform;
		head.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
		head.transform.localScale = new Vector3(120f, 1f, 160f);
		head.renderer.material.mainTexture = (Texture2D)Resources.Load("Inspector/Pump/pump_hammer", typeof(Texture2D));

		PumpCameraMove camera_move = Camera.main.gameObject.AddComponent<PumpCameraMove>();
		camera_move.distance = 2500f;
		camera_move.height = 0f;
	}

	/// <summary>
	/// The end animation of the chair and the pump games: a full-screen GUITexture child with
	/// GameOveranimator, which MiniGameController looks up in the children.
	/// </summary>
	private GameObject createGameOverPrefab () {
		GameObject game_over = new GameObject("gameOver");
		game_over.SetActive(false);
		GameObject frames = new GameObject("GameOveranimator", typeof(GUITexture), typeof(GameOveranimator));
		frames.transform.parent = game_over.transform;
		frames.transform.localPosition = new Vector3(0.5f, 0.5f, 10f);
		return game_over;
	}

	/// <summary>
	/// A GUITexture centred on the screen, offset by its pixel inset.
	/// </summary>
	private GUITexture createGUITexture (GameObject holder, string texture, Rect pixel_inset) {
		GUITexture gui_texture = holder.AddComponent<GUITexture>();
		holder.transform.position = new Vector3(0.5f, 0.5f, 0f);
		holder.transform.localScale = Vector3.zero;
		gui_texture.texture = (Texture2D)Resources.Load(texture, typeof(Texture2D));
		gui_texture.pixelInset = pixel_inset;
		return gui_texture;
	}
}
