/// <summary>
/// Maps an id to voice-over text.
/// </summary>
public struct VoiceOverTextStruct
{
    public uint id;
    public string _voice_over_text;
}
