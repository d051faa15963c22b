/*
 * Describes a scene object by its position, rotation, depth, layer, visibility, and its animation
 * and loop flags.
 */
using UnityEngine;

public struct SceneObject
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
	public uint _layer;
}
