/// <summary>
/// EventSystem ids cast to uint (see EventNameList for the id space).
/// </summary>
public enum LogicEvent
{
    BGM = 900,
}
