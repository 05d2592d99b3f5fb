/// <summary>
/// The game modes. The endless run goes by several names in the scripts; they are one value.
/// </summary>
public enum GameMode
{
    Default = 0,
    InfiniteMode = 1,
    MODE_INFINITE = InfiniteMode,
    CLASSICMODE = InfiniteMode,
    ClassicModel = InfiniteMode,
    RestabilizeModel = InfiniteMode,
    GameModel = InfiniteMode,
    StroyModel = InfiniteMode,
    TrainingModel = 2,
    SingleModel = 3,
}

/// <summary>
/// The ball's states, sent boxed with SwtichBallState.
/// </summary>
public enum BallState
{
    NULL,
    Move,
    Land,
    JumpUp,
    JumpDown,
    JumpToPoint,
    LevelUp,
    GoldLevelUp,
    GoldLevelDown,
    SpeedJump,
    Drop,
    DropDie,
    CrashDie,
    Stumbledeath,
    TriggerJump,
    TriggerJumpDown,
    AutoMove,
    Pause,
    Guide,
    Collect,
}

/// <summary>
/// How an ad video ended, sent as an int with OnViewVideo: Close is a video watched to its end.
/// </summary>
public enum VideoCallBack
{
    Close,
    Fail,
}

/// <summary>
/// The ball's heading: FRONT 0°, BACK y180, LEFT y-90, RIGHT y90, UP x-90, DOWN x90.
/// </summary>
public enum TurnDirection
{
    FRONT,
    BACK,
    LEFT,
    RIGHT,
    UP,
    DOWN,
}

/// <summary>
/// The shades a tile or scene piece takes. None is 0 under its three names; the others are the
/// 1-based places in ChangeColor.changeResultList, tiles first, in the order a theme fills it.
/// </summary>
public enum changeShadeID
{
    ChangeNone = 0,
    None = 0,
    none = 0,
    ChangeTileShadeID1,
    ChangeTileShadeID2,
    ChangeTileShadeID3,
    ChangeTileShadeID4,
    ChangeSceneShadeID1,
    ChangeSceneShadeID2,
    ChangeSceneShadeID3,
    ChangeSceneShadeID4,
    ChangeSceneShadeID5,
}

public enum Trigger_MoveCameraType
{
    Follow,
    Fixed,
    FixedBall,
    FixedBallNew,
    Idle,
    DoubleTrack,
    MoveSave,
}

public enum CameraFollowType
{
    Camera_PosRotFollow,
    Camera_PosFollow,
    CameraFollow_PosFollow,
    Camera_PathFollow,
}

public enum TileShowStatus
{
    ShowTile,
    HideTile,
}

public enum TransferState
{
    NONE,
    StartAutoMove,
    END,
}

public enum DoorTransferState
{
    Warning,
    Into,
}

public enum Tile_CrashDieType
{
    CrashDie,
    DropDie,
}

public enum TileJumpState
{
    Idle,
    Ready,
    Busy,
}

public enum EffectType
{
    Type_ZJ,
}

public enum AchievementType
{
    Good,
    Great,
    Amazing,
    Unbelievable,
}

public enum Trigger_FreeTransformationType
{
    position,
    rotation,
    modelRotation,
    scale,
    alpha,
}

public enum LanguageType
{
    Chinese,
    English,
    Japanese,
}

/// <summary>
/// Tips shown by text id.
/// </summary>
public enum InfoTipType
{
    no_body_strength = 44,
}
