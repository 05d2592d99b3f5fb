/*
 * When the ball enters, this raises CameraPathFollow with the trigger itself as the argument,
 * which exposes _path (the "model" child found in Initialize), the speed in data and
 * endActiveFollowType. Read and Write round-trip only the speed through JSON.
 */
using UnityEngine;

/// <summary>
/// 自动跟踪轨迹镜头运动
/// </summary>
public class CameraFollow_Path : BaseTriggerBox
{
    [HideInInspector]
    public Transform _path;

    public CameraFollowType endActiveFollowType;

    public Trigger_CameraFollowData data;

    [System.Serializable]
    public struct Trigger_CameraFollowData
    {
        public float m_speed;
    }
    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Trigger_CameraFollowData>(info);
    }
    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }

    public override void Initialize() {
        base.Initialize();
        _path = transform.Find("model");
    }

    public override void Reset() {
        base.Reset();
    }

    public override void TriggerEnter(Ball ball)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.CameraPathFollow, this);
    }

}
