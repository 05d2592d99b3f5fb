using System;
using UnityEngine;

/// <summary>
/// 场景数据: the backdrop of a level, its light and fog, and where the camera and the ball start.
/// </summary>
[Serializable]
public class SceneData
{
    // Resources path of the backdrop model; GameDataModule loads it into SenceMoudleObj.
    public string SenceMoudlePath;
    [NonSerialized]
    public GameObject SenceMoudleObj;
    public string scenePathName;
    public string m_colorString;
    public string m_fogColorString;
    public Vector2 m_vfogDistance;
    public Color MainCameraColor;
    public Vector3 CameraBornPoint;
    public Vector3 RoleBornPoint;
    public float CameraMotorDistance;
    public Vector3 CameraRotation;
    public int CameraModeIndex;
    public Vector3 CameraPosition;
}
