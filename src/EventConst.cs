/// <summary>
/// EventSystem ids of the main menu (see EventNameList for the id space).
/// </summary>
public static class EventConst
{
    public const int EventId_StartMenu_Init = 300;
    public const int Event_Id_MenuShowBackScene = 301;
    public const int Event_Id_ShowCurrScene = 302;
    public const int Event_id_UnlockLevelInfo = 303;
    public const int Event_id_UnlockLevelInfoToday = 304;
    public const int Event_id_GameLoadSuccessEvent = 305;
}
