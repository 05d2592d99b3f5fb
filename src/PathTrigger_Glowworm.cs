/*
 * Each time the object is enabled, this spawns a glowworm at startPos. During UpdateElement it
 * attaches the glowworm to the ball once the ball comes within 0.5 of startPos. It detaches and
 * hides the glowworm once the glowworm itself is within 0.5 of reachPos. moveSwitch latches true
 * when IsReachPosition sees the ball at the start, and LongPressControl clears it when the ball is
 * near reachPos. startPos, endPos, reachPos and glowWormprefab must all be assigned.
 */
using UnityEngine;

/// <summary>
/// 萤火虫路径触发
/// </summary>
public class PathTrigger_Glowworm : BaseTriggerBox
{
    [Tooltip("开始点")]
    public Transform startPos;
    [Tooltip("结束点")]
    public Transform endPos;
    [Tooltip("到达点")]
    public Transform reachPos;
    [Tooltip("萤火虫预制件")]
    public GameObject glowWormprefab;
    [Tooltip("萤火虫")]
    private GameObject glowWorm;
    private bool moveSwitch=false;
    /// <summary>
    /// 是否到达萤火虫
    /// </summary>
    public bool isReach;
    /// <summary>
    /// 智能体自动转变过程 状态
    /// </summary>
    TransferState _state;

    private void OnEnable()
    {
        // A new glowworm is created on every enable, and the previous instance is destroyed.
        if (glowWorm)
        {
            Destroy(glowWorm);
        }
        // The glowworm is created at the world root with identity rotation. Follow reparents it
        // later.
        glowWorm = Instantiate(glowWormprefab, startPos.position, Quaternion.identity);
        glowWorm.SetActive(true);
    }

    public override void Initialize()
    {
        base.Initialize();
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.LongPress,LongPressControl);
    }

    private void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.LongPress, LongPressControl);
    }

    /// <summary>
    /// 萤火虫移动的 距离检测
    /// </summary>
    private void DistanceInspection()
    {
        // The 0.5 test uses full 3D distance, so height counts. For example, a ball at startPos
        // plus (0.3, 0.4, 0) is exactly 0.5 away and does not attach the glowworm.
        if (Vector3.Distance(Ball.BallPosition, startPos.position) < 0.5f)
        {
            Follow(true);
            glowWorm.SetActive(true);
        }
        if (Vector3.Distance(Ball.BallPosition, endPos.position) < 0.5f)
        {
            Follow(false);
        }        
    }

    /// <summary>
    /// 判断小球是否到达路径开始点
    /// </summary>
    /// <returns></returns>
    public bool IsReachPosition()
    {
        // Once latched, this keeps returning true after the ball leaves startPos, until
        // LongPressControl clears it.
        if (Vector3.Distance(startPos.position, Ball.BallPosition) < 0.5f || moveSwitch == true)
        {
            moveSwitch = true;
            return true;
        }
        else
        {
            moveSwitch = false;
        }
        return false;
    }

    public void LongPressControl(object obj)
    {
        if (Vector3.Distance(Ball.BallPosition, reachPos.position) < 0.5f)
        {
            moveSwitch = false;
        }
        if (isReach == false)
        {
            return;
        }
    }

    /// <summary>
    /// 萤火虫是否跟随小球
    /// </summary>
    /// <param name="isFollow"></param>
    private void Follow(bool isFollow = false)
    {
        if (isFollow == true)
        {
            // With zero local position and rotation, the glowworm sits at the ball's origin and
            // moves with it. Follow(false) changes nothing.
            glowWorm.transform.parent = Ball.theBall.transform;
            glowWorm.transform.localPosition = Vector3.zero;
            glowWorm.transform.localRotation = Quaternion.identity;
        }
    }

    public override void UpdateElement()
    {
        base.UpdateElement();
        DistanceInspection();
        // This runs every update, so glowWorm must exist, which OnEnable ensures.
        if (Vector3.Distance(glowWorm.transform.position, reachPos.position) < 0.5f)
        {
            // The glowworm is unparented before it is hidden, so it stops moving with the ball. It
            // stays hidden until the ball again comes near startPos and DistanceInspection
            // reactivates it.
            glowWorm.transform.parent = null;
            glowWorm.SetActive(false);
        }
    }
}
