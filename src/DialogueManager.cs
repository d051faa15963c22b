/*
 * Creates dialogue boxes from a prefab, keys them by numeric id, and opens, closes and removes
 * them, also removing each box's sprites through SpriteManager. A separator object, the first
 * found with the HIT_BLOCKER tag, is shown whenever a box opens and hidden only once no box is
 * open. Other methods show or hide SpriteManager's sprites, with their children, by whether a box
 * holds them. The open box ids are written as a comma-separated string that restoreDialogueState
 * reopens. Managers are fetched from "GameGlobals" in Awake, so that object must exist by then.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogueManager : MonoBehaviour {
	public GameObject _dialogue_box_prefab;
	Dictionary<uint, DialogueBox> _dialogue_box_list = new Dictionary<uint, DialogueBox>();
	/// <summary>
	/// Next id to hand out; id 0 in addDialogue asks for one, so real ids start at 1.
	/// </summary>
	uint _dialogue_id = 1; // Auto Increment ID

	SpriteManager _sprite_manager;
	LayerManager _layer_manager;
	ParticlesManager _particle_manager;
	SceneManager _scene_manager;

	Tutorial _tutorial;

	public GameObject _dialogue_scene_saperator;

	public Dictionary<uint, DialogueBox> dialogue_box_list {
		get {
			return _dialogue_box_list;
		}
	}



	void Awake () {
		_dialogue_scene_saperator = GameObject.FindGameObjectWithTag("HIT_BLOCKER");

		_sprite_manager = GameObject.Find("GameGlobals").GetComponent<SpriteManager>();
		_particle_manager = GameObject.Find("GameGlobals").GetComponent<ParticlesManager>();
		_scene_manager = GameObject.Find("GameGlobals").GetComponent<SceneManager>();
		_tutorial = GameObject.Find("GameGlobals").GetComponent<Tutorial>();
	}

	public DialogueBox addDialogue (uint id) {
		GameObject go = (GameObject) Instantiate(_dialogue_box_prefab, new Vector3(GameConstants.WIDTH_OF_GAME / 2, -GameConstants.HEIGHT_OF_GAME / 2, 2000), _dialogue_box_prefab.transform.rotation);
		DialogueBox dialogue_box = go.GetComponent<DialogueBox>();
		uint id_val;
		// An explicit id moves the counter past it so that later automatic ids don't collide: with
		// the counter at 2, id 5 sets it to 6. A duplicate id makes Add throw after the object is
		// already instantiated.
		if (id != 0) {
			id_val = id;
			if (id_val >= _dialogue_id) {
				_dialogue_id = id_val + 1;
			}
		}
		else {
			id_val = _dialogue_id;
			_dialogue_id++;
		}
		dialogue_box.setDialogueID(id_val);
		dialogue_box._dialogue_name = "dialogue " + id_val.ToString();
		_dialogue_box_list.Add(id_val, dialogue_box);
		return dialogue_box;
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void removeDialogue (uint id) {
		// The id must exist or the indexer throws. The box's list is copied so the loop holds even
		// if removeSprite changes it.
		GameObject dialogue_object = _dialogue_box_list[id].gameObject;
		
		List<GameObject> go_list = new List<GameObject>();
		foreach (GameObject go in  _dialogue_box_list[id].sprite_list) {
			go_list.Add(go);
		}
		
		foreach (GameObject go in go_list) {
			_sprite_manager.removeSprite(go);
		}
		_dialogue_box_list.Remove(id);
		// A destroyed Unity object compares false, so an already destroyed box is skipped.
		if (dialogue_object) {
			DestroyObject(dialogue_object);
		}
	}

	public DialogueBox getDialogue (uint id) {
		// Throws for an unknown id, unlike the checked methods below.
		return _dialogue_box_list[id];
	}

	public void showDialogue (uint id) {
		if (_dialogue_box_list.ContainsKey(id)) {
			enableDisableDialogueSceneSapretor(true);
			_dialogue_box_list[id].showDialogue();
		}
	}

	public void closeDialogue (uint id) {
		if (_dialogue_box_list.ContainsKey(id)) {
			// The box closes before the separator call, so isAnyDialogueOpen no longer counts it.
			_dialogue_box_list[id].closeDialogue();
			enableDisableDialogueSceneSapretor(false);

			_particle_manager.removeRingOnNextItemToCollect();
			_particle_manager.removeParticleEffect();
			_particle_manager.removeFixObjectEffect();
		}
		// Runs even for an unknown id; closing dialogue 1 in the storeroom moves the tutorial on
		// to its next screen.
		if (_scene_manager.getCurrentSceneName() == "storeroom") {
			if (id == 1) {
				_tutorial.closeTutorialScreen("tut_closemini");
				_tutorial.showTutorialScreen("tut_pick");
			}
		}
	}

	public void closeAllDialogues () {
		foreach (DialogueBox dialogue_box in _dialogue_box_list.Values) {
			closeDialogue(dialogue_box.getDialogueID());
		}
		enableDisableDialogueSceneSapretor(false);
	}

	/// <summary>
	/// Showing is unconditional; hiding waits until no box is open.
	/// </summary>
	public void enableDisableDialogueSceneSapretor (bool status) {
		if (_dialogue_scene_saperator != null) {
			if (!status) {
				if (!isAnyDialogueOpen()) {
					_dialogue_scene_saperator.renderer.enabled = status;
				}
			} else {
				_dialogue_scene_saperator.renderer.enabled = status;
			}
		}
	}
	/// <summary>
	/// Hides without checking for open boxes; used once all boxes are gone.
	/// </summary>
	private void DisableDialogueSceneSapretor () {
		if (_dialogue_scene_saperator != null) {
			_dialogue_scene_saperator.renderer.enabled = false;
		}
	}

	public void deActivateObjectsNotInDialogueBox (DialogueBox dialogue_box) {
		// Each child transform is expected to have a renderer.
		foreach (GameObject go in _sprite_manager.getSpriteList().Values) {
			if (!dialogue_box.sprite_list.Contains(go)) {
				go.renderer.enabled = false;
				foreach(Transform child in go.transform) {
					child.renderer.enabled = false;
				}
			}
			else {
				go.renderer.enabled = true;
				foreach(Transform child in go.transform) {
					child.renderer.enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Shows sprites outside any dialogue box and hides those inside one. Each sprite is shown
	/// first, so with no boxes left every sprite is shown; the loop breaks at the first box that
	/// holds the sprite.
	/// </summary>
	public void activateObjectsNotInDialogueBox () {
		foreach (GameObject go in _sprite_manager.getSpriteList().Values) {
			go.renderer.enabled = true;
			foreach(Transform child in go.transform) {
				child.renderer.enabled = true;
			}
			foreach (DialogueBox dialogue_box in dialogue_box_list.Values) {
				if (dialogue_box.sprite_list.Contains(go)) {
					go.renderer.enabled = false;
					foreach(Transform child in go.transform) {
						child.renderer.enabled = false;
					}
					break;
				}
				else {
					go.renderer.enabled = true;
					foreach(Transform child in go.transform) {
						child.renderer.enabled = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the first box holding the object, or null.
	/// </summary>
	public DialogueBox isInDialogueBox (GameObject game_object) {
		foreach (DialogueBox dialogue_box in _dialogue_box_list.Values) {
			if (dialogue_box.sprite_list.Contains(game_object)) {
				return dialogue_box;
			}
		}
		return null;
	}

	public bool isAnyDialogueOpen () {
		foreach (DialogueBox dialog_box in _dialogue_box_list.Values) {
			if (dialog_box.isDialogueOpen()) {
				return true;
			}
		}
		return false;
	}

	public bool isDialogueOpen (uint id) {
		if (_dialogue_box_list.ContainsKey(id) && _dialogue_box_list[id].isDialogueOpen()) {
			return true;
		}
		return false;
	}

	public void removeObjectFromDialogueBoxes (GameObject game_object) {
		foreach (DialogueBox dialogue_box in _dialogue_box_list.Values) {
			if (dialogue_box.sprite_list.Contains(game_object)) {
				dialogue_box.sprite_list.Remove(game_object);
			}
		}
	}

	public void clearDialogueManager () {
		// The values are copied because removeDialogue removes from the dictionary during the
		// loop. The id counter is left as it is.
		List<DialogueBox> dialogue_box_list = new List<DialogueBox>();
		foreach (DialogueBox dialogue_box in _dialogue_box_list.Values) {
			dialogue_box_list.Add(dialogue_box);
		}
		foreach (DialogueBox dialogue_box in dialogue_box_list) {
			removeDialogue(dialogue_box.getDialogueID());
		}
		_dialogue_box_list.Clear();
		// The local list hides the property's name, so this clears through the property, which
		// returns the same dictionary.
		this.dialogue_box_list.Clear();
		DisableDialogueSceneSapretor();
	}

	public void setDialogueDepth (uint id) {
		DialogueBox current_dialogue_box;
		// Unknown ids are ignored here and in the next method.
		if(_dialogue_box_list.ContainsKey(id)) {
			current_dialogue_box = _dialogue_box_list[id];
		}
		else {
			current_dialogue_box = null;
		}
		if (current_dialogue_box != null) {
			current_dialogue_box.setDialogueDepth();
		}
	}

	public void chanageDepthOfTheDialogueBgHitToLowest (uint id) {
		DialogueBox current_dialogue_box;
		if(_dialogue_box_list.ContainsKey(id)) {
			current_dialogue_box = _dialogue_box_list[id];
		}
		else {
			current_dialogue_box = null;
		}
		if (current_dialogue_box != null) {
			current_dialogue_box.chanageDepthOfTheDialogueBgHitToLowest();
		}
	}

	public string getListOfOpenDialogues () {
		// Example: boxes 1 and 3 open gives "1,3"; none open gives an empty string. The order
		// follows dictionary enumeration.
		string res = string.Empty;
		foreach (DialogueBox dialogue_box in _dialogue_box_list.Values) {
			if (dialogue_box.isDialogueOpen()) {
				if (res == string.Empty) {
					res = dialogue_box.getDialogueID().ToString();
				}
				else {
					res += "," + dialogue_box.getDialogueID().ToString();
				}
			}
		}
		return res;
	}

	public void restoreDialogueState (List<uint> open_dialogues_list) {
		// Ids with no box are skipped by showDialogue.
		foreach (uint i in open_dialogues_list) {
			showDialogue(i);
		}
	}
}
