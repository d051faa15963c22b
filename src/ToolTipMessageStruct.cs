/// <summary>
/// Maps an id to tooltip message text.
/// </summary>
public struct ToolTipMessageStruct
{
    public uint _id;
    public string _tol_tip_msg;
}
