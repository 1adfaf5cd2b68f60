/*
 * Keeps one combined delegate per event name. Adding merges a listener in, and removing takes it
 * out and drops the name once none remain. Notify fetches the delegate as the exact Action type
 * its arguments imply and invokes it, so listener and notify signatures must agree.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Named events with no, one or two arguments. Notify calls the listeners present when it starts,
/// so a listener may remove itself or others meanwhile.
/// </summary>
public static class EventDispatcher
{
    private static Dictionary<string, Delegate> m_listeners = new Dictionary<string, Delegate>();

    private static void Add(string eventName, Delegate listener)
    {
        Delegate old;
        m_listeners.TryGetValue(eventName, out old);
        // Combining with a null old delegate gives the listener alone. Combining delegates of
        // different types throws, so the first listener fixes the event's type.
        m_listeners[eventName] = Delegate.Combine(old, listener);
    }

    private static void Remove(string eventName, Delegate listener)
    {
        Delegate old;
        if (m_listeners.TryGetValue(eventName, out old))
        {
            Delegate rest = Delegate.Remove(old, listener);
            if (rest == null)
            {
                // Dropping the empty entry lets a later listener of another type take the name.
                m_listeners.Remove(eventName);
            }
            else
            {
                m_listeners[eventName] = rest;
            }
        }
    }

    private static T Get<T>(string eventName) where T : Delegate
    {
        Delegate listener;
        m_listeners.TryGetValue(eventName, out listener);
        // A stored delegate of another type gives null here, and the notify does nothing. For
        // example, Notify<int> reaches no Action<long> listener.
        return listener as T;
    }

    public static void AddListener(string eventName, Action listener)
    {
        Add(eventName, listener);
    }

    public static void AddListener<T>(string eventName, Action<T> listener)
    {
        Add(eventName, listener);
    }

    public static void AddListener<T1, T2>(string eventName, Action<T1, T2> listener)
    {
        Add(eventName, listener);
    }

    public static void RemoveListener(string eventName, Action listener)
    {
        Remove(eventName, listener);
    }

    public static void RemoveListener<T>(string eventName, Action<T> listener)
    {
        Remove(eventName, listener);
    }

    public static void RemoveListener<T1, T2>(string eventName, Action<T1, T2> listener)
    {
        Remove(eventName, listener);
    }

    public static void Notify(string eventName)
    {
        Get<Action>(eventName)?.Invoke();
    }

    public static void Notify<T>(string eventName, T arg)
    {
        Get<Action<T>>(eventName)?.Invoke(arg);
    }

    public static void Notify<T1, T2>(string eventName, T1 arg1, T2 arg2)
    {
        Get<Action<T1, T2>>(eventName)?.Invoke(arg1, arg2);
    }
}
