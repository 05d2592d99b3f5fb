using UnityEngine;

public class PathTrigger_LongPress : BaseTriggerBox
{
    /// <summary>
    /// 是否长按
    /// </summary>
    private bool _isLongPress;
    /// <summary>
    /// 路径节点
    /// </summary>
    public Transform[] paths;
    /// <summary>
    /// 是否到达
    /// </summary>
    bool isReach = false;
    /// <summary>
    /// 索引
    /// </summary>
    int index = 0;
    /// <summary>
    /// 掉落
    /// </summary>
    bool _isDrop;
    /// <summary>
    /// 移动速度控制
    /// </summary>
    public float moveSpeed = 0.1f;


    /// <summary>
    /// base.Initialize is not called, so m_tileStatus stays at its default value instead of being
    /// set to ShowTile.
    /// </summary>
    public override void Initialize()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.LongPress, SwitchLongPress);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.StartTrigger, SwitchTrigger);
        InitPath();
        _isDrop = false;
        // Reused from the level pool, the path starts again from its first node, its colliders shown.
        index = 0;
        foreach (Collider collider in GetComponentsInChildren<Collider>(true))
        {
            collider.gameObject.SetActive(true);
        }
    }

    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.LongPress, SwitchLongPress);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.StartTrigger, SwitchTrigger);
    }

    public override void TriggerStay(Collider collider)
    {
        base.TriggerStay(collider);
        // Throws if the colliding object has no parent.
        if (collider.transform.parent.name == "RootPath")
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.StartTrigger, true);
        }   
        if (collider.name == "big")
        {
            collider.gameObject.SetActive(false);
        }
        else if (collider.name == "small")
        {
            collider.gameObject.SetActive(false);
        }
    }

    void InitPath()
    {
        // Every child becomes a path node in hierarchy order. The last child is the end point.
        paths = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            paths[i] = transform.GetChild(i);
        }
    }

    void SwitchTrigger(object data)
    {
        isReach = (bool)data;
    }

    void Move(Vector3 pos)
    {
        // Exact Vector3 equality, which Unity treats as within about 1e-5, advances to the next
        // node only when the ball reaches it.
        if (Ball.BallPosition != pos)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.LongPressMove,pos);
        }
        else
        {
            index++;
            // Each node reached re-arms the drop, so a press released in the air lets the ball fall.
            _isDrop = false;
        }
    }

    public override void UpdateElement()
    {
        base.UpdateElement();
        // The ball falls when the press is released partway, after at least one node has been
        // reached.
        if (_isLongPress == false && isReach == false && index > 0 && _isDrop == false)
        {
            Ball.theBall.GetComponent<Rigidbody>().useGravity = true;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichBallState, BallState.Land);
        }
        // With no children, paths is empty and this index throws.
        if (Ball.BallPosition == paths[paths.Length - 1].position)
        {
            Ball.theBall.transform.LookAt(new Vector3(Ball.theBall.transform.position.x,Ball.theBall.transform.position.y,Ball.theBall.transform.position.z+1));
            EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichBallState, BallState.Land);
            Ball.theBall.GetComponent<Rigidbody>().useGravity = true;
        }
        if (_isLongPress == true && isReach == true && index < paths.Length)
        {
            Ball.theBall.transform.LookAt(paths[index].position);
            Move(paths[index].position);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichBallState, BallState.Collect);
        }
        else
        {
            isReach = false;
        }   
        // On a tile with the drop armed (at the start, or after a node), gravity is turned off and
        // the ball is kinematic for a single frame; kinematic is cleared on every later update.
        if (Ball.theBall.CurrentTile != null && _isDrop == false)
        {
            _isDrop = !_isDrop;
            Ball.theBall.GetComponent<Rigidbody>().useGravity = false;
            Ball.theBall.GetComponent<Rigidbody>().isKinematic = true;
        }
        else
        {
            Ball.theBall.GetComponent<Rigidbody>().isKinematic = false;
        }        
    }
    
    void SwitchLongPress(object isTrue)
    {
        _isLongPress = (bool)isTrue;
    }
}
