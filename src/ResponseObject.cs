/*
 * Describes one response by its response id, a time value and an action string.
 */
using UnityEngine;

public struct ResponseObject
{
    public GameConstants.RESPONSE_ID id;
    public uint time;
    public string action;
}
