using UnityEngine;

/// <summary>
/// 自动行走: carries the ball along a path model (its children are the way points, in order),
/// smoothed into a curve, at the path's speed. PathTrigger ends the ride with EndAutoMove.
/// </summary>
public class AutoMovePath
{
    public static AutoMovePath autoMovePath = new AutoMovePath();

    private Vector3[] m_path;
    private int m_index;
    private float m_speed;
    private Transform m_target;

    public void SetAutoPath(BezierPathData data, Transform target)
    {
        Transform model = data.m_model.transform;
        Vector3[] points = new Vector3[model.childCount + 1];
        points[0] = target.position;
        for (int i = 0; i < model.childCount; i++)
        {
            points[i + 1] = model.GetChild(i).position;
        }
        m_path = Bezier.GetPathByPositions(points);
        m_index = 0;
        m_speed = data.m_speed > 0 ? data.m_speed : GameController.ROLE_SPEED;
        m_target = target;
    }

    /// <summary>
    /// One frame of the ride: on along the curve by speed × deltaTime, facing where it goes.
    /// At the last point the ball waits for the path's end trigger.
    /// </summary>
    public void AutoMoveForward()
    {
        if (m_target == null || m_path == null)
        {
            return;
        }
        float step = m_speed * Time.deltaTime;
        while (step > 0 && m_index < m_path.Length)
        {
            Vector3 to = m_path[m_index];
            float dis = Vector3.Distance(m_target.position, to);
            if (dis <= step)
            {
                m_target.position = to;
                step -= dis;
                m_index++;
            }
            else
            {
                Vector3 dir = (to - m_target.position).normalized;
                m_target.position += dir * step;
                m_target.forward = dir;
                step = 0;
            }
        }
    }
}
