/// <summary>
/// The keys of CoroutineManager: one coroutine runs under each.
/// </summary>
public enum CoroutineManagerType
{
    InitUI,
    DEATH_VIEW,
    COUNTDOWN_TIME,
    ChangeShader,
    ChangeQueueShader,
    FALLING_BLOCK,
    SkinUIItem,
}
