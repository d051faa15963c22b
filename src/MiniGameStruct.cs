/*
 * Describes a minigame by its id and name, together with the responses it runs for each event id.
 */
using System.Collections.Generic;

public struct MiniGameStruct
{
    public uint _id;
    public string _name;
    public Dictionary<GameConstants.EVENT_ID, List<ResponseObject>> _event_response_list;
}
