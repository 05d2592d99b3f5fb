using System;
using System.Collections.Generic;

/// <summary>
/// The trigger bus: listeners by int id (EventNameList), called in the order they were added,
/// before InvokeTrigger returns.
/// </summary>
public class EventDispatcher
{
    private static EventDispatcher s_instance;

    public static EventDispatcher Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new EventDispatcher();
            }
            return s_instance;
        }
    }

    private Dictionary<int, List<Action<object>>> m_listeners = new Dictionary<int, List<Action<object>>>();

    // Elements add their listeners again each time the pool hands them out: a listener is kept once.
    public void AddListenerTrigger(int eventId, Action<object> listener)
    {
        List<Action<object>> list;
        if (!m_listeners.TryGetValue(eventId, out list))
        {
            list = new List<Action<object>>();
            m_listeners.Add(eventId, list);
        }
        if (!list.Contains(listener))
        {
            list.Add(listener);
        }
    }

    public void RemoveListenerTrigger(int eventId, Action<object> listener)
    {
        List<Action<object>> list;
        if (m_listeners.TryGetValue(eventId, out list))
        {
            list.Remove(listener);
        }
    }

    // Listeners added during the call wait for the next one; those removed during it are not called.
    // Many objects add listeners in Awake and never remove them: those of destroyed objects are dropped.
    public void InvokeTrigger(int eventId, object data)
    {
        List<Action<object>> list;
        if (!m_listeners.TryGetValue(eventId, out list))
        {
            return;
        }
        foreach (Action<object> listener in list.ToArray())
        {
            if (!list.Contains(listener))
            {
                continue;
            }
            UnityEngine.Object owner = listener.Target as UnityEngine.Object;
            if (listener.Target is UnityEngine.Object && owner == null)
            {
                list.Remove(listener);
                continue;
            }
            listener(data);
        }
    }
}
