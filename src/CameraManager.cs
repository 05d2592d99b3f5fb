/*
 * Drives a Unity camera rig that follows a ball: Init publishes this instance through the static
 * cameraManager, sets the background colour, and registers four event handlers that RemoveEvent
 * later unregisters. CameraUpdate is driven by an external caller each frame and moves
 * m_cameraParent with the ball while blending in an extra offset for one second. Path events hand
 * a spline motor the path and the ball as anchor, then start it. Slow-motion timers start at their
 * durations in Init and are set back to them in Reset.
 */
using com.ootii.Cameras;
using com.ootii.Geometry;
using UnityEngine.UI;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    private static CameraManager m_cameraManager;
    /// <summary>
    /// Static handle that Init assigns, so the most recently initialised instance wins.
    /// </summary>
    public static CameraManager cameraManager
    {
        get
        {
            return m_cameraManager;
        }
        set
        {
            m_cameraManager = value;
        }
    }
    public CameraFollowType m_cameraFollowType;
   

    private Vector3 startPos = Vector3.zero;
    private Vector3 endPos = Vector3.zero;
    private Vector3 lastBallPos = Vector3.zero;
    private float alltime = 0;


    public CameraController m_cameraController;
    public Transform m_cameraParent;

    private CameraMotor lastMotor;

    /// <summary>
    /// Gates CameraUpdate: starts at -1 and the blend runs only while it is 1; it drops to 0 when
    /// the blend ends.
    /// </summary>
    private int isfinish = -1;

    //摄像机抖动
    public CameraRole cameraShake;
    //motor name
    private string m_posMotorName = "3rd Person Fixed";
    /// <summary>
    /// Names must match motors configured on m_cameraController; only the path name is looked up
    /// here.
    /// </summary>
    private string m_followMotorName = "3rd Person Follow";
    private string m_pathMotorName = "RotationByPath";

    //手机上单击时间-camera慢动作
    private float slowTime = 2, slowTimer;
    //游戏结束 
    private float gameEndSlowTime = 2, gameEndSlowTimer;
    //ui
    public Text m_ScoreText;
    void Start()
    {

    }

    /// <summary>
    /// Each call translates the rig by the ball's movement since the last call, plus (endPos -
    /// startPos) * smoothDeltaTime. Because startPos is not advanced, the per-frame shares add up
    /// to roughly the whole offset once alltime reaches 1. For example, with an offset of (0,0,2)
    /// and dt 0.02, each frame adds (0,0,0.04).
    /// </summary>
    public void CameraUpdate()
    {
        if (isfinish == 1)
        {
            alltime += Time.smoothDeltaTime;

            //根据球的速度判断矫正镜头位置，将镜头的初始位置做个修正，让镜头离球的速度比率相同
            Vector3 diertion1 = Ball.BallPosition - lastBallPos;
            lastBallPos = Ball.BallPosition;

            Vector3 diertion2 = Vector3.Lerp(startPos, endPos, Time.smoothDeltaTime) - startPos;
            
            m_cameraParent.transform.position += diertion1 + diertion2;

            // Eases the rig's rotation toward the ball's rotation by a dt-sized fraction each
            // frame.
            m_cameraParent.transform.rotation = Quaternion.Lerp(m_cameraParent.transform.rotation, Ball.theBall.transform.rotation, Time.smoothDeltaTime);

            if (alltime >= 1)
            {
                isfinish = 0;
                alltime = 0;
            }
        }
    }
    public void Pause()
    {
    }
    public void Continue()
    {
    }
    public void GameEndCameraSlow()
    {
        // While AnimElapsed reports not done, the camera creeps forward 0.13 * t. For example, t =
        // 0.5 gives 0.065 along forward before y is zeroed. Zeroing y keeps the move horizontal,
        // so a tilted camera moves less than that distance.
        float t;
        bool done = FloatAnim.AnimElapsed(ref gameEndSlowTimer, gameEndSlowTime, out t, true);
        if (!done)
        {
            float distance = 0.13f * t;
            Vector3 _dv = transform.forward * distance;
            _dv.y = 0;
            transform.position += _dv;
        }
    }
    public void CameraSlow()
    {
        float t;
        FloatAnim.AnimElapsed(ref slowTimer, slowTime, out t, true);
    }
    public void Init()
    {
        cameraManager = this;
        m_cameraParent.position = Vector3.zero;
        //动态设置暗色调相机背景
        cameraShake.Cam.clearFlags = CameraClearFlags.SolidColor;
        cameraShake.Cam.backgroundColor = GameController.CAMERA_COLOR;
        gameEndSlowTimer = gameEndSlowTime;
        slowTimer = slowTime;
        // These four registrations are paired with the removals in RemoveEvent; calling Init again
        // without RemoveEvent would register them a second time.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.ChangeCameraFollowType, ChangeCameraFollowType);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.CameraPathFollow, CameraPathFollow);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_LevelProcess, Refresh_LevelProcessText);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.ResetScoreNull, ResetScoreNull);
        SwitchFollowType(CameraFollowType.Camera_PosRotFollow );
        m_ScoreText.text = string.Empty;
        if (GameLauncher._gameLancher.isNewCamerMode == true)
        {
            // In new camera mode the shake component is taken from the child at this path, then
            // initialised and placed at the new-mode offset.
            cameraShake = transform.FindChild("CameraParent/Main Camera").GetComponent<CameraRole>();
            cameraShake.Init();
            cameraShake.transform.localPosition = GameController.CAMERA_NEWPOSITION;
        }
    }

    public void SetCameraColor(UnityEngine.Color mainCameraColor)
    {
        cameraShake.Cam.backgroundColor = mainCameraColor;
    }

    private void Refresh_LevelProcessText(object obj)
    {
    }

    private void ResetScoreNull(object obj)
    {
        m_ScoreText.text = string.Empty;
    }

    public void RemoveEvent()
    {
         EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.ChangeCameraFollowType, ChangeCameraFollowType);
         EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.CameraPathFollow, CameraPathFollow);
         EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_LevelProcess, Refresh_LevelProcessText);
         EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.ResetScoreNull, ResetScoreNull);
    }

    private void activeMotor(CameraMotor _motor)
    {
        lastMotor = _motor;
    }
    public CameraMotorEvent MotorActivated()
    {

        return null; ;
    }

    /// <summary>
    /// Restores both timers to their full durations and clears the score, so a replay starts like
    /// Init without re-registering events.
    /// </summary>
    public void Reset()
    {
        slowTimer = slowTime;
        gameEndSlowTimer = gameEndSlowTime;
        m_ScoreText.text = string.Empty;
        if (GameLauncher._gameLancher.isNewCamerMode == true)
        {
            cameraShake.ResetCamera();
        }
    }

    private void ChangeCameraFollowType(object _followType)
    {
        // Expects a boxed integer payload; the cast unboxes it to int and then converts to the
        // enum.
        SwitchFollowType((CameraFollowType)(int)_followType);
    }
    //配合路径与镜头位置/位置与旋转镜头的完成后跟随转变
    private void CameraPathFollow(object pathFollowTrigger)
    {
        if (GameLauncher._gameLancher.isNewCamerMode == false)
        {
            CameraFollow_Path _follow = pathFollowTrigger as CameraFollow_Path;
            SplineMotor stm = m_cameraController.GetMotor<SplineMotor>(m_pathMotorName);
            //传入路径
            stm.PathOwner = _follow._path;
            //传入锚点
            stm.Anchor = Ball.theBall.transform;
            //动态修改固定相机在小球眼中的偏移位置 = GameController.CAMERA_POS + Ball.BallPosition
            stm.AnchorOffset = GameController.CAMERA_POS;
            //调整镜头起始基点 
            Vector3 _vct = _follow._path.InverseTransformPoint(m_cameraParent.position);
            _follow._path.GetComponent<BezierSpline>().SetControlPoint(0, _vct);

            if (_follow.endActiveFollowType == CameraFollowType.CameraFollow_PosFollow )
            {
                stm.EndMotorIndex = 0;
            }

            if (_follow.endActiveFollowType == CameraFollowType.Camera_PosRotFollow)
            {
                stm.EndMotorIndex = 0;
            }

            SwitchFollowType(CameraFollowType.Camera_PathFollow); 
        
            stm.Start(0);
            // Speed ramps linearly from the trigger's speed at the path start to ROLE_SPEED at its
            // end.
            stm.Speed = AnimationCurve.Linear(0, _follow.data.m_speed, 1, GameController.ROLE_SPEED);
        }
    }
    //切换镜头
    private void SwitchFollowType(CameraFollowType _followType)
    {
    }
}
/// <summary>
/// Pairs a camera move type with the data that move needs.
/// </summary>
public struct DeployCameraData
{
    public Trigger_MoveCameraType moveType;
    public MoveCameraData moveData;

    public DeployCameraData(Trigger_MoveCameraType _moveType,MoveCameraData _moveData)
    {
        this.moveType = _moveType;
        this.moveData = _moveData;
    }
}
