/*
 * Holds a SpriteManager field and an int-keyed object map; createHiddenObject has an empty body.
 */
using UnityEngine;
using System.Collections.Generic;

public class HiddenObjectManager : MonoBehaviour {

	SpriteManager _sprite_manager;
	Dictionary<int, GameObject> _hidden_object_list = new Dictionary<int, GameObject>();
	void createHiddenObject () {
	}
}
