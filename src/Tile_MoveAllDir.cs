using System;
using UnityEngine;

/// <summary>
/// 移动块 (left, right, up, down, forward, backward by brush): once the ball lands on it, it moves
/// m_distance along m_direction at m_speed, carrying the ball's running height with it.
/// </summary>
public class Tile_MoveAllDir : BaseTile
{
    [Serializable]
    public struct Tile_MoveAllDirData
    {
        public changeShadeID titleChangeID;
        public float m_distance;
        public float m_speed;
    }

    //移动方向（预制体上设置）
    public Vector3 m_direction;
    public Tile_MoveAllDirData data;

    private Vector3 m_startPos;
    private float m_moved;
    private bool m_bMove;

    public override void Initialize()
    {
        base.Initialize();
        m_model = transform.Find("model");
        initMaterial(data.titleChangeID);
        m_startPos = transform.localPosition;
        m_moved = 0;
        m_bMove = false;
    }

    public override void UpdateElement()
    {
        base.UpdateElement();
        if (!GameLauncher._gameLancher.isDebug)
        {
            hideOrShowMode();
        }
        if (m_bMove && m_moved < data.m_distance)
        {
            m_moved = Mathf.Min(data.m_distance, m_moved + data.m_speed * Time.deltaTime);
            transform.localPosition = m_startPos + m_direction.normalized * m_moved;
        }
    }

    public override void HitEnter(Collider collider)
    {
        base.HitEnter(collider);
        m_bMove = true;
    }

    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Tile_MoveAllDirData>(info);
    }

    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }
}
