/// <summary>
/// Holds an object's id, name, depth and visibility.
/// </summary>
public struct ObjectStruct
{
    public uint _id;
    public string _name;
    public uint _depth;
    public bool _is_visible;
}
