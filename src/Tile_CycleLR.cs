/*
 * Moves the tile each frame along a sine wave about the local position that Initialize records.
 * Initialize must run first, and it also restarts the clock; Read and Write carry the settings as
 * JSON.
 */
using System;
using UnityEngine;

/// <summary>
/// 往返块: slides back and forth, m_distance each way from where it was placed along
/// m_direction, one round every m_period seconds.
/// </summary>
public class Tile_CycleLR : BaseTile
{
    [Serializable]
    public struct Tile_CycleLRData
    {
        public changeShadeID titleChangeID;
        public float m_distance;
        public float m_period;
    }

    //移动方向（预制体上设置）
    public Vector3 m_direction = Vector3.left;
    public Tile_CycleLRData data;

    private Vector3 m_startPos;
    private float m_time;

    public override void Initialize()
    {
        base.Initialize();
        m_model = transform.Find("model");
        initMaterial(data.titleChangeID);
        m_startPos = transform.localPosition;
        m_time = 0;
    }

    public override void UpdateElement()
    {
        base.UpdateElement();
        if (!GameLauncher._gameLancher.isDebug)
        {
            hideOrShowMode();
        }
        // Zero or negative periods leave the tile still, which also keeps the division below from
        // dividing by zero.
        if (data.m_period > 0)
        {
            m_time += Time.deltaTime;
            // With period 2 and distance 3, at time 0.5 the angle is π/2 and the offset is 3; at
            // time 1.5 the offset is -3.
            float offset = (float)System.Math.Sin(m_time / data.m_period * 2 * System.Math.PI) * data.m_distance;
            transform.localPosition = m_startPos + m_direction.normalized * offset;
        }
    }

    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Tile_CycleLRData>(info);
    }

    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }
}
