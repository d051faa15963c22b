/*
 * Identifies a looping animation by its id and label.
 */
using UnityEngine;

public struct LoopingAnimationStruct
{
	public uint _anim_id;
	public string _anim_label;
}
