/*
 * The first time the ball enters while guiding is allowed, this opens the guide view, adds one to
 * Ball.m_iGuideTimes and stamps this trigger's iGuideID onto the ball, where GuideStopTrigger
 * compares it. The collider scale is stored in the JSON as in GuideStopTrigger.
 */
using UnityEngine;

public class GuideTrigger : BaseTriggerBox {

    public TriggerGuideData data;//数据结构
    private bool bIsEnter;//是否已经进入指引帮助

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
        if (bIsEnter == true || GameController.m_gameControl.CanGuide() == false)
            return;
        ++Ball.m_iGuideTimes;
        ball.m_iGuideID = data.iGuideID;
        // This is set only after both checks pass, so an entry while CanGuide is false does not
        // use up the trigger.
        bIsEnter = true;
        Singleton<ViewModuleManager>.GetSingleton().OpenView( ViewNames.GUIDE_VIEW );
    }
}
