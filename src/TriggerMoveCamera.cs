/*
 * Starts or saves camera moves. Read places the colliderEnd child at data.endPoint and Write
 * copies its position back, both in world space. Ball entry looks up the stored MoveCameraData for
 * data.CameraPosIndex and, for types other than MoveSave, broadcasts CameraForceMoveOpen. For
 * MoveSave, collider entry broadcasts CameraMoveSaveEnd on a TriggerDie tag and CameraMoveSave
 * otherwise. Each event carries this trigger, so listeners read data and readedData from it.
 */
using UnityEngine;

public class TriggerMoveCamera : BaseTriggerBox
{
    [Tooltip("移动相机参数")]
    public Trigger_MoveCameraData data;
    public MoveCameraData readedData;

    private Transform gizmosPoint;

    private Transform testPoint;
   
    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Trigger_MoveCameraData>(info);
        Transform resetTran = transform.FindChild("colliderEnd");
        if (resetTran)
        {
            resetTran.position = data.endPoint;
        }
    }
    public override string Write()
    {
        Transform resetTran = transform.FindChild("colliderEnd");
        if (resetTran)
        {
            data.endPoint = resetTran.position;
        }
        return JsonUtility.ToJson(data);
    }

    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);

        if (!GameLauncher._gameLancher.isTestTrigger)
        {
            // In test-trigger mode, or when the index has no entry, readedData keeps whatever it
            // held before.
            if(GameDataModule.m_ListMoveCameraData.ContainsKey(data.CameraPosIndex))
            {
                readedData = GameDataModule.m_ListMoveCameraData[data.CameraPosIndex];
            }
        }

        if (data.moveType != Trigger_MoveCameraType.MoveSave)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.CameraForceMoveOpen, this);
        }
    }

    public override void TriggerEnter(Collider collider)
    {
        base.TriggerEnter(collider);

        if(data.moveType == Trigger_MoveCameraType.MoveSave)
        {
            if(collider.CompareTag("TriggerDie"))
            {
                EventDispatcher.Instance.InvokeTrigger(EventNameList.CameraMoveSaveEnd, this);
            }
            else
            {
                EventDispatcher.Instance.InvokeTrigger(EventNameList.CameraMoveSave, this);
            }
        }
    }

    public Transform GizmosPoint
    {
        get
        {
            // The point is found or created once and then cached. A created Gizmos object is
            // parented here so later lookups find it.
            if (gizmosPoint == null)
            {
                gizmosPoint = transform.FindChild("Gizmos");
                if (gizmosPoint == null)
                {
                    gizmosPoint = new GameObject("Gizmos").transform;
                }
                gizmosPoint.parent = transform;
            }
            return gizmosPoint;
        }
    }

    public Transform TestPoint
    {
        get
        {
            if (testPoint == null)
            {
                // Unlike GizmosPoint, nothing is created here, so the TestPoint child must already
                // exist.
                testPoint = transform.FindChild("TestPoint");
                testPoint.parent = transform;
            }
            return testPoint;
        }
    }
}
