/*
 * Carries one queued response between CommandManager and EventResponseExecutor: the response id,
 * its comma-separated action text, a completion flag and the GameObject that dispatched it. The
 * executor overwrites the action with whatever part it could not carry out yet.
 */
using UnityEngine;
using Assets.Scripts.Engine;

public class Command
{
    private bool _is_completed;
    private GameConstants.RESPONSE_ID _id;
    private string _action;
    private GameObject _command_dispatcher;
    public Command(GameConstants.RESPONSE_ID id, string action, bool is_complete, GameObject command_dispatcher)
    {
        _id = id;
        _action = action;
        _is_completed = is_complete;
        _command_dispatcher = command_dispatcher;
    }

    public GameConstants.RESPONSE_ID getCommandId()
    {
        return _id;
    }

    public string getAction()
    {
        return _action;
    }

    /// <summary>
    /// Receives the leftover action text; null means nothing is left to do.
    /// </summary>
    public void setAction(string action)
    {
        _action = action;
    }

    public bool getIsComplete()
    {
        return _is_completed;
    }

    public void setIsComplete(bool is_complete)
    {
        _is_completed = is_complete;
    }

    public GameObject getCommandDispatcher()
    {
        return _command_dispatcher;
    }
}
