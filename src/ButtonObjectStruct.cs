/*
 * Describes a button placed in a scene, with ids for its display name and tooltip text, its
 * position, base position, rotation, base scale, depth, layer, visibility and state string, and
 * the responses it runs for each event id.
 */
using UnityEngine;
using System.Collections.Generic;

public struct ButtonObjectStruct
{
	public uint _id;
	public string _name;
    public uint _display_name_id;
    public uint _tool_tip_msg_id;
	public Vector2 _position;
	public uint _depth;
	public Vector2 _base_position;
	public Vector3 _rotation;
	public Vector3 _button_base_scale;
	public bool _is_visible;
	public string _ho_state;
	public uint _layer;
    public Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> _event_response_list;
}
