/// <summary>
/// An event of EventSystem: its id and the data it carries.
/// </summary>
public class EventObject
{
    public int m_eventId;
    public object m_eventObject;

    public EventObject(int eventId, object eventObject)
    {
        m_eventId = eventId;
        m_eventObject = eventObject;
    }
}
