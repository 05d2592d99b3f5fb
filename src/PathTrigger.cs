/*
 * Drives a two-pass automatic ride along a path. The first entry raises StartTransfer with the
 * "model" child and the speed wrapped in a BezierPathData. The second entry ends the ride, raises
 * the end events and turns the ball to m_endDirection. _state moves from NONE to StartAutoMove to
 * END, and once in END the trigger ignores further entries until Initialize sets it back to NONE.
 * Speed and end direction come from JSON through Read.
 */
using UnityEngine;
using System;

/// <summary>
/// Carries a path model and its speed from a trigger to the StartTransfer listeners. PathTrigger
/// and PathTriggerFly both build one.
/// </summary>
public class BezierPathData
{
    public GameObject m_model;
    public float m_speed;

    public BezierPathData(GameObject _model, float _speed)
    {
        m_model = _model;
        m_speed = _speed;
    }
}

/// <summary>
/// 类定义：路径触发器类
/// </summary>
public class PathTrigger : BaseTriggerBox
{
    [System.Serializable]
    public struct Tile_PathTriggerData
    {
        public float m_speed;
        public TurnDirection m_endDirection;
    }

    /// <summary>
    /// 智能体自动转变过程 状态
    /// </summary>
    TransferState _state;

    /// <summary>
    /// 模型信息
    /// </summary>
    private GameObject _model;
    public Tile_PathTriggerData data;

    #region 生命周期
    /// <summary>
    /// 初始化父类
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        // The prefab must have a "model" child, or .gameObject throws.
        _model = transform.Find("model").gameObject;
        // A ride reused from the level pool starts again.
        SwitchState(TransferState.NONE);
    }
    #endregion

    #region 读写
    //读取数据
    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Tile_PathTriggerData>(info);
    }

    //写入数据
    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }
    #endregion

    #region 触发器
    /// <summary>
    /// 触发方法
    /// </summary>
    /// <param name="ball"></param>
    public override void TriggerEnter(Ball ball)
    {
        if (_state == TransferState.NONE)
        {
            //开始自动行走触发
            BezierPathData bezierPath = new BezierPathData(_model, data.m_speed);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.StartTransfer, bezierPath);
            SwitchState(TransferState.StartAutoMove);
        }
        else if (_state == TransferState.StartAutoMove)
        {
            // The state changes before ResetWorldInfo, so an entry raised while the end events are
            // handled falls into END and is ignored.
            SwitchState(TransferState.END);
            ResetWorldInfo();
        }
    }

    void ResetWorldInfo()
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.EndAutoMove, null);
        // The group events fire only when the ball stands on a tile that has a groupTransform.
        BaseTile currBaseTile = Ball.theBall.CurrentTile;
        Transform tileGroup = null;
        if (currBaseTile)
        {
            tileGroup = currBaseTile.groupTransform;
        }
        if (tileGroup)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.EndAutoMove, null);//动态部分
            EventDispatcher.Instance.InvokeTrigger(EventNameList.EndTransfer, null);//静态部分
        }
        // The direction is refreshed in every case, even when the ball has no current tile.
        Ball.theBall.RefreshRoleDirection(data.m_endDirection);
    }

    /// <summary>
    /// 设置智能体转移过程状态
    /// </summary>
    /// <param name="state"></param>
    void SwitchState(TransferState state)
    {
        _state = state;
    }
    #endregion
}
