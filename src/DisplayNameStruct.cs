/// <summary>
/// Maps a numeric id to a display name string.
/// </summary>
public struct DisplayNameStruct
{
    public uint _id;
    public string _display_name;
}
