using System;
using System.Collections.Generic;

/// <summary>
/// Global events by name. A listener takes either nothing or the object the event was raised with;
/// raising an event calls its listeners in the order they were added.
/// </summary>
public static class EventAgregator
{
    static readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

    public static void AddListener(string eventName, Action handler)
    {
        Add(eventName, handler);
    }

    public static void AddListener(string eventName, Action<object> handler)
    {
        Add(eventName, handler);
    }

    public static void RemoveListener(string eventName, Action handler)
    {
        Remove(eventName, handler);
    }

    public static void RemoveListener(string eventName, Action<object> handler)
    {
        Remove(eventName, handler);
    }

    public static void Invoke(string eventName)
    {
        Invoke(eventName, null);
    }

    public static void Invoke(string eventName, object payload)
    {
        List<Delegate> list;
        if (!listeners.TryGetValue(eventName, out list))
            return;
        // A listener may add or remove listeners while the event runs.
        foreach (Delegate d in list.ToArray())
        {
            if (d is Action)
                ((Action)d)();
            else
                ((Action<object>)d)(payload);
        }
    }

    static void Add(string eventName, Delegate handler)
    {
        List<Delegate> list;
        if (!listeners.TryGetValue(eventName, out list))
        {
            list = new List<Delegate>();
            listeners[eventName] = list;
        }
        list.Add(handler);
    }

    static void Remove(string eventName, Delegate handler)
    {
        List<Delegate> list;
        if (listeners.TryGetValue(eventName, out list))
        {
            int i = list.LastIndexOf(handler);
            if (i >= 0)
                list.RemoveAt(i);
        }
    }
}
