/*
 * Describes a hidden object in a scene, with its position, rotation, depth, layer, visibility,
 * animation and loop flags, state string, linked inventory item name, and the responses it runs
 * for each event id.
 */
using UnityEngine;
using System.Collections.Generic;

public struct HiddenObjectStruct
{
	public uint _id;
	public string _name;
    public uint _display_name_id;
	public Vector2 _position;
	public uint _depth;
	public Vector3 _rotation;
	public bool _is_animated;
	public bool _loop_animation;
	public bool _is_visible;
	public string _ho_state;
	public uint _layer;
    public string _inventory_item_name;
    public Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> _event_response_list;
}
