using System;
using System.Collections;
using UnityEngine;
using Assets.Scripts.Core;

/// <summary>
/// EventDispatcher is used to dispatch events to the listeners attached the target object. 
/// EventDispatcher is a component of any clickable/draggable/movable sprite object.
/// A Flash developer using the AS3 API will be easily comfortable using this component
/// as it uses a very similar design pattern as the EventDispatcher implementation in AS3.
/// </summary>
public class EventDispatcher : MonoBehaviour {
    GameObject _target;
    Hashtable _listeners;
	/// <summary>
	/// Called when the object is being constructed. This function
	/// simply initializes a Hashtable used to hold the event listeners.
	/// </summary>
	void Awake () {
		_listeners = new Hashtable();
        _target = gameObject;
	}

    /// <summary>
    /// Adds an event listener for a particular event type.
    /// </summary>
    /// <param name="type"> Type of event - click, mousedown, etc</param>
    /// <param name="listener"> A reference to the function to execute when the event is fired.</param>
    public void AddEventListener(string type, EventListenerDelegate listener)
    {
        // A missing type yields null, and null plus the listener is the listener alone. Adding the
        // same listener twice makes it run twice.
        EventListenerDelegate delegate_methods = _listeners[type] as EventListenerDelegate;
        delegate_methods += listener;
        _listeners[type] = delegate_methods;
    }
    /// <summary>
    /// Dispatches an event to all the listeners waiting to receive it.
    /// Each subclass of MonoBehaviour that is dispatching events
    /// should define a method like this, with the base class set to the 
    /// class name.
    /// </summary>
    /// <param name="evt">Event class that contains information about the event and who
    ///                                 dispatched it. It can contain other information as required.
    /// </param>
    public void DispatchEvent(BaseEvent evt)
    {
        EventListenerDelegate delegate_methods = _listeners[evt.type] as EventListenerDelegate;

        if (delegate_methods != null)
        {
            
            //make it user friendly , change the target to dispatcher of the event
            evt.currentTarget = _target;
            //now call each of the functions attached to this delegate
            try{
                delegate_methods(evt);
            } catch ( Exception e ) {
                // A listener that throws stops the remaining listeners. The rethrow keeps the
                // inner exception and adds the event type.
                throw new Exception("Error dispatching event " + evt.type + ": " + e.Message + " "+ e.StackTrace, e);
            }
        }
    }

    /// <summary>
    /// Remove all event listeners
    /// </summary>
    public void clearListeners()
    {
        _listeners.Clear();
    }
      /// <summary>
      /// Removes an event listener for a particular event type.
      /// </summary>
      /// <param name="type">Type of event to remove the listener for.</param>
      /// <param name="listener">Event handler function to remove from the list of listeners</param>

      public void removeEventListener(string type, EventListenerDelegate listener)
      {
            EventListenerDelegate delegate_methods = _listeners[type] as EventListenerDelegate;

            if (delegate_methods != null)
            {
                delegate_methods -= listener;
            }
            // Removing the last listener stores null, which DispatchEvent treats as no listeners.
            _listeners[type] = delegate_methods;
      }
}
