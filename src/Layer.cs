using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One editor layer, made from LayerManager's _layer_prefab: a number, the depth range its sprites
/// occupy (one depth per sprite, min to min + count - 1; an empty layer spans min alone), and lock
/// and visibility switches applied to its sprites.
/// </summary>
public class Layer : MonoBehaviour
{
	public bool _is_locked = false;
	public bool _is_visible = true;

	uint _layer_no;
	uint _min_depth;
	uint _max_depth;
	List<GameObject> _sprites = new List<GameObject>();

	void Awake()
	{
		// A fresh list for each instance, so clones of the prefab never share one.
		_sprites = new List<GameObject>();
	}

	public void setLayerNo(uint layer_no) { _layer_no = layer_no; }
	public uint getLayerNo() { return _layer_no; }

	public void setMinDepth(uint min_depth) { _min_depth = min_depth; }
	public uint getMinDepth() { return _min_depth; }

	public void setMaxDepth(uint max_depth) { _max_depth = max_depth; }
	public uint getMaxDepth() { return _max_depth; }

	public List<GameObject> getSprites() { return _sprites; }

	/// <summary>
	/// The layer's range grows to cover the new sprite; LayerManager moves the layers after it.
	/// </summary>
	public void addSprite(GameObject sprite)
	{
		if (!_sprites.Contains(sprite))
		{
			_sprites.Add(sprite);
		}
		updateMaxDepth();
	}

	public void removeSprite(GameObject sprite)
	{
		_sprites.Remove(sprite);
		updateMaxDepth();
	}

	void updateMaxDepth()
	{
		_max_depth = _min_depth + (uint)Mathf.Max(_sprites.Count, 1) - 1;
	}

	/// <summary>
	/// Locked sprites cannot be moved or rotated in the editor (MoveObjects reads Sprite._is_locked).
	/// </summary>
	public void lockLayer()
	{
		setLockOfSprites(true);
	}

	public void unlockLayer()
	{
		setLockOfSprites(false);
	}

	void setLockOfSprites(bool is_locked)
	{
		foreach (GameObject sprite in _sprites)
		{
			if (sprite != null && sprite.GetComponent<Sprite>() != null)
			{
				sprite.GetComponent<Sprite>()._is_locked = is_locked;
			}
		}
	}

	/// <summary>
	/// Hiding only turns the renderers off; each sprite's own _is_visible, which is saved with the
	/// scene, is kept and restored by showLayer.
	/// </summary>
	public void hideLayer()
	{
		foreach (GameObject sprite in _sprites)
		{
			if (sprite != null)
			{
				sprite.renderer.enabled = false;
			}
		}
	}

	public void showLayer()
	{
		foreach (GameObject sprite in _sprites)
		{
			if (sprite != null)
			{
				Sprite sprite_script = sprite.GetComponent<Sprite>();
				sprite.renderer.enabled = (sprite_script == null) || sprite_script._is_visible;
			}
		}
	}
}
