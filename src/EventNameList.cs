/// <summary>
/// Event ids of EventDispatcher triggers and of some EventSystem events. All id holders share one int
/// space (EventNameList, EventNameID, EventConst, EventID, EventTypeEnum, GameEvent, MessageCenterEvent,
/// EnumEventId, EventType, LogicEvent, enUserEvent and the GameState ids): each id is unique unless it is
/// meant to be another name of one event.
/// </summary>
public static class EventNameList
{
    /// <summary>
    /// The names are sorted, and their ids rise by one from 100 to 166. If ids were renumbered to
    /// insert a name mid-list, every later id would shift, and any value already stored or sent
    /// would then mean another event. A new constant needs an id that no other holder uses; 200–207
    /// belong to EventNameID and 300–305 to EventConst.
    /// </summary>
    public const int BallSpawnAnimation = 100;
    public const int BeginChangeScene = 101;
    public const int CameraForceMoveOpen = 102;
    public const int CameraMainStart = 103;
    public const int CameraMoveSave = 104;
    public const int CameraMoveSaveEnd = 105;
    public const int CameraPathFollow = 106;
    public const int Camera_BlurMovie = 107;
    /// <summary>
    /// CharacterAnimationController casts this trigger's data to string and plays it as an animator
    /// state, so senders must pass the state name as a string; "idle" is sent on Reset.
    /// </summary>
    public const int ChangeAnimation = 108;
    public const int ChangeCameraFollowType = 109;
    public const int ChangeShadeProperty = 110;
    public const int ChangeSkyShadeProperty = 111;
    public const int DeployCamera = 112;
    /// <summary>
    /// AutoMovePath keeps moving toward its last point until the ride is ended through this
    /// trigger.
    /// </summary>
    public const int EndAutoMove = 113;
    public const int EndTransfer = 114;
    public const int ExportMidiTable = 115;
    public const int ForceDeployCamera = 116;
    public const int GetCollect = 117;
    public const int GetKey = 118;
    public const int GetMapKeyProgress = 119;
    public const int GuideHandle = 120;
    public const int InfiniteModeDie = 121;
    public const int JumpDownPos = 122;
    public const int JumpPos = 123;
    public const int LongPress = 124;
    public const int LongPressMove = 125;
    public const int MusicLoadingProgress = 126;
    /// <summary>
    /// BuyViewModule sends this with null data after closing its view and before restoring the main
    /// menu's tab group.
    /// </summary>
    public const int OnCloseBuyView = 127;
    public const int OnInputAction = 128;
    public const int OnLoading = 129;
    public const int OnViewVideo = 130;
    public const int OpenSkinView = 131;
    public const int OverElement = 132;
    public const int PathProgress = 133;
    public const int PlaySceneAnim = 134;
    public const int PlayingProgress = 135;
    public const int RefreshBallDir = 136;
    public const int RefreshCurrSkinID = 137;
    public const int RefreshFatigueCoolDown = 138;
    public const int Refresh_LevelProcess = 139;
    public const int Refresh_SkinUnlock = 140;
    public const int Refresh_TrainingUnlock = 141;
    public const int Refresh_diamond = 142;
    public const int Refresh_fatiguePoint = 143;
    public const int Refresh_gold = 144;
    public const int Refresh_partner = 145;
    public const int ResetSceneAnim = 146;
    public const int ResetScoreNull = 147;
    /// <summary>
    /// EventID.START_GAME has this same value, so both names refer to one event.
    /// </summary>
    public const int ResultOpen = 148;
    public const int ShowLoading = 149;
    /// <summary>
    /// AnimationViewModule sends this with null data when its "Skip" object is clicked.
    /// </summary>
    public const int SkipAnimation = 150;
    public const int StartJump = 151;
    public const int StartTransfer = 152;
    public const int StartTrigger = 153;
    public const int SwtichBallState = 154;
    public const int SwtichGameMode = 155;
    public const int SwtichGameState = 156;
    public const int TrainingClick = 157;
    public const int TrainingViewOpen = 158;
    public const int TrainingViewToSkinView = 159;
    public const int TriggerFly = 160;
    public const int TriggerJump = 161;
    public const int UIKeyPosition = 162;
    public const int UseKey = 163;
    /// <summary>
    /// EventNameID.EVENT_SHOW_OPEN_GAMEOVER has this same value, so sending either opens the report
    /// view.
    /// </summary>
    public const int ViewReportOpen = 164;
    public const int ViewSelectLevelUIOpen = 165;
    public const int YouGuide_GameState = 166;
}
