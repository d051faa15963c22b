/*
 * Scales fixed-size UI to the screen. Awake computes the width and height ratios of the screen to
 * the game's size, and their min and max. Start then sets the orthographic camera size and scales
 * each listed GUI texture, GUI text and hit blocker by those ratios, once.
 */
using UnityEngine;

public class ResolutionManager : MonoBehaviour {
	public GameObject[] _gui_texture_objects;
	public GameObject[] _gui_text_objects;
	public GameObject[] _hit_blocker_objects;

	private float _x_resolution_ration;
	private float _y_resolution_ration;
	private float _min_resolution_ratio;
	private float _max_resolution_ratio;


	public float x_resolution_ration {
		get {
			return _x_resolution_ration;
		}
	}

	public float y_resolution_ration {
		get {
			return _y_resolution_ration;
		}
	}
	public float min_resolution_ratio {
		get {
			return _min_resolution_ratio;
		}
	}
	
	public float max_resolution_ratio {
		get {
			return _max_resolution_ratio;
		}
	}
	void Awake () {
		calculateResolutionRatio();
	}
	
	void Start () {
		setCameraSize();
		adjustGuiObjectAsPerResolution();
	}
	
	void Update () {
	
	}

	void calculateResolutionRatio () {
		_x_resolution_ration = Screen.width / GameConstants.WIDTH_OF_GAME;
		_y_resolution_ration = Screen.height / GameConstants.HEIGHT_OF_GAME;

		if (_x_resolution_ration < _y_resolution_ration) {
			_min_resolution_ratio = _x_resolution_ration;
			_max_resolution_ratio = _y_resolution_ration;
		}
		else {
			_min_resolution_ratio = _y_resolution_ration;
			_max_resolution_ratio = _x_resolution_ration;
		}
	}

	void adjustGuiObjectAsPerResolution () {
		foreach (GameObject go in _gui_texture_objects) {
			GUITexture g = go.GetComponent<GUITexture>();
			if (g != null) {
				// Positions and sizes scale per axis.
				g.pixelInset = new Rect (g.pixelInset.x * _x_resolution_ration, g.pixelInset.y * _y_resolution_ration, g.pixelInset.width * _x_resolution_ration, g.pixelInset.height * _y_resolution_ration);
			}
		}

		foreach (GameObject go in _gui_text_objects) {
			GUIText g = go.GetComponent<GUIText>();
			if (g != null) {
				g.pixelOffset = new Vector2 (g.pixelOffset.x * _x_resolution_ration, g.pixelOffset.y * _y_resolution_ration);
				// Font size follows the width ratio only and is truncated to an int.
				g.fontSize = (int)(g.fontSize * _x_resolution_ration);
			}
		}

		foreach (GameObject go in _hit_blocker_objects) {
			Vector3 vec = go.transform.position;
			// Moves each blocker relative to the point (512, -384) by the ratios: x 0 with ratio 2
			// becomes 0 + 512 × (1 − 2) = −512, while a blocker at x 512 stays put. Scale grows in
			// x and z, the axes that carry a blocker's width and height.
			vec = new Vector3 (vec.x + (512 - vec.x) * (1 - _x_resolution_ration), vec.y + (-384 - vec.y) * (1 - _y_resolution_ration), vec.z);	
			go.transform.position = vec;
			go.transform.localScale = new Vector3 (go.transform.localScale.x * _x_resolution_ration, go.transform.localScale.y, go.transform.localScale.z * _y_resolution_ration);
		}
	}
	void setCameraSize () {
		// Half the screen height in world units makes one unit one screen pixel.
		Camera.main.orthographicSize = Screen.height / 2;
	}
}
