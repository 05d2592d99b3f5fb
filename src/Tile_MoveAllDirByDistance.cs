/*
 * Initialize records the placed local position and shifts the tile by m_offset. UpdateElement
 * checks the ball against that recorded spot and, once triggered, moves the tile back to it.
 */
using System;
using UnityEngine;

/// <summary>
/// 距离触发移动块: waits m_offset away from its place and, once the ball comes within
/// m_distance (XZ), moves into its place at m_speed.
/// </summary>
public class Tile_MoveAllDirByDistance : BaseTile
{
    [Serializable]
    public struct Tile_MoveByDistanceData
    {
        public changeShadeID titleChangeID;
        public Vector3 m_offset;
        public float m_distance;
        public float m_speed;
    }

    public Tile_MoveByDistanceData data;

    private Vector3 m_restPos;
    private bool m_bMove;

    public override void Initialize()
    {
        base.Initialize();
        m_model = transform.Find("model");
        initMaterial(data.titleChangeID);
        m_restPos = transform.localPosition;
        transform.localPosition = m_restPos + data.m_offset;
        m_bMove = false;
    }

    public override void UpdateElement()
    {
        base.UpdateElement();
        if (!GameLauncher._gameLancher.isDebug)
        {
            hideOrShowMode();
        }
        // Heights are dropped from both points, so a ball at (3, 5, 4) and a rest point at (0, 2,
        // 0) count as 5 apart.
        Vector3 ball = new Vector3(Ball.BallPosition.x, 0, Ball.BallPosition.z);
        // The rest spot is local to the parent, so it is converted to world space before the
        // comparison.
        Vector3 rest = transform.parent.TransformPoint(m_restPos);
        if (!m_bMove && Vector3.Distance(ball, new Vector3(rest.x, 0, rest.z)) <= data.m_distance)
        {
            // Stays set until the next Initialize, so the ball leaving the range does not stop the
            // slide.
            m_bMove = true;
        }
        if (m_bMove)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, m_restPos, data.m_speed * Time.deltaTime);
        }
    }

    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Tile_MoveByDistanceData>(info);
    }

    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }
}
