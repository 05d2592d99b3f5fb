/*
 * Passes its JSON-loaded TriggerChangeSkyShaderData to the global ChangeSkyShadeProperty event
 * when the ball enters. Listeners of that event apply the sky shader change.
 */
using UnityEngine;
[System.Serializable]
public class TriggerChangeSkyShader : BaseTriggerBox
{
    public TriggerChangeSkyShaderData data;

    bool isChange;


    public override void Initialize()
    {
        base.Initialize();
    }
    public override void Read(string info)
    {
        data = JsonUtility.FromJson<TriggerChangeSkyShaderData>(info);
    }
    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }

    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.ChangeSkyShadeProperty, data);
    }


}
