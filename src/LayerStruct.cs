/// <summary>
/// Describes a numbered layer with minimum and maximum depth bounds and a locked flag.
/// </summary>
public struct LayerStruct
{
    public uint _layer_no;
    public uint _min_depth;
    public uint _max_depth;
    public bool _is_locked;
}
