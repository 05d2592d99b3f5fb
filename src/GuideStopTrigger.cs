/*
 * Switches the game into GAME_GUIDE when the ball enters, but only if the ball's m_iGuideID,
 * stamped by the last GuideTrigger it passed, equals this trigger's iGuideID. Read and Write move
 * the "collider" child's scale in and out of the JSON.
 */
using UnityEngine;

public class GuideStopTrigger : BaseTriggerBox {

    public TriggerGuideData data;//数据结构
    private bool bIsEnter;//是否已经进入指引STOP

    public override void Initialize()
    {
        base.Initialize();
        bIsEnter = false;
    }

    public override void Read(string info)
    {
        data = JsonUtility.FromJson<TriggerGuideData>(info);
        Transform col = transform.FindChild("collider");
        if (col != null)
            col.localScale = data.scaleTrigger;
    }

    public override string Write()
    {
        Transform col = transform.FindChild("collider");
        if (col != null)
            data.scaleTrigger = col.localScale;
        return JsonUtility.ToJson(data);
    }

    public override void TriggerEnter(Ball ball)
    {
        // bIsEnter is set before the id check, so the first allowed entry uses up the trigger even
        // when the ids differ.
        if (bIsEnter == true || GameController.m_gameControl.CanGuide() == false)
            return;
        bIsEnter = true;
        if (ball.m_iGuideID == data.iGuideID)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichGameState, GameState.GAME_GUIDE);
        }
    }
}
