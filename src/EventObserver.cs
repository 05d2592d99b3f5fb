/// <summary>
/// Receives the EventSystem events it subscribed to.
/// </summary>
public interface EventObserver
{
    void HandleEvent(EventObject eventObject);
}
