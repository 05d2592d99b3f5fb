/// <summary>
/// A module known by name, which subscribes its events when it is registered.
/// </summary>
public interface Module
{
    string GetName();

    void SubscribeEvents(EventSystem eventSystem);
}
