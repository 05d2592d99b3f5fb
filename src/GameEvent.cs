/// <summary>
/// EventSystem ids that GameController sends, named as the listeners name them.
/// </summary>
public static class GameEvent
{
    public const int GameStart = 600;
    // The death screen handles id 19 (GameState.GAME_DEATH).
    public const int GameEnd = (int)GameState.GAME_DEATH;
    public const int GameMeter = EventNameID.EVENT_FRESH_METER;
    // Sent when the score multiplier changes: the HUD redraws its multiplier badge.
    public const int refreshGoldShow = EventNameID.EVENT_REFRESH_AXIS;
    public const int heidGoldShow = EventNameID.EVENT_HIDE_GOLD;
}
