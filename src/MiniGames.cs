/*
 * A debug menu that lives across scene loads, lists the mini games returned by SceneInfoXMLReader
 * and loads the scene named by the clicked entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniGames : MonoBehaviour {

    private bool _show_mini_game_list;
    SceneInfoXMLReader _xml_reader = new SceneInfoXMLReader();
    List<MiniGame> _mini_games = new List<MiniGame>();

	void Start () 
    {
        DontDestroyOnLoad(this.gameObject);
        // Keeping GameGlobals alive too lets scripts in the loaded scene still find its
        // ProfileManager, SoundManager and ResolutionManager by name.
        DontDestroyOnLoad(GameObject.Find("GameGlobals"));

        _mini_games = _xml_reader.getMiniGameList();
	}
	
	void Update () 
    {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 200, 70), "Load Mini Game"))
            _show_mini_game_list = !_show_mini_game_list;

        if (_show_mini_game_list)
        {
            for (int x = 0; x < _mini_games.Count; x++)
            {
                // The buttons are 400 px wide, centred horizontally and stacked 45 px apart, so
                // entry 2 sits at y = 100.
                if (GUI.Button(new Rect((Screen.width / 2 - 200), 10 + (x * 45), 400, 40), _mini_games[x].name))
                {
                    Application.LoadLevel(_mini_games[x].name);
                    _show_mini_game_list = false;
                }
            }
        }
    }
}
