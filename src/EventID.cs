/// <summary>
/// EventSystem ids of the start and achievements (see EventNameList for the id space).
/// </summary>
public static class EventID
{
    // TriggerAchievement sends the literal 27.
    public const int TRIGGER_ACHIEVEMENT = 27;
    public const int START_GAME = 400;
    public const int Loading_Complete = 401;
    // One language change reaches every screen, whichever name it listens to.
    public const int EventID_LanguageChanged = EventNameID.LANGUAGE_CHANGE;
}
