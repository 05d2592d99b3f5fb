/*
 * Runs a flying ride in two passes. On the first entry it raises StartTransfer with the hidden
 * "model" path at m_speed, shows the model and the "Trigger" bird, switches the animation to
 * "hang", clears isFly, and hands the bird's transform to the ball. On the second entry it
 * switches to "run", sets isFly and calls ResetWorldInfo, which turns the ball to the path's final
 * direction and raises the end events. _state follows NONE, StartAutoMove, END as in PathTrigger.
 * Read and Write keep the bird position and the start and end collider positions in JSON.
 */
using UnityEngine;

/// <summary>
/// 类定义：路径触发器类
/// </summary>
public class PathTriggerFly : BaseTriggerBox
{
    [System.Serializable]
    public struct Tile_PathFlyData
    {
        [HideInInspector]
        public Vector3 TriggerPos;
        /// <summary>
        /// 节点结束的位置
        /// </summary>
        [HideInInspector]
        public Vector3 endPos;

        /// <summary>
        /// 节点开始的位置
        /// </summary>
        [HideInInspector]
        public Vector3 beginPos;
    }
    /// <summary>
    /// 智能体自动转变过程 状态
    /// </summary>
    TransferState _state;
    public Tile_PathFlyData data;
    /// <summary>
    /// Unlike PathTrigger, the speed here is a serialized field with a default of 5 and is not part
    /// of the JSON data.
    /// </summary>
    public float m_speed = 5f;

    /// <summary>
    /// 模型信息
    /// </summary>
    private GameObject _model;
    private GameObject forwardObj;
    private GameObject _flyObj;

    private Transform parent;

    #region 生命周期
    /// <summary>
    /// 初始化父类
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        _state = TransferState.NONE;
        _model = transform.Find("model").gameObject;
        _flyObj = transform.Find("Trigger").gameObject;
        parent = _flyObj.transform.parent;
        // Both objects start hidden and appear only when the first entry starts the ride.
        _flyObj.SetActive(false);
        _model.SetActive(false);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.TriggerFly, TriggerAction);
    }

    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.TriggerFly, TriggerAction);
    }
    #endregion

    #region 读写
    //读取数据
    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Tile_PathFlyData>(info);
        // Read can run before Initialize has cached the bird, so it is looked up here. The prefab
        // must have a "Trigger" child, or .gameObject throws.
        if (_flyObj == null)
            _flyObj = transform.Find("Trigger").gameObject;
        _flyObj.transform.position = data.TriggerPos;
        Transform beginTrans = transform.Find("Startcollider");
        Transform endTrans = transform.Find("Endcollider");
        if (beginTrans)
        {
            beginTrans.position = data.beginPos;
        }
        if (endTrans)
        {
            endTrans.position = data.endPos;
        }
    }

    //写入数据
    public override string Write()
    {
        if (_flyObj == null)
            _flyObj = transform.Find("Trigger").gameObject;
        // The bird's current world position is saved, so moving it in the scene changes what is
        // stored.
        data.TriggerPos = _flyObj.transform.position;
        Transform beginTrans = transform.Find("Startcollider");
        Transform endTrans = transform.Find("Endcollider");
        if (beginTrans)
        {
            data.beginPos = beginTrans.position;
        }
        if (endTrans)
        {
            data.endPos = endTrans.position;
        }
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
            BezierPathData bezierPath = new BezierPathData(_model, m_speed);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.StartTransfer, bezierPath);
            // The model is shown only after StartTransfer has been raised with it.
            _model.SetActive(true);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.ChangeAnimation,"hang");
            GameController.m_gameControl.isFly = false;
            _flyObj.SetActive(true);
            // The ball receives the bird's transform and bIsFlyToBall together. Any movement that
            // uses them is handled in Ball.
            Ball.theBall.flyBirdTrans = _flyObj.transform;
            Ball.theBall.bIsFlyToBall = true;
            SwitchState(TransferState.StartAutoMove);
        }
        else if (_state == TransferState.StartAutoMove)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.ChangeAnimation, "run");
            // isFly is set back to true only on the second entry, so between the two passes the
            // controller sees isFly as false.
            GameController.m_gameControl.isFly = true;
            SwitchState(TransferState.END);
            ResetWorldInfo();
        }
    }
    public override void TriggerEnter(Collider collider)
    {
        base.TriggerEnter(collider);
    }
    /// <summary>
    /// This empty override does not call the base hook, so staying inside this trigger does
    /// nothing.
    /// </summary>
    public override void TriggerStay(Collider collider)
    {
        
    }

    void ResetWorldInfo()
    {
        // The model's last child is the path's end marker, and its forward vector becomes the
        // ball's facing. The model needs at least one child, or GetChild(-1) throws.
        forwardObj = _model.transform.GetChild(_model.transform.childCount - 1).gameObject;
        Ball.theBall.UpdateRoleForward(forwardObj.transform.forward);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.EndAutoMove, null);
        BaseTile currBaseTile = Ball.theBall.CurrentTile;
        Transform tileGroup = null;
        if (currBaseTile)
        {
            tileGroup = currBaseTile.groupTransform;
        }
        if (tileGroup)
        {
            // When the ball stands on a tile group, the group's forward replaces the end-marker
            // direction. For example, a marker facing +X and a group facing +Z leave the ball
            // facing +Z.
            Ball.theBall.UpdateRoleForward(tileGroup.forward);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.EndAutoMove, null);//动态部分
            EventDispatcher.Instance.InvokeTrigger(EventNameList.EndTransfer, null);//静态部分
        }
    }

    /// <summary>
    /// 设置智能体转移过程状态
    /// </summary>
    /// <param name="state"></param>
    void SwitchState(TransferState state)
    {
        _state = state;
    }

    void TriggerAction(object data)
    {
    }
    #endregion
}
