using UnityEngine;

/// <summary>
/// ShellMatch and Solar System.
/// </summary>
public partial class GameInitializer {
	/// <summary>
	/// ShellMatch: eight shells in a row under "shells", each linked to its neighbours, all closed at
	/// the start. A shell's Awake finds ShellManager on the main camera, so that comes first; an open
	/// shell shows its shadow below it.
	/// </summary>
	private void createShellMatch () {
		GameObject end_animation = createMiniGameCommon();
		GameObject.Find("Main Camera").AddComponent<ShellManager>()._minigame_end_animation_prefab = end_animation;

		GameObject container = new GameObject("shells");
		Shells[] shells = new Shells[8];
		for (int i = 0; i < 8; i++) {
			GameObject shell = createMiniGameSprite("Shell " + i, "ShellMatch/shell", new Vector3(-448f + 128f * i, 0f, 0f), 96f, 96f, container.transform, true);
			shell.AddComponent<Animation>();
			shells[i] = shell.AddComponent<Shells>();
			shells[i]._shadow = createMiniGameSprite("Shadow " + i, "ShellMatch/shell_shadow", new Vector3(-448f + 128f * i, -64f, 10f), 96f, 24f, null, false);
			shells[i]._shadow.AddComponent<Shadow>();
		}
		for (int i = 0; i < 8; i++) {
			shells[i].linkedShells = i == 0 ? new GameObject[] { shells[1].gameObject }
				: i == 7 ? new GameObject[] { shells[6].gameObject }
				: new GameObject[] { shells[i - 1].gameObject, shells[i + 1].gameObject };
		}
	}

	/// <summary>
	/// Solar System: nine gems under "Movable Gems", each on a path of three slots (home at local y 69,
	/// the middle at 39, the end at 9). "Movable Gems" lies at screen (0, 0), so a gem's local y is its
	/// screen y, as the drag measures the mouse against the slots' local y. Gem1 takes Gem2 along;
	/// Gem3 moves Gem4 the other way once Gem4 has left its home.
	/// </summary>
	private void createSolarSystem () {
		GameObject end_animation = createMiniGameCommon();

		GameObject movable_gems = new GameObject("Movable Gems");
		movable_gems.transform.position = new Vector3(-512f, -384f, 0f);
		GemWinCondition win_condition = movable_gems.AddComponent<GemWinCondition>();
		win_condition._minigame_end_animation_prefab = end_animation;
		win_condition._gems = new GameObject[9];
		TopGemInput_test2[] gems = new TopGemInput_test2[9];
		for (int i = 0; i < 9; i++) {
			float x = 112f + 100f * i;
			Transform[] slots = new Transform[3];
			string[] slot_names = { "home", "mid", "end" };
			for (int s = 0; s < 3; s++) {
				slots[s] = new GameObject("Gem" + i + " " + slot_names[s]).transform;
				slots[s].parent = movable_gems.transform;
				slots[s].localPosition = new Vector3(x, 69f - 30f * s, 0f);
			}
			GameObject gem = createMiniGameSprite("Gem" + i, "Solar System/gem", slots[0].localPosition, 20f, 20f, movable_gems.transform, true);
			gem.tag = "IndependentHGem";
			gems[i] = gem.AddComponent<TopGemInput_test2>();
			gems[i].path = slots;
			gems[i].refHomeSphere = slots[0];
			gems[i].refMidSphere = slots[1];
			gems[i].refEndPointSphere = slots[2];
			gems[i].LinkedGems = new GameObject[0];
			gems[i].CrossLinkedGems = new GameObject[0];
			win_condition._gems[i] = gem;
		}
		gems[1].gameObject.tag = "LinkedHGem";
		gems[1].LinkedGems = new GameObject[] { gems[2].gameObject };
		gems[3].CrossLinkedGems = new GameObject[] { gems[4].gameObject };
	}
}
