/*
 * Declares the callback signature that event listeners implement; each call receives a single
 * BaseEvent.
 */
namespace Assets.Scripts.Core
{
	public delegate void EventListenerDelegate(BaseEvent evt);
}
