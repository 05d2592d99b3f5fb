/// <summary>
/// EventSystem ids of the old play screen, the report and the training start, used through ToInt
/// (see EventNameList for the id space).
/// </summary>
public enum EventTypeEnum
{
    ActionPause = 500,
    Destory = 501,
    ContinueGame = 502,
    RefreshScore = 503,
    SetMode = 504,
    CreateGameController = 505,
    RestartGame = 506,
    LanguageChange = EventNameID.LANGUAGE_CHANGE,
}

public static class EventTypeEnumExtension
{
    public static int ToInt(this EventTypeEnum eventType)
    {
        return (int)eventType;
    }
}
