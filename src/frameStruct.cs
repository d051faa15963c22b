using UnityEngine;

/// <summary>
/// Holds one frame's position, rotation and scale as Vector3 values.
/// </summary>
public struct frameStruct
{
    public Vector3 _position;
    public Vector3 _rotation;
    public Vector3 _scale;
}
