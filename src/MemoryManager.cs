using UnityEngine;

public class MemoryManager : MonoBehaviour {

	private ProfileManager _profile_manager;

	// Use this for initialization
	void Awake () {
		_profile_manager = GameObject.Find("GameGlobals").GetComponent<ProfileManager>();
	}
	
	void Start() {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Saves the profile when a memory warning arrives; message is not read. Needs Awake to have
	/// found ProfileManager.
	/// </summary>
	public void onReceiveMemoryWarning(string message) {
		if( _profile_manager != null ) {
			StartCoroutine( _profile_manager.saveProfile() );
		} else {
			Debug.Log("_profile_manager is null...");
		}
	}
}
