/*
 * Describes a movie object in a scene, with its position, rotation, depth, layer, visibility,
 * movie and loop flags, state string, and the responses it runs for each event id.
 */
using System.Collections.Generic;
using UnityEngine;

public struct MovieObjectStruct
{
	public uint _id;
	public string _name;
    public uint _display_name_id;
	public Vector2 _position;
	public uint _depth;
	public Vector3 _rotation;
	public bool _is_mov;
	public bool _loop_movie;
	public bool _is_visible;
	public string _ho_state;
	public uint _layer;
    public Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> _event_response_list;
}
