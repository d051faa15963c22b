/*
 * Keeps a dictionary of Layer components keyed by layer number, and tracks a current layer and a
 * layer count. Each layer owns a range of draw depths taken from the DepthManager found in Awake.
 * Adding or removing a sprite shifts the depth ranges of every higher-numbered layer by one, and
 * swapping or deleting a layer renumbers the entries. The loops assume keys run without gaps from
 * the layer being changed up to _layer_count.
 */
using UnityEngine;
using System.Collections.Generic;

public class LayerManager : MonoBehaviour
{
    uint _current_layer_no;
    uint _layer_count;

    public GameObject _layer_prefab;

    DepthManager _depth_manager;

    Dictionary<uint, Layer> _layer_list = new Dictionary<uint, Layer>();

    void Awake()
    {
        // Must run before addLayer or swapLayer, which both use _depth_manager.
        _depth_manager = GameObject.Find("GameGlobals").GetComponent<DepthManager>();
    }

    public void addLayer(uint layer_no)
    {
        GameObject layer_obj = (GameObject)Instantiate(_layer_prefab);
        Layer layer = layer_obj.GetComponent<Layer>();
        // Two separate calls, so min and max come from two successive depths handed out by the
        // DepthManager.
        layer.setMinDepth(_depth_manager.getNextHighestDepth());
        layer.setMaxDepth(_depth_manager.getNextHighestDepth());
        layer.setLayerNo(layer_no);

        // Dictionary.Add throws if layer_no is already a key, so each number can be added once.
        // The new layer then becomes the current layer.
        _layer_list.Add(layer_no, layer);

        setCurrentLayer(layer_no);

        setLayerCount(_layer_count + 1);
    }

    public void changeCurrentLayer(uint depth)
    {
        // There is no break, so if several ranges contain depth, the last match in enumeration
        // order wins. If none match, the current layer is left as it was.
        foreach (KeyValuePair<uint, Layer> kv in _layer_list)
        {
            Layer layer = kv.Value;
            if (depth >= layer.getMinDepth() && depth <= layer.getMaxDepth())
            {
                setCurrentLayer(layer.getLayerNo());
            }
        }
    }

    public void swapLayer(uint min_layer, uint max_layer)
    {
        uint old_min_layer_depth = _layer_list[min_layer].getMinDepth();
        uint old_max_layer_depth = _layer_list[max_layer].getMaxDepth();

        uint count_min_layer_sprite = (uint)_layer_list[min_layer].getSprites().Count;
        uint count_max_layer_sprite = (uint)_layer_list[max_layer].getSprites().Count;

        _depth_manager.swapLayer(min_layer, max_layer,
                old_min_layer_depth, old_max_layer_depth,
                count_min_layer_sprite, count_max_layer_sprite);

        Layer tmp_layer = _layer_list[min_layer];

        // swap both
        _layer_list[min_layer] = _layer_list[max_layer];
        _layer_list[min_layer].setLayerNo(min_layer);
        _layer_list[min_layer].setMinDepth(old_min_layer_depth);
        // Example with adjacent layers: min layer at 10..12 with 3 sprites, max layer at 13..14
        // with 2 sprites. The layer moved down gets 10..11, and the other gets 12..14.
        _layer_list[min_layer].setMaxDepth(old_min_layer_depth + count_max_layer_sprite - 1);

        _layer_list[max_layer] = tmp_layer;
        _layer_list[max_layer].setLayerNo(max_layer);
        _layer_list[max_layer].setMinDepth(old_min_layer_depth + count_max_layer_sprite);
        _layer_list[max_layer].setMaxDepth(old_max_layer_depth);
    }

    public void addSpriteToLayer(GameObject game_object, uint layer)
    {
        // if layer no does not exist
        if (_layer_list.ContainsKey(layer) == false)
        {
            Debug.Log("layer " + layer + " is not present");
            return;
        }

        _layer_list[layer].addSprite(game_object);

        Sprite sprite = game_object.GetComponent<Sprite>();
        sprite.setLayerNoOfSprite(layer);

        // increase the min and max depth of the layers below
        for (uint i = layer + 1; i <= _layer_count; i++)
        {
            _layer_list[i].setMinDepth(_layer_list[i].getMinDepth() + 1);
            _layer_list[i].setMaxDepth(_layer_list[i].getMaxDepth() + 1);
        }
    }

    public void removeSpriteFromLayer(GameObject game_object)
    {
        // Removes from the current layer, not from the layer recorded on the sprite, so the caller
        // must select the right layer first.
        _layer_list[_current_layer_no].removeSprite(game_object);

        // decrease the min and max depth of the layers below
        for (uint i = _current_layer_no + 1; i <= _layer_count; i++)
        {
            _layer_list[i].setMinDepth(_layer_list[i].getMinDepth() - 1);
            _layer_list[i].setMaxDepth(_layer_list[i].getMaxDepth() - 1);
        }

        // An emptied layer is deleted only while more than one layer exists.
        if (_layer_list[_current_layer_no].getSprites().Count <= 0 && _layer_count > 1)
        {
            deleteLayer(_current_layer_no);
        }
    }

    void deleteLayer(uint layer_no)
    {
        Layer removed_layer = _layer_list[layer_no];

        // shift all layers up
        for (uint i = layer_no; i < _layer_count; i++)
        {
            _layer_list[i] = _layer_list[i + 1];
            _layer_list[i].setLayerNo(i);
        }

        Destroy(removed_layer.gameObject);
        _layer_list.Remove(_layer_count);
        setLayerCount(_layer_count - 1);

        setCurrentLayer(_layer_count);
    }

    public Layer getLayer(uint layer_no)
    {
        return _layer_list[layer_no];
    }

    public uint getCurrentLayerNo()
    {
        return _current_layer_no;
    }
    public void setCurrentLayer(uint layer_no)
    {
        _current_layer_no = layer_no;
    }

    public uint getLayerCount() { return _layer_count; }
    public void setLayerCount(uint layer_count) { _layer_count = layer_count; }

    public Dictionary<uint, Layer> getLayerList() { return _layer_list; }

    public void highlightSelectedLayer()
    {
        Layer layer = _layer_list[_current_layer_no];

        foreach (GameObject sprite in layer.getSprites())
        {
            // Unity's equality check also treats destroyed objects as null, so those are skipped.
            if (sprite != null)
            {
                sprite.renderer.material.color = Color.white;
            }
        }
    }

    public void deHighlightSelectedLayer()
    {
        Layer layer = _layer_list[_current_layer_no];

        foreach (GameObject sprite in layer.getSprites())
        {
            if (sprite != null)
            {
                sprite.renderer.material.color = Color.gray;
            }
        }
    }

    public void updateLockStatusOfLayers()
    {
        // Reapplies each layer's stored flag through lockLayer or unlockLayer.
        foreach (Layer layer in _layer_list.Values)
        {
            if (layer._is_locked)
            {
                layer.lockLayer();
            }
            else
            {
                layer.unlockLayer();
            }
        }
    }

    public void updateVisibilityStatusOfLayers()
    {
        foreach (Layer layer in _layer_list.Values)
        {
            if (layer._is_visible)
            {
                layer.showLayer();
            }
            else
            {
                layer.hideLayer();
            }
        }
    }

    public bool isLastLayerEmpty()
    {
        // Reads the layer keyed by _layer_count, so with a count of 0 it looks up key 0.
        if (_layer_list[_layer_count].getSprites().Count <= 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
