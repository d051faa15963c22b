/*
 * Maps each event id to a sound string; because it is a Dictionary, each event holds at most one
 * sound.
 */
using System.Collections.Generic;

public struct EventSoundStruct
{
    public Dictionary<GameConstants.EVENT_ID, string> _event_sound_list;
}
