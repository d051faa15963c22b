/*
 * Splash screen: Start hides the cursor, switches to windowed mode when PlayerPrefs saved that
 * mode, and gets the CameraFade. waitFor either loads "menu" asynchronously at LOAD_MENU or
 * records the next screen id, then fades in.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {
	private const uint PUBLISER_LOGO = 1;
	private const uint DEVELOPER_LOGO = 2;
	private const uint DEMO_SCREEN = 3;
	private const uint LOAD_MENU = 4;

	private uint SCREEN_ID = PUBLISER_LOGO;

	public Texture _publiser_screen;
	public Texture _developer_screen;
	public Texture _demo_screen;

	private CameraFade _camera_fade;
	void Awake () {
	}

	void Start () {
		Screen.showCursor = false;
		if (PlayerPrefs.GetString("currentScreenMode") == GameConstants.SCREEN_MODE.WINDOWED.ToString()) {
			Screen.fullScreen = false;
		}
		_camera_fade = gameObject.GetComponent<CameraFade>();
	}

	void OnGUI() {
	}

	IEnumerator waitFor (uint next_screen_id) {
		yield return new WaitForSeconds(0f);
		if (next_screen_id == LOAD_MENU) {
			Application.LoadLevelAsync("menu");
		}
		else {
			SCREEN_ID = next_screen_id;
		}
		_camera_fade.FadeIn(0f);
	}

	void playSound () {
		audio.Play();
	}
}
