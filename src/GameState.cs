/// <summary>
/// The states of a run, sent boxed with SwtichGameState. GAME_STATE_CHANGE and GAME_DEATH are also
/// EventSystem ids (DeathViewModule subscribes them), so their values sit in the event id space.
/// </summary>
public enum GameState
{
    GAME_INIT,
    GAME,
    GAME_END,
    GAME_RESET,
    GAME_PAUSE,
    GAME_CONTINUE,
    GAME_GUIDE,
    GAME_STATE_CHANGE = 1100,
    // The id of the end of a run, GameEvent.GameEnd, which the death screen handles as 19.
    GAME_DEATH = 19,
}
