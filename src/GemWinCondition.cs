using UnityEngine;

//this is used by the parent gem to check if every gem is in position
public class GemWinCondition : MonoBehaviour {

    #region Fields
    public TopGemInput_test2[] topGems;
    /// <summary>
    /// isGameOver and score are static, so every GemWinCondition shares them; the one on "Movable
    /// Gems" starts them afresh each visit.
    /// </summary>
    public static bool isGameOver;
    #region PRIVATE
    private static int prevScore=0;
    private static int score = 0;				//this keeps track of the number of gems in the correct position
    public Transform GameOverText;
    #endregion
    #region RemoveLater
    public GameObject _minigame_end_animation_prefab;
    #endregion
    public GameObject[] _gems;
    #endregion
    #region Unity Event Functions

    #endregion
    #region Functions

    public int GetScore() {
        return score;
    }
    /// <summary>
    /// The value is added to the score, not assigned; callers pass +1 or -1 as a gem enters or
    /// leaves its slot.
    /// </summary>
    public void SetScore(int _score)
    {
        prevScore = score;
        score += _score;
    }

    public bool GetGameState() {
        return isGameOver;
    }



    // Use this for initialization
    void Start()
    {
        score = 0;
        isGameOver = false;
        if (GameOverText)
        {
            GameOverText.renderer.enabled = false;
        }
    }

    // Update is called every frame
    void Update()
    {
        //when score is the value of the gems, the game is over
        if (score == 9) {
            gameOver();
        }
    }


    void gameOver()
    {
        if (!isGameOver)
        {
            isGameOver = true;
            
            // These values match the Solar System skip case in MiniGameController.
            GameObject end_anim = (GameObject)Instantiate(_minigame_end_animation_prefab, new Vector3(0f, -4f, 60f), Quaternion.identity);
            end_anim.transform.localScale = new Vector3(110f, 80f, 1f);

        }
    }

    public void showFinalStateOFMiniGame() {
        foreach (GameObject gem in _gems) {
            TopGemInput_test2 gemScript = gem.GetComponent<TopGemInput_test2>();
            if (gemScript != null) {
                // Placing gems may change score through SetScore; isGameOver is set afterwards, so
                // gameOver will not spawn an animation here.
                gemScript.placeGemOnCorrectPosition();
            }
        }
        isGameOver = true;
    }
    #endregion
}
