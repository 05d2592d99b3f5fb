/// <summary>
/// EventSystem ids of the HUD, loading and language events (see EventNameList for the id space).
/// </summary>
public static class EventNameID
{
    public const int EVENT_ADD_GOLD = 200;
    public const int EVENT_ADD_DIAMOND = 201;
    public const int EVENT_HIDE_GOLD = 202;
    public const int EVENT_FRESH_METER = 203;
    public const int EVENT_REFRESH_AXIS = 204;
    public const int LANGUAGE_CHANGE = 205;
    public const int Event_UI_Change_Loading = 206;
    public const int EVENT_GAME_MAIN_FOOTBALL_SOCRE = 207;
    // The old start view sends its result data here; ViewsMessageController opens the report view on ViewReportOpen.
    public const int EVENT_SHOW_OPEN_GAMEOVER = EventNameList.ViewReportOpen;
}
