using System;
using System.Collections.Generic;

/// <summary>
/// The event hub: handlers subscribe to an event id, and SendEvent calls every handler of the
/// event's id, in the order they subscribed.
/// </summary>
public class GameEngine : ScriptableSingleton<GameEngine>
{
	private readonly Dictionary<int, List<Func<IEvent, bool>>> handlers = new Dictionary<int, List<Func<IEvent, bool>>>();

	public void Subscribe(int id, Func<IEvent, bool> handler)
	{
		if (!handlers.ContainsKey(id))
		{
			handlers[id] = new List<Func<IEvent, bool>>();
		}
		handlers[id].Add(handler);
	}

	public void Unsubscribe(int id, Func<IEvent, bool> handler)
	{
		if (handlers.ContainsKey(id))
		{
			handlers[id].Remove(handler);
		}
	}

	public void SendEvent(IEvent evt)
	{
		if (handlers.ContainsKey(evt.Id))
		{
			// A handler may subscribe or unsubscribe while the event goes round.
			foreach (Func<IEvent, bool> handler in handlers[evt.Id].ToArray())
			{
				handler(evt);
			}
		}
	}
}
