/*
 * Each Initialize registers this transform with RevertMap.setFutureConnectPos.
 */
using UnityEngine;

public class TriggerConnectPoint : BaseTriggerBox
{
    public override void Initialize()
    {
        base.Initialize();
        RevertMap.setFutureConnectPos(transform);
    }
}
