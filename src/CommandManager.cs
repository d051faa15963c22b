/*
 * Queues commands built from event responses and runs them through one EventResponseExecutor. A
 * run snapshots the queue, empties it, executes every command, and puts back each command reported
 * incomplete, which now holds only its unfinished part, so a later run retries just that
 * remainder. A command is not queued when one with the same id and action text is already there.
 * If executeCommandList is called while a run is in progress, the new commands are only queued and
 * a flag makes the running pass repeat itself once it ends.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.Engine;
using System.Collections.Generic;

public class CommandManager : MonoBehaviour
{
    private Queue _command_queue = new Queue();
    private EventResponseExecutor _event_response_executor;
    private bool _is_command_executing = false;
    private bool _is_command_execution_failed = false;
    private void Start()
    {
        _event_response_executor = new EventResponseExecutor();
    }

    public void executeCommandList(List<ResponseObject> response_list, GameObject command_dispatcher)
    {
		foreach (ResponseObject response in response_list)
        {
            if (response.action != null)
            {
                Command command = new Command(response.id, response.action, false, command_dispatcher);
                if (!isCommandExist(command, _command_queue))
                {
                    _command_queue.Enqueue(command);
                }
            }
        }
        if (!_is_command_executing)
        {
			executeCommand();
        }
        else
        {
            _is_command_execution_failed = true;
        }
    }

    public void executeCommand()
    {
        _is_command_executing = true;
        Queue pending_queue = new Queue();
        // The snapshot is taken before clearing, so commands queued by nested calls during the
        // loop land in the emptied live queue and are not walked in this pass.
        Queue queue_clone = new Queue(_command_queue);
        clearCommandQueue();
        foreach (Command command in queue_clone)
        {
            Command returned_command = _event_response_executor.executeCommand(command);
            if (!returned_command.getIsComplete() && !isCommandExist(returned_command, pending_queue))
            {
                pending_queue.Enqueue(returned_command);
            }
        }
        // Remainders are appended after anything queued during the loop.
        addPendingCommand(pending_queue);
        _is_command_executing = false;
        // The flag is cleared before recursing, so one rerun covers every nested request made
        // during this pass; a request made during the rerun sets it again.
        if (_is_command_execution_failed)
        {
            _is_command_execution_failed = false;
            executeCommand();
        }
    }
    private void clearCommandQueue()
    {
        _command_queue.Clear();
    }

    private void addPendingCommand(Queue queue)
    {
        foreach (Command command in queue)
        {
            _command_queue.Enqueue(command);
        }
    }

    public void setCommandQueue(Queue queue)
    {
        _command_queue = queue;
    }

    public Queue getCommandQueue()
    {
        return _command_queue;
    }

    public void clearCommandManager()
    {
        clearCommandQueue();
    }

    private bool isCommandExist(Command command_to_add, Queue command_queue)
    {
        foreach (Command command in command_queue)
        {
            if (command.getCommandId() == command_to_add.getCommandId() && command.getAction() == command_to_add.getAction())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Queues without starting a run; these commands wait for the next executeCommand call.
    /// </summary>
    public void addCommands(List<ResponseObject> response_list, GameObject command_dispatcher)
    {
        foreach (ResponseObject response in response_list)
        {
            if (response.action != null)
            {
                Command command = new Command(response.id, response.action, false, command_dispatcher);
                if (!isCommandExist(command, _command_queue))
                {
                    _command_queue.Enqueue(command);
                }
            }
        }
    }
}
