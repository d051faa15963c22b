/// <summary>
/// Maps a numeric id to a scene name.
/// </summary>
public struct SceneNameStruct
{
    public uint _id;
    public string _scene_name;
}
