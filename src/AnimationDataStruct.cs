/*
 * Holds a base sprite id together with a list of per-frame transforms, one frameStruct per frame.
 */
using UnityEngine;
using System.Collections.Generic;

public struct AnimationDataStruct
{
    public uint _base_sprite_id;
    public List<frameStruct> _frame_list_data;
}
