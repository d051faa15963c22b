/*
 * Holds lists of the ids of open dialogues, of playing videos, and the ids kept in _showing_vos.
 */
using System.Collections.Generic;

public struct SceneState
{
    public List<uint> _dialogues_open;
    public List<uint> _playing_videos;
    public List<uint> _showing_vos;
}
