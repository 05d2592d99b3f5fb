using System.Collections.Generic;

/// <summary>
/// Events by int id: every observer of an id gets HandleEvent, in the order it subscribed, before
/// DispatchEvent returns.
/// </summary>
public class EventSystem
{
    private Dictionary<int, List<EventObserver>> m_observers = new Dictionary<int, List<EventObserver>>();

    public void SubscribeEvent(int eventId, EventObserver observer)
    {
        List<EventObserver> list;
        if (!m_observers.TryGetValue(eventId, out list))
        {
            list = new List<EventObserver>();
            m_observers.Add(eventId, list);
        }
        if (!list.Contains(observer))
        {
            list.Add(observer);
        }
    }

    public void SubscribeEvent(uint eventId, EventObserver observer)
    {
        SubscribeEvent((int)eventId, observer);
    }

    public void DispatchEvent(EventObject eventObject)
    {
        List<EventObserver> list;
        if (!m_observers.TryGetValue(eventObject.m_eventId, out list))
        {
            return;
        }
        // A copy, so that an observer may subscribe others while the event is handed out.
        foreach (EventObserver observer in list.ToArray())
        {
            observer.HandleEvent(eventObject);
        }
    }
}
