/*
 * Counts correctly placed necklace pieces and, on the 19th report, spawns the end animation prefab
 * scaled to 1024 by 768. showFinalStateOFMiniGame snaps every Necklace child of "Puzzle Pieces"
 * into place without adding to the count.
 */
using UnityEngine;

public class NecklaceManager : MonoBehaviour 
{
    private const uint MAX_PIECE_COUNT = 19;
    private uint _correct_necklace_piece_count = 0;
    private bool _is_game_over;

    public GameObject _mini_game_end_animation;

	void Start () 
    {

	}
	
	void Update () 
    {
	
	}
    void OnGUI()
    {
    }

    public void onNecklacePieceFixed()
    {
        _correct_necklace_piece_count += 1;
        if (_correct_necklace_piece_count >= MAX_PIECE_COUNT)
        {
            gameOver();
        }
    }

    private void gameOver()
    {
        _is_game_over = true;
        // The animation is spawned at the origin with z = -400, using the prefab's own rotation.
        GameObject mini_game_end_animation_instance = (GameObject)Instantiate(_mini_game_end_animation, new Vector3(0, 0, -400), _mini_game_end_animation.transform.rotation);
        mini_game_end_animation_instance.transform.localScale = new Vector3(1024, 768, 1);
    }

    public void showFinalStateOFMiniGame()
    {
        GameObject necklace_pieces_parent = GameObject.Find("Puzzle Pieces");
        if (necklace_pieces_parent != null)
        {
            foreach (Transform child in necklace_pieces_parent.transform)
            {
                Necklace necklace = child.gameObject.GetComponent<Necklace>();

                if (necklace != null)
                {
                    // placePieceOnCorrectPosition does not call onNecklacePieceFixed, so the
                    // counter is left unchanged.
                    necklace.placePieceOnCorrectPosition();
                }
            }
        }
    }
}
