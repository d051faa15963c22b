/// <summary>
/// Pairs a hint id with its hint text.
/// </summary>
public struct HintStruct
{
    public uint _id;
    public string _hint;
}
