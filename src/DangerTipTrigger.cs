/*
 * Shows a danger tip while the ball is between a start collider and an end collider. Read and
 * Write save and load the positions of those two colliders as JSON. Any collider that enters or
 * stays in the trigger is rebroadcast as GetCollect. TriggerAction on each instance then turns its
 * "Trigger" child on for its own Startcollider and off for its own Endcollider. Initialize must
 * run before any GetCollect arrives, because triggerObj is found there.
 */
using UnityEngine;
using CalraVio;

public class DangerTipTrigger : BaseTriggerBox
{
    [System.Serializable]
    public struct Tile_DangerTipData
    {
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

    private GameObject triggerObj;

    public Tile_DangerTipData data;

    #region 生命周期
    /// <summary>
    /// 初始化父类
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        // The prefab must have a "Trigger" child, or .gameObject throws. The child starts hidden,
        // so the tip appears only after the start collider is reached.
        triggerObj = transform.Find("Trigger").gameObject;
        triggerObj.SetActive(false);
        // GetCollect is broadcast, so every DangerTipTrigger in the level receives every collider.
        // Each instance reacts only to its own Startcollider or Endcollider.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.GetCollect, TriggerAction);
    }

    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.GetCollect, TriggerAction);
    }

    #endregion

    #region 读写
    //读取数据
    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Tile_DangerTipData>(info);
        Transform beginTrans = transform.Find("Startcollider");
        Transform endTrans = transform.Find("Endcollider");
        // A missing child is skipped, so a prefab without either collider still loads, and the
        // saved position for that child is not applied.
        if (beginTrans)
        {
            beginTrans.position = data.beginPos;
        }
        if(endTrans)
        {
            endTrans.position = data.endPos;
        }
    }

    //写入数据
    public override string Write()
    {
        Transform beginTrans = transform.Find("Startcollider");
        Transform endTrans = transform.Find("Endcollider");
        // The colliders' current world positions are read just before serializing, so moving them
        // in the scene changes what is saved. A missing child leaves the earlier value in data.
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
        
    }
    public override void TriggerEnter(Collider collider)
    {
        base.TriggerEnter(collider);
        // Unity's bool conversion rejects destroyed colliders as well as null ones.
        if(collider)
        {
            //判断小球是不是走过触发器的救援点
            EventDispatcher.Instance.InvokeTrigger(EventNameList.GetCollect, collider);
        }
    }
    public override void TriggerStay(Collider collider)
    {
        base.TriggerStay(collider);
        if (collider)
        {
            //判断小球是不是走过触发器的救援点
            EventDispatcher.Instance.InvokeTrigger(EventNameList.GetCollect, collider);
        }
    }

    /// <summary>
    /// 接收救援点事件
    /// </summary>
    /// <param name="data">救援点标记</param>
    void TriggerAction(object data)
    {
        // Any other collider, or another tip's, leaves the tip unchanged.
        Collider tig = data as Collider;
        // A collider counts only if it is a direct child of this trigger. A null or non-Collider
        // argument fails all three tests and changes nothing.
        if (tig && tig.transform.parent != transform)
        {
            return;
        }
        if (tig && tig.name == "Startcollider")
        {
            // Staying in the start collider re-sends GetCollect every frame, and activating an
            // already active object has no further effect.
            triggerObj.SetActive(true);
        }
        else if (tig && tig.name == "Endcollider")
        {
            triggerObj.SetActive(false);
        }
    }
    #endregion

}
