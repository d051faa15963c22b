/*
 * Maps each depth number to one sprite object and keeps a count of depths in use, which is also
 * the top depth while depths from 1 upward are filled without gaps. addSprite either inserts at a
 * depth and shifts the sprites above it up (force) or finds the nearest free depth at or above the
 * request. removeSprite deletes an entry, lowers the count and compacts the rest with
 * reArrangeSprites. Moved sprites are told their new depth through their Sprite component, so
 * dictionary keys and each sprite's own depth stay in step.
 */
using UnityEngine;
using System.Collections.Generic;

public class DepthManager : MonoBehaviour {
	/// <summary>
	/// Top depth in use; 0 when empty, so the first sprite goes to depth 1.
	/// </summary>
	uint _depth_count = 0;
	public Dictionary<uint, GameObject> _sprite_list;

	public Dictionary<uint, GameObject> sprite_list {
		get {
			return _sprite_list;
		}
	}
	void Awake () {
		// Created here, so every other call must come after Awake.
		_sprite_list = new Dictionary<uint, GameObject>();
	}

	public GameObject getSpriteAtDepth (uint depth) {
		// Stays null for a depth with no sprite.
		GameObject res = null;
		if (_sprite_list.ContainsKey(depth)) {
			res = _sprite_list[depth];
		}
		return res;
	}
	public uint addSprite (GameObject game_object, uint depth, bool force = false) {
		uint desired_depth;
		// With force, the count grows first and the sprites from the request upward move one step.
		// Example: depths 1 to 3 filled, request 2: the count becomes 4, depth 4 gets the old 3,
		// depth 3 gets the old 2, and the new object takes 2. A request at or above the new count
		// simply goes on top.
		if (force) {
			increaseDepth();
			desired_depth = _depth_count;
			// Shifting starts from the top so no sprite is overwritten before it moves. Each moved
			// Sprite takes its new depth number.
			if (depth < _depth_count) {
				for (uint i = _depth_count; i > depth; i--) {
					_sprite_list[i] = _sprite_list[i - 1];
					_sprite_list[i].GetComponent<Sprite>().changeDepth(i);
				}
				desired_depth = depth;
			}
			if (_sprite_list.ContainsKey(desired_depth)) {
				_sprite_list[desired_depth] = game_object;
			}
			else {
				_sprite_list.Add(desired_depth, game_object);
			}
		}
		else {
			// Without force, a request past the top takes a new top depth; otherwise the request
			// stands and, if taken, the next depth is tried. Example: count 3, request 2 with 2
			// and 3 taken: it tries 3, then 4, which is past the top, so the count becomes 4 and
			// the object lands at 4.
			if (depth > _depth_count) {
				increaseDepth();
				desired_depth = _depth_count;
			}
			else {
				desired_depth = depth;
			}

			desired_depth = (uint)Mathf.Clamp(desired_depth, Config.MIN_DEPTH_TO_ALLOCATE, Config.MAX_DEPTH_TO_ALLOCATE);
			if (_sprite_list.ContainsKey(desired_depth)) {
				// At the ceiling nothing is stored, yet the clamped depth is still returned.
				if (desired_depth >= Config.MAX_DEPTH_TO_ALLOCATE) {
					Debug.Log ("ERROR: Oops all depths are full. Please handle this problem and write better software!!!");
				}
				else {
					desired_depth++;
					// The caller gets the depth finally used.
					desired_depth = addSprite(game_object, desired_depth, force);
				}
			}
			else {
				_sprite_list.Add(desired_depth, game_object);
			}
		}
		return desired_depth;
	}

	public void removeSprite (GameObject game_object) {
		// Only objects with a Sprite component whose recorded depth is a key are removed; others
		// are ignored.
		Sprite sprite = game_object.GetComponent<Sprite>();
		if (sprite) {
			uint sprite_depth = sprite.getDepth();
			if (_sprite_list.ContainsKey(sprite_depth)) {
				_sprite_list.Remove(sprite_depth);

				decreaseDepth();

				reArrangeSprites(sprite_depth);
			}
		}
	}

