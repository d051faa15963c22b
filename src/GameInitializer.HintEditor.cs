using UnityEngine;

/// <summary>
/// The hint editor level of the editor build.
/// </summary>
public partial class GameInitializer {
	/// <summary>
	/// The hint editor: "GameGlobals" with QuestManager, which loads the scenes' quests, and the
	/// HUD and Inventory that it and the quests it builds read; then the HintEditor, whose Awake
	/// finds GameGlobals.
	/// </summary>
	private void createHintEditor () {
		GameObject game_globals = new GameObject("GameGlobals");
		game_globals.SetActive(false);
		game_globals.AddComponent<QuestManager>();
		game_globals.AddComponent<HUD>();
		game_globals.AddComponent<Inventory>();
		game_globals.SetActive(true);

		new GameObject("Hint Editor").AddComponent<HintEditor>();
	}
}
