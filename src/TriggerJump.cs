/*
 * Drives the ball's jump. Entering a collider named jumpTile broadcasts TriggerJump with that
 * collider. Every initialized TriggerJump receives it in SwitchTrigger, turns the ball to the
 * collider's rotation and switches it to SpeedJump. Entering EndjumTile turns the ball to that
 * collider's rotation and switches it to Land, without a broadcast.
 */
using UnityEngine;

public class TriggerJump : BaseTriggerBox
{
    Collider _collider;

    public override void Initialize()
    {
        base.Initialize();
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.TriggerJump, SwitchTrigger);

    }

    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.TriggerJump, SwitchTrigger);
    }

    private void SwitchTrigger(object data)

    {

        _collider = data as Collider;
        Ball.theBall.gameObject.transform.rotation = _collider.transform.rotation;

        // This name check stops broadcasts that carry another collider from switching the ball
        // state.
        if (_collider != null && _collider.name == "jumpTile")
        {
            Ball.theBall.gameObject.transform.rotation = _collider.transform.rotation;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichBallState, BallState.SpeedJump);
        }
    }

    public override void TriggerEnter(Collider collider)
    {
        base.TriggerEnter(collider);
        if (collider.name == "jumpTile")
        {

            EventDispatcher.Instance.InvokeTrigger(EventNameList.TriggerJump, collider);
        }
        if (collider != null && collider.name == "EndjumTile")
        {

            Ball.theBall.gameObject.transform.rotation = collider.transform.rotation;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichBallState, BallState.Land);
        }
    }

    public override void UpdateElement()
    {
        base.UpdateElement();
    }
}
