/// <summary>
/// EventSystem ids of the start and achievements (see EventNameList for the id space).
/// </summary>
public static class EventID
{
    // Sent by TriggerAchievement when the ball enters it.
    public const int TRIGGER_ACHIEVEMENT = 27;
    // The warning view sends these when the splash ends: the first opens the main menu with its
    // data (ViewsMessageController), the second starts the menu's intro.
    public const int START_GAME = EventNameList.ResultOpen;
    public const int Loading_Complete = EventConst.Event_id_GameLoadSuccessEvent;
    // One language change reaches every screen, whichever name it listens to.
    public const int EventID_LanguageChanged = EventNameID.LANGUAGE_CHANGE;
}
