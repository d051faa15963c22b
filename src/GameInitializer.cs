using UnityEngine;

public class GameInitializer : MonoBehaviour {
	/// <summary>
	/// Called in Awake so it runs before any Start.
	/// </summary>
	void Awake () {
		InitilizeGame();
	}

	private void InitilizeGame () {
	}

	// Use this for initialization
	void Start () {
	
	}
}
