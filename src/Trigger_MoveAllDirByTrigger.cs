using System;
using UnityEngine;

/// <summary>
/// 触发移动: when the ball enters, its child "model" moves by m_offset at m_speed.
/// </summary>
public class Trigger_MoveAllDirByTrigger : BaseTriggerBox
{
    [Serializable]
    public struct Trigger_MoveByTriggerData
    {
        public Vector3 m_offset;
        public float m_speed;
    }

    public Trigger_MoveByTriggerData data;

    private Transform m_model;
    private Vector3 m_startPos;
    private bool m_bMove;

    public override void Initialize()
    {
        base.Initialize();
        // Reused from the pool, the model goes back to where it started.
        if (m_model == null)
        {
            m_model = transform.Find("model");
            m_startPos = m_model.localPosition;
        }
        m_model.localPosition = m_startPos;
        m_bMove = false;
    }

    public override void UpdateElement()
    {
        base.UpdateElement();
        if (m_bMove)
        {
            m_model.localPosition = Vector3.MoveTowards(m_model.localPosition, m_startPos + data.m_offset, data.m_speed * Time.deltaTime);
        }
    }

    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Trigger_MoveByTriggerData>(info);
    }

    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }

    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);
        m_bMove = true;
    }
}
