/// <summary>
/// Links the name of a looping sound to the id of the sound player that plays it.
/// </summary>
public struct LoopingSoundListStruct
{
    public string sound_name;
    public uint _sound_player_id;
}
