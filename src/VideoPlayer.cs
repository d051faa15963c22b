/*
 * Unity component whose Start, playVideo and OnGUI bodies are empty.
 */
using UnityEngine;
using LitJson;

public class VideoPlayer : MonoBehaviour {
	
	void Start() { }

	public void playVideo(string name) {
	}
	
	void OnGUI() {
	}
}
