/*
 * Sends its JSON-loaded TriggerChangeShaderData out through the global ChangeShadeProperty event
 * when the ball enters. The shader change itself is done by whatever handles that event.
 */
using UnityEngine;
[System.Serializable]
public class TriggerChangeShader : BaseTriggerBox
{
    public TriggerChangeShaderData data;

    bool isChange;
 

    public override void Initialize()
    {
        base.Initialize();
    }
    public override void Read(string info)
    {
        data = JsonUtility.FromJson<TriggerChangeShaderData>(info);
    }
    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }

    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);
        isChange = true;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.ChangeShadeProperty, data);
    }


}
