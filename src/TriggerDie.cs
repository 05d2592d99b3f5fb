/*
 * A hazard that kills the ball on entry. Initialize hides the model and shapes the collider child
 * from data. Write copies the collider's current local position and scale back into data before
 * serializing, so edits made in the scene come back through Read. TriggerEnter picks crash or drop
 * death from data.dieType.
 */
using UnityEngine;

public class TriggerDie : BaseTriggerBox
{

    public Tile_CrashData data;

    BoxCollider boxTrigger;

    Transform m_model;

    public override void Initialize()
    {
        base.Initialize();
        m_model = transform.Find("model");
        if (m_model)
        {
            m_model.gameObject.SetActive(false);
        }

        boxTrigger = transform.FindChild("collider").GetComponent<BoxCollider>();
        if (boxTrigger)
        {

            boxTrigger.transform.localPosition = data.posTrigger;
            boxTrigger.transform.localScale = data.scaleTrigger;
        }
    }

    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Tile_CrashData>(info);
    }
    public override string Write()
    {
        boxTrigger = transform.FindChild("collider").GetComponent<BoxCollider>();
        if (boxTrigger)
        {

            data.posTrigger = boxTrigger.transform.localPosition;
            data.scaleTrigger = boxTrigger.transform.localScale;
        }
        return JsonUtility.ToJson(data);
    }

    [System.Serializable]
    public struct Tile_CrashData
    {
        public Tile_CrashDieType dieType;

        public Vector3 posTrigger;
        public Vector3 scaleTrigger;
    }

    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);

        // If the ball is already dead either way, nothing is sent, so a second hazard cannot
        // switch the death type.
        if (ball.CurrentState == BallState.CrashDie || ball.CurrentState == BallState.DropDie)
            return;
        
        switch(data.dieType)
        {
            case Tile_CrashDieType.CrashDie:
                EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichBallState, BallState.CrashDie);
                break;
            case Tile_CrashDieType.DropDie:
                EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichBallState, BallState.DropDie);
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// This override is empty, so the base class update does not run for this trigger.
    /// </summary>
    public override void UpdateElement()
    {
    }
}
