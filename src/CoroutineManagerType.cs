/// <summary>
/// The keys of CoroutineManager: each groups the coroutines started under it.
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
