/// <summary>
/// EventSystem ids of the random currency pickup (see EventNameList for the id space).
/// </summary>
public static class EnumEventId
{
    public const int INIT_TRIGGER_GOLD_Add = EventNameID.EVENT_ADD_GOLD;
    public const int INIT_TRIGGER_DIAMOND_Add = EventNameID.EVENT_ADD_DIAMOND;
    public const int INIT_TRIGGER_FATIGUE_POINT = 800;
    public const int INIT_TRIGGER_WIN_COMPANION = 801;
}
