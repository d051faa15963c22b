/// <summary>
/// Pairs a response id with an action string.
/// </summary>
public struct CommandStrcut
{
    public GameConstants.RESPONSE_ID _id;
    public string _action;
}
