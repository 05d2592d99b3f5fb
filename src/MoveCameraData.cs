using System;
using UnityEngine;

/// <summary>
/// 相机机位: where the camera goes (toPos), what it looks at, and how fast.
/// </summary>
[Serializable]
public class MoveCameraData
{
    public float moveSpeed;
    public float rotateSpeed;
    public float idleDuration;
    public float idleDelay;
    public Vector3 toPos;
    public Vector3 lookAtPos;
}