	/// <summary>
	/// Both depths must hold sprites, or the indexer throws.
	/// </summary>
	public void swapDepth (uint depth1, uint depth2) {
		_sprite_list[depth1].GetComponent<Sprite>().changeDepth(depth2);
		_sprite_list[depth2].GetComponent<Sprite>().changeDepth(depth1);

		GameObject tmp = sprite_list[depth1];
		_sprite_list[depth1] = _sprite_list[depth2];
		_sprite_list[depth2] = tmp;
	}

	public void swapLayer (uint min_layer, uint max_layer, uint min_depth, uint max_depth, uint _sprite_count_in_min_layer, uint _sprite_count_in_max_layer) {
		// The snapshot keeps the reads apart from the writes below. The lower layer's sprites are
		// expected at min_depth onward, followed directly by the upper layer's, ending at
		// max_depth. Example: min_depth 5, two sprites below and three above, max_depth 9: depths
		// 5 to 7 take the old 7 to 9 and get min_layer, and 8 and 9 take the old 5 and 6 and get
		// max_layer.
		Dictionary<uint, GameObject> _sprite_list_copy = new Dictionary<uint, GameObject>(_sprite_list);
		for (uint i = min_depth; i < min_depth + _sprite_count_in_max_layer; i++) {
			_sprite_list[i] = _sprite_list_copy[i + _sprite_count_in_min_layer];
			_sprite_list[i].GetComponent<Sprite>().changeDepth(i);
			_sprite_list[i].GetComponent<Sprite>().setLayerNoOfSprite(min_layer);
		}

		for (uint i = min_depth + _sprite_count_in_max_layer; i <= max_depth; i++) {
			_sprite_list[i] = _sprite_list_copy[i - _sprite_count_in_max_layer];
			_sprite_list[i].GetComponent<Sprite>().changeDepth(i);
			_sprite_list[i].GetComponent<Sprite>().setLayerNoOfSprite(max_layer);
		}
	}


	public void reArrangeSprites (uint depth) {
		// Recounts from zero while walking depths 1 up to below the ceiling; empty_depth is the
		// last missing depth seen. Example after removing 3 from 1, 2, 4, 5: the sprite at 4 loses
		// its key and is set to depth 3, then the one at 5 is set to 4, and the count ends at 4.
		_depth_count = 0;

		uint empty_depth = 1;
		for (uint i = 1; i < Config.MAX_DEPTH_TO_ALLOCATE; i++) {
			if (!_sprite_list.ContainsKey(i)) {
				empty_depth = i;
				continue;
			}
			else {
				increaseDepth();
				GameObject go = _sprite_list[i];
				Sprite sprite = go.GetComponent<Sprite>();
				uint current_depth = sprite.getDepth();
				if (current_depth > empty_depth) {
					_sprite_list.Remove(current_depth);
					sprite.setDepth(empty_depth);
				}
				// The next gap is just above where this sprite now sits.
				empty_depth = sprite.getDepth() + 1;
			}
		}
	}

	public void increaseDepth () {
		_depth_count++;
	}
	
	private void decreaseDepth () {
		_depth_count--;
	}
	
	public uint getHighestDepth () {
		return _depth_count;
	}
	
	public uint getNextHighestDepth () {
		return (_depth_count + 1);
	}

	public void clearDepthManager () {
		// The values are copied first because removeSprite changes the dictionary, which would
		// break enumerating it directly. The final Clear and reset also drop entries that
		// removeSprite skipped.
		List<GameObject> go_list = new List<GameObject>();
		foreach (GameObject go in _sprite_list.Values) {
			go_list.Add(go);
		}
		foreach (GameObject go in go_list) {
			removeSprite(go);
		}
		_sprite_list.Clear();
		_depth_count = 0;
	}
}
