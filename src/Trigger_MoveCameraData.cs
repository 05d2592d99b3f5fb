/*
 * Serializable value type holding one trigger's camera-move settings: follow mode, axis flags, a
 * track list, and saved position and rotation values with times.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public struct Trigger_MoveCameraData
{
    [Tooltip("相机移动参数索引")]
    public int CameraPosIndex;
    [Tooltip("相机跟随方式")]
    public Trigger_MoveCameraType moveType;
    [Tooltip("是否忽略Y轴跟随")]
    public bool ignoreY;
    [Tooltip("是否忽略XZ轴旋转")]
    public bool ignoreRotateXZ;
    [Tooltip("出生点会直接修改相机位置")]
    public bool isSpawnPoint;

    /// <summary>
    /// Copying this struct copies only the list reference, so copies share one list.
    /// </summary>
    public List<Trigger_MoveCameraTrackData> TrackData;

    public float savePosTime;
    public Vector3 savePosition;

    public float saveRotTime;
    public Vector3 saveRotation;

    public Vector3 endPoint;
}
