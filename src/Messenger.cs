/*
 * Keeps one combined delegate per event name in a static table shared by the plain and generic
 * front ends. Adding combines the handler into the name's entry, and removing drops the entry when
 * its last handler goes. Broadcasting fetches the entry and casts it to the callback type the
 * caller expects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Event hub by event name. Listeners of one name share one delegate type, so an event is always
/// broadcast with the arguments it was registered with.
/// </summary>
public static class Messenger
{
	private static Dictionary<string, Delegate> s_EventTable = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Callback handler)
	{
		AddHandler(eventType, handler);
	}

	public static void RemoveListener(string eventType, Callback handler)
	{
		RemoveHandler(eventType, handler);
	}

	public static void Broadcast(string eventType, MessengerMode mode = MessengerMode.REQUIRE_LISTENER)
	{
		Callback callback = GetHandler(eventType, mode) as Callback;
		if (callback != null)
		{
			callback();
		}
	}

	public static void AddHandler(string eventType, Delegate handler)
	{
		Delegate current = null;
		s_EventTable.TryGetValue(eventType, out current);
		// Delegate.Combine throws if the new handler's type differs from the one already stored
		// under this name; when nothing is stored yet, the result is just the handler.
		s_EventTable[eventType] = Delegate.Combine(current, handler);
	}

	public static void RemoveHandler(string eventType, Delegate handler)
	{
		Delegate current = null;
		if (s_EventTable.TryGetValue(eventType, out current))
		{
			current = Delegate.Remove(current, handler);
			// The entry is removed once empty, so a later GetHandler finds no name and can warn.
			if (current == null)
			{
				s_EventTable.Remove(eventType);
			}
			else
			{
				s_EventTable[eventType] = current;
			}
		}
	}

	public static Delegate GetHandler(string eventType, MessengerMode mode)
	{
		Delegate handler = null;
		// With any mode other than REQUIRE_LISTENER, a missing name returns null silently.
		if (!s_EventTable.TryGetValue(eventType, out handler) && mode == MessengerMode.REQUIRE_LISTENER)
		{
			Debug.LogWarning("Messenger: nobody listens to " + eventType);
		}
		return handler;
	}
}

public static class Messenger<T>
{
	public static void AddListener(string eventType, Callback<T> handler)
	{
		Messenger.AddHandler(eventType, handler);
	}

	public static void RemoveListener(string eventType, Callback<T> handler)
	{
		Messenger.RemoveHandler(eventType, handler);
	}

	public static void Broadcast(string eventType, T arg, MessengerMode mode = MessengerMode.REQUIRE_LISTENER)
	{
		// If the stored delegate has another type, the cast gives null and nothing is called, with
		// no warning.
		Callback<T> callback = Messenger.GetHandler(eventType, mode) as Callback<T>;
		if (callback != null)
		{
			callback(arg);
		}
	}
}
