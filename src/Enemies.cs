using System;
using UnityEngine;

/// <summary>
/// 普通障碍: stands where it was placed.
/// </summary>
public class NormalEnemy : BaseEnemy
{
}

/// <summary>
/// 动画障碍: plays its animation state on its Animator from the start.
/// </summary>
public class Enemy_Anim : BaseEnemy
{
    [Serializable]
    public struct Enemy_AnimData
    {
        public string m_animName;
    }

    public Enemy_AnimData data;

    public override void Initialize()
    {
        base.Initialize();
        Animator ani = GetComponentInChildren<Animator>();
        if (ani != null && !string.IsNullOrEmpty(data.m_animName))
        {
            ani.Play(data.m_animName);
        }
    }

    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Enemy_AnimData>(info);
    }

    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }
}

/// <summary>
/// 落石: its model waits m_height above its place and falls at m_speed once the ball comes
/// within m_distance (XZ).
/// </summary>
public class Enemy_DropRock : BaseEnemy
{
    [Serializable]
    public struct Enemy_DropRockData
    {
        public float m_height;
        public float m_distance;
        public float m_speed;
    }

    public Enemy_DropRockData data;

    private Transform m_model;
    private Vector3 m_restPos;
    private bool m_bDrop;

    public override void Initialize()
    {
        base.Initialize();
        // A rock reused from the pool may still wait up high: its rest is taken once.
        if (m_model == null)
        {
            m_model = transform.Find("model");
            m_restPos = m_model.localPosition;
        }
        m_model.localPosition = m_restPos + new Vector3(0, data.m_height, 0);
        m_bDrop = false;
    }

    public override void UpdateElement()
    {
        base.UpdateElement();
        Vector3 ball = new Vector3(Ball.BallPosition.x, 0, Ball.BallPosition.z);
        if (!m_bDrop && Vector3.Distance(ball, new Vector3(transform.position.x, 0, transform.position.z)) <= data.m_distance)
        {
            m_bDrop = true;
        }
        if (m_bDrop)
        {
            m_model.localPosition = Vector3.MoveTowards(m_model.localPosition, m_restPos, data.m_speed * Time.deltaTime);
        }
    }

    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Enemy_DropRockData>(info);
    }

    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }
}

/// <summary>
/// 距离触发移动障碍: waits m_offset away from its place and moves into it at m_speed once the
/// ball comes within m_distance (XZ).
/// </summary>
public class Enemy_MoveAllDirByDistance : BaseEnemy
{
    public Tile_MoveAllDirByDistance.Tile_MoveByDistanceData data;

    private Vector3 m_restPos;
    private bool m_bMove;

    public override void Initialize()
    {
        base.Initialize();
        m_restPos = transform.localPosition;
        transform.localPosition = m_restPos + data.m_offset;
        m_bMove = false;
    }

    public override void UpdateElement()
    {
        base.UpdateElement();
        Vector3 ball = new Vector3(Ball.BallPosition.x, 0, Ball.BallPosition.z);
        Vector3 rest = transform.parent.TransformPoint(m_restPos);
        if (!m_bMove && Vector3.Distance(ball, new Vector3(rest.x, 0, rest.z)) <= data.m_distance)
        {
            m_bMove = true;
        }
        if (m_bMove)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, m_restPos, data.m_speed * Time.deltaTime);
        }
    }

    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Tile_MoveAllDirByDistance.Tile_MoveByDistanceData>(info);
    }

    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }
}
