// Stand-in for the com.ootii camera controller package (an outside asset, not to be had here): the camera
// controller keeps its motors by name, and the spline motor and spline keep what the camera code sets on them.
using System.Collections.Generic;
using UnityEngine;

namespace com.ootii.Cameras
{
    public class CameraMotor
    {
        public string Name;
    }

    public class CameraMotorEvent
    {
    }

    public class SplineMotor : CameraMotor
    {
        public Transform PathOwner;
        public Transform Anchor;
        public Vector3 AnchorOffset;
        public int EndMotorIndex;
        public AnimationCurve Speed;
        public int StartIndex = -1;

        public void Start(int index)
        {
            StartIndex = index;
        }
    }

    public class CameraController : MonoBehaviour
    {
        readonly List<CameraMotor> m_motors = new List<CameraMotor>();

        // The motor of that name, made on first use.
        public T GetMotor<T>(string name) where T : CameraMotor, new()
        {
            foreach (CameraMotor m in m_motors)
            {
                if (m.Name == name && m is T)
                {
                    return (T)m;
                }
            }
            T motor = new T { Name = name };
            m_motors.Add(motor);
            return motor;
        }
    }
}

namespace com.ootii.Geometry
{
    public class BezierSpline : MonoBehaviour
    {
        public List<Vector3> ControlPoints = new List<Vector3>();

        public void SetControlPoint(int index, Vector3 point)
        {
            while (ControlPoints.Count <= index)
            {
                ControlPoints.Add(Vector3.zero);
            }
            ControlPoints[index] = point;
        }
    }
}
