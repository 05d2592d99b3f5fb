/*
 * Runs one level of the ball game from a single controller that other code reaches through the
 * static m_gameControl, which Awake sets. Awake reads the level's scene settings, builds the ball,
 * camera rig and map, and then subscribes to dispatcher events. State changes arrive as
 * SwtichGameState events and go through SwitchState, which starts, ends, pauses, resumes and
 * resets a run. While the state is GAME, Update and FixedUpdate step the camera, ball and map and
 * poll touches, and each tap goes to HandlerTile, which acts on the tile the ball has stored in
 * HandleTile. Level-up rows from the local models set speed, score multiplier and gold values, and
 * the pass-level list decides when a level-up is allowed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LocalModels;
using LocalModels.Bean;
using Object = UnityEngine.Object;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Static handle to the live controller. Awake assigns it and DestoryGameController sets it
    /// back to null, so callers that run after teardown find null here.
    /// </summary>
    public static GameController m_gameControl;

    public CameraManager m_cameraManager;
    public Ball m_ball;
    public GameObject m_scene;
    public bool isFly = true;
    public GameMapController m_mapController;
    /// <summary>
    /// The setter writes the field directly, so unlike a SwtichGameState event it runs none of
    /// SwitchState's enter steps.
    /// </summary>
    public GameState CurState { get { return m_curState; } set { m_curState = value; } }

    public GameState m_curState;

    /// <summary>
    /// IDs of map segments counted as passed in this run. initHadPassInfo fills it from saved
    /// level-up progress, setCurrentPassLevel adds to it and GAME_END empties it; it is handed to
    /// RevertMap.hasConditionLevelUp to set m_ableLevelUp.
    /// </summary>
    public List<int> m_iListPassLevel = new List<int>();
    public bool m_ableLevelUp;
    public List<int> randomColorList = new List<int> { 1, 3, 2, 4, 5 };
    private GameMode m_curMode;

    public GameMode CurMode { get { return m_curMode; } set { m_curMode = value; } }
    /// <summary>
    /// Amount added to the ball's meter for each scored jump, taken from the applied level-up row;
    /// it is 1 until such a row is applied.
    /// </summary>
    public int m_iScoreAxis = 1;
    public int m_iAllGiveUpTime = 0;
    public static float ROLE_SPEED = 4f;

    /// <summary>
    /// These camera and role defaults hold only until Init overwrites each of them from the current
    /// level's scene data.
    /// </summary>
    public static Vector3 CAMERA_POS = new Vector3(0.0F, 4.0F, 0.0F);
    public static Color CAMERA_COLOR;
    public static Vector3 CAMERA_NEWPOSITION = Vector3.zero;
    public static Vector3 ROLE_POS = new Vector3(0.0F, -0.25F, 8F);
    public static float CAMERA_MOTOR = 4.5f;
    public static Vector3 CAMERA_ROTAIION = new Vector3(16f, 0, 0);
    public static int CAMERA_MODEINDEX = 0;

    /// <summary>
    /// Tile the next tap acts on. HandlerTile reads it, the jump-to-point and level-up branches
    /// clear it, and Reset clears it so a tap after a reset never acts on a tile of the old map.
    /// </summary>
    public BaseTile _handleTile;

    public BaseTile HandleTile
    {
        get { return _handleTile; }
        set { _handleTile = value; }
    }

    private ChangeColor changeColor = new ChangeColor();

    public ChangeColor ChangeColor
    {
        get { return changeColor; }
    }

    /// <summary>
    /// Gold speed and role speed are copied from whichever level-up row was applied last.
    /// </summary>
    public float m_fGoldSpeed;
    public float m_fRoleSpeed;
    public float m_fShowGoldPercent;

    public int m_iGoldNum;
    public int m_iDiamondNum;

    /// <summary>
    /// Both the per-frame tap handler and the input check are set to their touch versions, so this
    /// controller does not poll the mouse; Init then builds the level before the event listeners
    /// are added.
    /// </summary>
    private void Awake()
    {
        m_gameControl = this;
        m_onOpUpdate = new onOpUpdate(OnPhone);

        m_CheckInputAction = this.CheckPhoneAction;

        this.Init();
        this.InitEvent();
    }

    /// <summary>
    /// The state is stored before that state's enter steps run, so any handler that reads
    /// m_curState during those steps already sees the new state.
    /// </summary>
    private void SwitchState(GameState _gamestate)
    {
        m_curState = _gamestate;
        switch (_gamestate)
        {
            case GameState.GAME_INIT:
                Init();
                break;
            case GameState.GAME:
                // With auto move on, the saved level-up value is forced to 1 each time GAME is
                // entered.
                if (GameLauncher._gameLancher != null&&GameLauncher._gameLancher.isAutoMove)
                {
                    ModulePrefs.SetLevelUpValue(1);
                }
                LocalModels.Bean.LevelConfig_Levels_levelTable m_levelTableData = SelectLevelManager.GetSelectLevelDataModule.GetLevelTableById(SelectLevelManager.GetSelectLevelDataModule.CurLevelId);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichBallState, BallState.Move);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.ChangeAnimation, "run");

                // isRestart is true only when entry comes from the GAME_CONTINUE countdown. A
                // resumed run therefore keeps its score, gold, pass list and colour state and
                // sends no second start event; only a fresh start resets them.
                if (!isRestart)
                {
                    Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(GameEvent.GameStart, null));
                    UmengUtils.m_builder.StartLevel(SelectLevelManager.GetSelectLevelDataModule.CurLevelId);
                    if(changeColor!=null){
                        changeColor.Init();
                    }
                    m_ableLevelUp = false;
                    m_fShowGoldPercent = 0;
                    initHadPassInfo();
                    m_iScoreAxis = 1;
                    m_iGoldNum = 0;
                    m_iDiamondNum = 0;
                    Trigger_FreeTransformation.isShow137=true;
              
                }
                // Cleared here so the next entry into GAME counts as a fresh start, unless another
                // countdown sets it again.
                isRestart = false;

                MusicController.PlayMusic(this.ChangeColor.GetScentMusic());

                break;
            case GameState.GAME_END:

                MusicController.PauseMusic();
                // The saved level-up value only grows: if the run reached level-up 3 and 2 is
                // saved, 3 is stored; if 4 is saved, it stays 4.
                int levelUpValue = ModulePrefs.GetLevelUpValue();
                if(levelUpValue < RevertMap.m_iCurrentLevelUp) {
                    ModulePrefs.SetLevelUpValue(RevertMap.m_iCurrentLevelUp);
                }

                this.GameEndReport();
                // Only RestabilizeModel runs are counted as battles. On the first counted battle
                // the ad manager is set up, and an image ad is shown when allowed, unless the
                // removal purchase is present.
                if (m_gameControl.CurMode == GameMode.RestabilizeModel)
                {
                    GameLauncher._gameLancher.setBattleCount();
                    if (!ShopManager.Instance.HasRemovedID()) {
                        if (GameLauncher._gameLancher.getBattleCount() == 1)
                        {
                            ADMobManager.instance.Init();
                        }
                        bool isCanShow = ADUtils.Instance.isCanShowAd(ADUtils.AD_TYPE.TYPE_AD_IMAGE);
                        if (isCanShow) {
                            ADUtils.Instance.showAd(ADUtils.AD_TYPE.TYPE_AD_IMAGE);
                            UmengUtils.m_builder.SendMessageByID(GAEventType.M2_Insert_AD);
                        }
                    }
                }
                Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.DEATH_VIEW);
                // The end event carries the ball's meter value, which is read before the per-run
                // fields below are cleared.
                Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(GameEvent.GameEnd, Ball.theBall.m_iMeterValue));
                Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.GAMEPLAYING_VIEW);
                changeColor.Reset();
                m_iListPassLevel.Clear();
                m_ableLevelUp = false;
                // All three direction fields go back to FRONT so the next run starts facing
                // forward.
                Ball.theBall.roleMoveDir = TurnDirection.FRONT;
                Ball.theBall.currentFrontDir = TurnDirection.FRONT;
                Ball.theBall.lastMoveDir = TurnDirection.FRONT;
                break;
            case GameState.GAME_RESET:
                Reset();
                break;
            // Only the ball is told to pause; since m_curState is no longer GAME, Update and
            // FixedUpdate also stop stepping the camera, ball and map.
            case GameState.GAME_PAUSE:
                EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichBallState, BallState.Pause);
                break;
            case GameState.GAME_CONTINUE:
                // The countdown callback enters SwitchState again with isRestart set, so the
                // fresh-start block of GAME is skipped when play resumes.
                ViewTools.Countdown(3, ()=>{
	                isRestart = true;
                    SwitchState(GameState.GAME);
                });
                break;
            // Entering the guide only pauses the camera here; Update stops stepping the game until
            // GuideHandle sets the state back to GAME.
            case GameState.GAME_GUIDE:

                m_cameraManager.Pause();
                break;
        }
    }

    /// <summary>
    /// Cancels the repeating scene change that ResumeChangeScene schedules. Both refer to the
    /// method by its name string, so renaming beginChangeScene breaks them without a compile error.
    /// </summary>
    public void PauseChangeScene()
    {
        this.CancelInvoke("beginChangeScene");
    }

    /// <summary>
    /// The first change comes after 30 seconds and then one every 30 seconds; a second call without
    /// PauseChangeScene in between adds a second repeating schedule.
    /// </summary>
    public void ResumeChangeScene()
    {
        this.InvokeRepeating("beginChangeScene", 30f, 30f);
    }

    /// <summary>
    /// A run counts as finished at progress 1 (the whole path) and as failed below that. Levels 1 and 2
    /// also report progress times 100 as a whole number, so 0.5 is sent as "50".
    /// </summary>
    private void GameEndReport() {

        SelectLevelDataModule module = Singleton<DataModuleManager>.GetSingleton().GetDataModule<SelectLevelDataModule>(DataNames.SelectLevelDataModule);
        SelectLevelData data = module.GetLevelDataByCurId();
        if (data.levelTempProgress >= 1f) {
            UmengUtils.m_builder.FinishLevel(data.LevelID);
        }
        else {
            UmengUtils.m_builder.FailLevel(data.LevelID);
        }
        switch (data.LevelID)
        {
            
            case 1:
                UmengUtils.m_builder.SendMessageByID(GAEventType.LEVEL0PERCENT, ((int)(data.levelTempProgress * 100)).ToString());
                break;
            case 2:
                UmengUtils.m_builder.SendMessageByID(GAEventType.LEVEL1PERCENT, ((int)(data.levelTempProgress * 100)).ToString());
                break;
            default:
                break;
        }
    }

    public delegate void onOpUpdate();
    /// <summary>
    /// Per-frame tap handler, run only in the GAME state; Awake points it at OnPhone.
    /// </summary>
    onOpUpdate m_onOpUpdate;

    

    /// <summary>
    /// Scene data is copied into the statics first because the ball's spawn position and the camera
    /// set-up below read them.
    /// </summary>
    private void Init()
    {
        SelectLevelDataModule module = Singleton<DataModuleManager>.GetSingleton().GetDataModule<SelectLevelDataModule>(DataNames.SelectLevelDataModule);
        SelectLevelData data = module.GetLevelDataByCurId();

        SceneData sceneData = GameDataModule.GetSceneDataByLevelID(data.LevelID);
        CAMERA_POS = sceneData.CameraBornPoint;
        CAMERA_COLOR = sceneData.MainCameraColor;
        ROLE_POS = sceneData.RoleBornPoint;
        CAMERA_MOTOR = sceneData.CameraMotorDistance;
        CAMERA_ROTAIION = sceneData.CameraRotation;
        CAMERA_MODEINDEX = sceneData.CameraModeIndex;
        CAMERA_NEWPOSITION = sceneData.CameraPosition;


            // A new ball and camera are created on every call, and the GAME_INIT state calls this
            // again: the old ball, camera rig and map go first, their listeners with them.
            if (m_ball != null)
            {
                m_cameraManager.RemoveEvent();
                m_ball.ResetEvent();
                Destroy(m_cameraManager.gameObject);
                Destroy(m_ball.followBallTransform.gameObject);
                Destroy(m_ball.gameObject);
                RevertMap.DeleteMap();
            }
            m_ball = Instantiate(ResourcesManager.Load<GameObject>("Prefab/Game/Role")).GetComponent<Ball>();
        EventDispatcher.Instance.InvokeTrigger(EventNameList.ChangeAnimation, "idle");
        m_ball.transform.parent = transform;
        m_ball.transform.position = ROLE_POS;
        m_ball.Init();


        m_cameraManager = Instantiate(ResourcesManager.Load<GameObject>("Prefab/Game/CameraController")).GetComponent<CameraManager>();
        m_cameraManager.transform.position = Vector3.zero;
        m_cameraManager.transform.parent = transform;
        m_cameraManager.Init();
        
        // In debug mode this method loads neither the endless module data nor the grid.
        if (GameLauncher._gameLancher.isDebug == false)
        {
            RevertMap.setEndlessModuleData();
            RevertMap.LoadGridLevel(true);
        }

    }

    /// <summary>
    /// Each handler added here has a matching removal in RemoveEvent, so a new handler must be
    /// added to both lists.
    /// </summary>
    private void InitEvent()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.SwtichGameState, SwtichGameStateHandler);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.GuideHandle, GuideHandle);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.GetKey, GetKey);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.UseKey, UseKey);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OverElement, OverElement);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.PathProgress, PathProgress);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.GetCollect, GetCollect);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.SwtichGameMode, SwtichGameModeHandler);
    }

    private void RemoveEvent()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.SwtichGameState, SwtichGameStateHandler);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.GuideHandle, GuideHandle);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.GetKey, GetKey);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.UseKey, UseKey);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OverElement, OverElement);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.PathProgress, PathProgress);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.GetCollect, GetCollect);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.SwtichGameMode, SwtichGameModeHandler);
    }

    private void SwtichGameModeHandler(object eventdata)
    {
        // The payload is unboxed as int and then cast, so the sender must pass the mode as an
        // integer value.
        SwitchMode((GameMode)((int)eventdata));
    }

    private void SwitchMode(GameMode mMode)
    {
        CurMode = mMode;
    }

    private void GetKey(object eventdata)
    {
        // The cast throws if the payload is not a Trigger_KeyData, so senders must pass that type.
        Trigger_KeyData keydata = (Trigger_KeyData)eventdata;
        GameDataModule module = Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);
        module.GetKey(keydata);
    }

    private void HasKey(object eventdata)
    {
        Trigger_KeyData keydata = (Trigger_KeyData)eventdata;
        GameDataModule module = Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);
        module.HasKey(keydata);
    }

    private void UseKey(object eventdata)
    {
        Trigger_KeyData keydata = (Trigger_KeyData)eventdata;
        GameDataModule module = Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);
        module.UseKey(keydata);
    }

    private void OverElement(object eventdata)
    {
        // The as cast gives null for any other payload type, and that null is passed on to the
        // level data.
        BaseElement data = eventdata as BaseElement;
        SelectLevelDataModule module = Singleton<DataModuleManager>.GetSingleton().GetDataModule<SelectLevelDataModule>(DataNames.SelectLevelDataModule);
        module.GetLevelDataByCurId().OverElement(data);
    }

    private void PathProgress(object eventdata)
    {
        // The payload must be a boxed float; a boxed double or int fails to unbox here.
        float progress = (float)eventdata;
        SelectLevelDataModule module = Singleton<DataModuleManager>.GetSingleton().GetDataModule<SelectLevelDataModule>(DataNames.SelectLevelDataModule);
        module.GetLevelDataByCurId().SetPathProgress(progress);
    }

    private void GetCollect(object eventdata)
    {
        SelectLevelDataModule module = Singleton<DataModuleManager>.GetSingleton().GetDataModule<SelectLevelDataModule>(DataNames.SelectLevelDataModule);
        // The payload is ignored; each event passes 1 to the current level's data.
        module.GetLevelDataByCurId().SetCollect(1);
    }

    private bool isRestart;

    private void SwtichGameStateHandler(object eventdata)
    {
        // The payload must be the state as an integer value, unboxed as int and then cast to
        // GameState.
        SwitchState((GameState)(int)eventdata);
    }

    private void GuideHandle(object eventobj)
    {
        // The state is set directly instead of through SwitchState, so none of the GAME enter
        // steps run. The tap the guide was waiting for is then handled at once, and the guide id
        // is cleared.
        m_curState = GameState.GAME;
        HandlerTile();

        m_ball.m_iGuideID = 0;
    }

    /// <summary>
    /// The camera and ball are reset in place, not rebuilt as in Init. The map is deleted and
    /// rebuilt only for the two modes below, so in any other mode this method loads no map.
    /// </summary>
    private void Reset()
    {
        m_cameraManager.Reset();
        m_ball.Reset();
        RevertMap.DeleteMap();

        if (m_gameControl.CurMode == GameMode.RestabilizeModel)
        {
            RevertMap.ResetMap();
        }
        else if(m_gameControl.CurMode == GameMode.TrainingModel)
        {
            TrainingDataModule dataModule = Singleton<DataModuleManager>.GetSingleton().GetDataModule<TrainingDataModule>(DataNames.TrainingDataModule);
            TrainingDataElement data = dataModule.GetLevelDataByCurId();
            RevertMap.LoadTrainingGridLevel(data.table.id);
        }

        MusicController.StopMusic();
        EventDispatcher.Instance.InvokeTrigger(EventNameList.ResetSceneAnim, null);
        HandleTile = null;
    }

    /// <summary>
    /// Tears the controller down: it clears the static ball and camera handles, deletes the map,
    /// destroys this object and removes the dispatcher listeners, leaving m_gameControl null.
    /// </summary>
    public void DestoryGameController()
    {
        CameraManager.cameraManager.RemoveEvent();
        CameraManager.cameraManager = null;
        Ball.theBall.ResetEvent();
        Ball.theBall = null;
        RevertMap.DeleteMap();
        Destroy(gameObject);
        RemoveEvent();
        m_gameControl = null;
    }

    void FixedUpdate()
    {
        // The ball's tile raycast runs on the physics step, and only while playing.
        if (m_curState == GameState.GAME)
        {
            m_ball.RaycastHitTile();
        }
    }

    void Update()
    {
        // Camera, ball, map and tap handling run only in GAME, while the scene colour update and
        // the input check below run every frame in any state.
        if (m_curState == GameState.GAME)
        {
            m_cameraManager.CameraUpdate();
            m_ball.UpdateBall();

            RevertMap.UpdateMap();
            m_onOpUpdate();
        }

        if (changeColor != null)
        {
            changeColor.updateSceneSetting();
        }

        if (m_CheckInputAction != null)
            m_CheckInputAction();
    }
    /// <summary>
    /// Input poll run every frame; Awake sets it to CheckPhoneAction.
    /// </summary>
    private System.Action m_CheckInputAction;

    /// <summary>
    /// Mouse version of CheckPhoneAction: it sends the click position and sends no LongPress event.
    /// </summary>
    private void CheckWindowAction()
    {
        if (Input.GetMouseButtonDown(0))
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.OnInputAction, Input.mousePosition);//按下鼠标
        }
    }

    /// <summary>
    /// Fires only when exactly one finger is down and only on the frame that touch begins;
    /// multi-touch taps are ignored. The press is also held (LongPress true) until the touch ends.
    /// </summary>
    private void CheckPhoneAction()
    {
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                EventDispatcher.Instance.InvokeTrigger(EventNameList.OnInputAction, (Vector3)Input.GetTouch(0).position);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.LongPress, true);
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                EventDispatcher.Instance.InvokeTrigger(EventNameList.LongPress, false);
            }
        }
    }

    #region Input Action

    /// <summary>
    /// With auto move on, HandlerTile runs every frame with or without a click, and a click in the
    /// same frame runs it a second time.
    /// </summary>
    void OnWindow()
    {
        if (GameLauncher._gameLancher.isAutoMove)
        {
            HandlerTile();
        }
        if (Input.GetMouseButtonDown(0))
        {
            HandlerTile();
        }
    }

    /// <summary>
    /// Same as OnWindow but for touches: a single-finger touch that begins this frame counts as a
    /// tap.
    /// </summary>
    void OnPhone()
    {
        if (GameLauncher._gameLancher.isAutoMove)
        {
            HandlerTile();
        }
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                HandlerTile();
            }
        }
    }
    #endregion

    private void HandlerTile()
    {
        // Taps are dropped while the ball is in any of these death states, while time is stopped
        // and during a jump to a point, so none of the branches below can run then.
        if (Ball.theBall.CurrentState == BallState.CrashDie || Ball.theBall.CurrentState == BallState.DropDie || Ball.theBall.CurrentState == BallState.Stumbledeath)
        {
            return;
        }


        if (Time.timeScale <= 0)
        {
            return;
        }

        if (Ball.theBall.CurrentState == BallState.JumpToPoint)
        {
            return;
        }

        // The branches are tried in order and only the first matching tile type is handled; the
        // cast result is the condition, so a tile of another type falls through. Both jump tiles
        // add to the meter, while turn and level-up tiles do not.
        if (HandleTile != null && HandleTile as Tile_TurnDirection)
        {
            HandleTile.DoHandle();
            cancleGuide();
            EventDispatcher.Instance.InvokeTrigger(EventNameList.RefreshBallDir, HandleTile as Tile_TurnDirection);
        }
        else if (HandleTile != null && HandleTile as Tile_NormalJump)
        {
            HandleTile.DoHandle();
            cancleGuide();
            setScoreValue();
            EventDispatcher.Instance.InvokeTrigger(EventNameList.StartJump, HandleTile);
        }
        else if (HandleTile != null && HandleTile as Tile_JumpToPoint)
        {
            HandleTile.DoHandle();
            cancleGuide();
            setScoreValue();

            Tile_JumpToPoint jumpToPoint = HandleTile as Tile_JumpToPoint;
            jumpToPoint.TriggerEffect();
            jumpToPoint.BallJump(Ball.theBall);
            // Jump-to-point and level-up clear HandleTile so a second tap cannot trigger the same
            // tile again; the turn and normal-jump branches leave it set.
            HandleTile = null;
        }
        else if (HandleTile != null && HandleTile as Tile_LevelUp)
        {
            Tile_LevelUp levelUp = HandleTile as Tile_LevelUp;
            levelUp.TriggerEffect();
            levelUp.handleLevelup();
            HandleTile = null;
            UmengUtils.m_builder.SendMessageByID(GAEventType.LVUP_Success);
        }
        else
        {
            // When no tile matches, the tap goes to the ball's normal-tile handling.
            Ball.theBall.handleNormalTile();
        }

        // Optional marker dropped at the ball's position on each tap that gets past the guards,
        // parented to this controller.
        if (GameLauncher._gameLancher && GameLauncher._gameLancher.showOperateDot)
        {
            GameObject dot = Instantiate(ResourcesManager.Load<GameObject>("Dot"));
            dot.transform.position = new Vector3(Ball.theBall.transform.position.x, Ball.theBall.transform.position.y, Ball.theBall.transform.position.z);
            dot.transform.parent = transform;
        }
    }

    /// <summary>
    /// Example: a meter of 10 with a multiplier of 2 becomes 12, and the new total is sent out for
    /// display.
    /// </summary>
    public void setScoreValue()
    {
        Ball.theBall.m_iMeterValue += m_iScoreAxis;
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(GameEvent.GameMeter, Ball.theBall.m_iMeterValue));
    }

    /// <summary>
    /// Records the map's current segment id once. A negative id returns before anything changes; a
    /// repeated id is not added again, but m_ableLevelUp is still recomputed from the full list.
    /// </summary>
    public void setCurrentPassLevel()
    {
        int curId = RevertMap.curLevelID;

        if (curId < 0)
        {
            return;
        }
        int iCount = m_iListPassLevel.Count;
        bool isNew = true;
        for (int i = 0; i < m_iListPassLevel.Count; i++)
        {
            if (m_iListPassLevel[i] == curId)
            {
                isNew = false;
            }
        }

        if (isNew)
        {
            m_iListPassLevel.Add(curId);
        }
        m_ableLevelUp = RevertMap.hasConditionLevelUp(m_iListPassLevel);

        string strBlock = string.Empty;
        for (int i = 0; i < m_iListPassLevel.Count; i++)
        {
            strBlock += m_iListPassLevel[i] + ";";
        }

    }

    /// <summary>
    /// Starts a new level-up stage: the give-up allowance comes from the row for
    /// RevertMap.m_iCurrentLevelUp, the ball's give-up count is set to zero and the map's level
    /// index goes back to 0.
    /// </summary>
    public void clearLevelUpData()
    {
      
        m_ableLevelUp = false;
        LevelUp_LevelUp data = Singleton<LocalModelManager>.GetSingleton().GetLevelUp_LevelUpModelInstance().GetElementById(RevertMap.m_iCurrentLevelUp);
        m_iAllGiveUpTime = data.levelUp;
        Ball.theBall.m_iGiveUpTimes = 0;
        RevertMap.m_iLevelIndex = 0;

    }

    /// <summary>
    /// 获取变色方案
    /// </summary>
    /// <returns></returns>
    public string getNewMaterialStr(changeShadeID changeShadeid)
    {
        string resultPath = string.Empty;

        // Once ChangeColor has a change tile set, the name comes from it; otherwise it comes from
        // getMaterialStr.
        if (m_gameControl.ChangeColor.changeTile1 != null)
        {
            resultPath = m_gameControl.ChangeColor.GetChangeName(changeShadeid);
        }
        else
        {
            resultPath = getMaterialStr(changeShadeid);

        }

        return resultPath;
    }

    public string getMaterialStr(changeShadeID changeShadeid)
    {
        int cID = (int)changeShadeid;
        // Ids above the result list's count use the fixed switch, and other ids index the list
        // from one. Example: with 5 results, id 3 reads entry 2 and id 6 goes to the switch; id 0
        // gives index -1 and returns "tile/block1".
        if (cID > changeColor.changeResultList.Count)
        {
            switch (changeShadeid)
            {
                case changeShadeID.ChangeNone:
                    return "tile/block1";
                case changeShadeID.ChangeTileShadeID1:
                    return "tile/block1";
                case changeShadeID.ChangeTileShadeID2:
                    return "tile/block1";
                case changeShadeID.ChangeTileShadeID3:
                    return "tile/block1";
                case changeShadeID.ChangeTileShadeID4:
                    return "tile/block1";
                case changeShadeID.ChangeSceneShadeID1:
                    return "tile/block2";
                case changeShadeID.ChangeSceneShadeID2:
                    return "tile/block3";
                case changeShadeID.ChangeSceneShadeID3:
                    return "tile/block4";
                case changeShadeID.ChangeSceneShadeID4:
                    return "tile/block2";
                case changeShadeID.ChangeSceneShadeID5:
                    return "tile/block2";
                default:
                    return "tile/block2";
            }
        }
        else
        {
             if (cID - 1 >= 0 && cID - 1 < changeColor.changeResultList.Count)
            {
                return changeColor.changeResultList[cID - 1];
            }
            else{
                 return "tile/block1";
            }
        }


    }

    /// <summary>
    /// Closes the guide view only when a guide is showing, which a non-zero guide id marks, and
    /// then clears that id.
    /// </summary>
    private void cancleGuide()
    {
        if (Ball.theBall.m_iGuideID != 0)
        {
            Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.GUIDE_VIEW);
            Ball.theBall.m_iGuideID = 0;
        }
    }

    /// <summary>
    /// Map loading runs as a coroutine on this object, so it stops if this object is destroyed or
    /// deactivated.
    /// </summary>
    public void startLoadLevel()
    {
        StartCoroutine(RevertMap.LoadLevel());
    }

    /// <summary>
    /// Called by name from the 30-second repeat that ResumeChangeScene sets up.
    /// </summary>
    public void beginChangeScene()
    {
        if (changeColor != null)
        {
            changeColor.beginChangeScene();
        }
    }

    /// <summary>
    /// Applies the current level-up row only in RestabilizeModel, treating stage 0 as 1; other
    /// modes keep their current speed and multiplier.
    /// </summary>
    public void setGameLevelUpData()
    {
        if (m_gameControl.CurMode == GameMode.RestabilizeModel)
        {
            if (RevertMap.m_iCurrentLevelUp == 0)
            {
                RevertMap.m_iCurrentLevelUp = 1;
            }
            LevelUp_LevelUp data = Singleton<LocalModelManager>.GetSingleton().GetLevelUp_LevelUpModelInstance().GetElementById(RevertMap.m_iCurrentLevelUp);
            ROLE_SPEED = data.speed;
            m_iScoreAxis = data.scoreMultiple;
            m_ableLevelUp = RevertMap.hasConditionLevelUp(m_iListPassLevel);

            m_fGoldSpeed = data.goldSpeed;
            m_fRoleSpeed = data.speed;
            Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(GameEvent.refreshGoldShow, null));
        }
    }

    /// <summary>
    /// Unlike setGameLevelUpData, this applies any row id with no mode check and also sets the gold
    /// show percent. It neither recomputes m_ableLevelUp nor sends the gold refresh.
    /// </summary>
    public void setGameLevel(int mLevel)
    {
        LevelUp_LevelUp data = Singleton<LocalModelManager>.GetSingleton().GetLevelUp_LevelUpModelInstance().GetElementById(mLevel);
        ROLE_SPEED = data.speed;
        m_iScoreAxis = data.scoreMultiple;
        m_fShowGoldPercent = data.percent;
        m_fGoldSpeed = data.goldSpeed;
        m_fRoleSpeed = data.speed;

    }

    /// <summary>
    /// Rebuilds the pass list from the saved level-up value, counting every stage below it as
    /// passed. Example: a saved value of 3 reads rows 1 and 2 and adds the ids from each row's
    /// comma-separated levelRandom and level strings, while a value of 1 or less adds nothing. The
    /// give-up allowance then comes from row 1, and the current row is applied last.
    /// </summary>
    public void initHadPassInfo()
    {
        m_iListPassLevel.Clear();
        int levelIndex = ModulePrefs.GetLevelUpValue();
        for (int i = 0; i < levelIndex - 1; i++)
        {
            LevelUp_LevelUp data = Singleton<LocalModelManager>.GetSingleton().GetLevelUp_LevelUpModelInstance().GetElementById(i+1);
            string[] strs = data.levelRandom.Split(',');
            for (int j = 0; j < strs.Length; j++)
            {
                m_iListPassLevel.Add(int.Parse(strs[j]));
            }
            string[] level_strs = data.level.Split(',');
            for (int k = 0; k < level_strs.Length; k++)
            {
                m_iListPassLevel.Add(int.Parse(level_strs[k]));
            }
        }

        LevelUp_LevelUp dataFirst = Singleton<LocalModelManager>.GetSingleton().GetLevelUp_LevelUpModelInstance().GetElementById(1);
        m_iAllGiveUpTime = dataFirst.levelUp;
        Ball.theBall.m_iGiveUpTimes = 0;

        setGameLevelUpData();
    }
    /// <summary>
    /// 判断是否可以显示引导
    /// </summary>
    /// <returns></returns>
    public bool CanGuide()
    {
        // True only in RestabilizeModel and while the shared guide counter on Ball is below 10.
        if (CurMode == GameMode.RestabilizeModel)
        {
            if (Ball.m_iGuideTimes < 10)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Restarts a 5-second timer, so repeated calls push the hide back: calls at 0 s and 3 s hide
    /// the gold at 8 s.
    /// </summary>
    public void cancleGoldShow()
    {
        this.CancelInvoke("beginHideGold");
        this.Invoke("beginHideGold", 5f);
    }

    private void beginHideGold()
    {
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(GameEvent.heidGoldShow, null));
    }

    /// <summary>
    /// Compares the text saved by SaveTime under the same key with today's local date in
    /// "yyyy-MM-dd" form, so a different day or a different format never matches.
    /// </summary>
    public static bool IsToday(string key)
    {
        //获取本地记录的日期
        string sDate = PlayerPrefs.GetString(key, string.Empty);

        //获取当前日期
        string tDate = System.DateTime.Now.ToString("yyyy-MM-dd");

        //判断
        if (sDate == tDate)
        {
            //"Today Has Reward"
            return true;
        }
        else
        {
            //可以领取
            return false;
        }
    }

    /// <summary>
    /// Stores today's local date for IsToday. A key holds only one date, so each daily check needs
    /// its own key.
    /// </summary>
    public static void SaveTime(string key)
    {
        PlayerPrefs.SetString(key, System.DateTime.Now.ToString("yyyy-MM-dd"));
    }
}
