/*
 * When a ball enters, this trigger replays its TweenScale; when the tween finishes, YieldDestroy
 * dispatches OnGetDien, spawns the Effect_Gold_billbord effect and deactivates the object. It also
 * hides itself when TrainingViewToSkinView fires while the game is in training mode.
 */
using UnityEngine;
public class TriggerGold : BaseTriggerBox {

    TweenScale tweenScale;

    [Tooltip("销毁时间")]
    public float disTime;
    Animator animator;
    void Awake()
    {
        // The listener is added in Awake and removed in OnDestroy, so the dispatcher keeps no
        // callback to a destroyed object.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.TrainingViewToSkinView, TrainingViewToSkinView);
    }
    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.TrainingViewToSkinView, TrainingViewToSkinView);
    }
    void TrainingViewToSkinView(object eventdata)
    {
        ShowThisOnInfiniteMode();
    }
    void ShowThisOnInfiniteMode()
    {
        if (GameController.m_gameControl != null && GameController.m_gameControl.CurMode == GameMode.TrainingModel)
        {
            this.gameObject.SetActive(false);
        }
    }
    public override void Initialize()
    {
        base.Initialize();
        Transform model = this.transform.FindChild("model");
        if (animator == null)
        {
            animator = model.GetComponent<Animator>();
        }
        if (tweenScale == null)
        {
            tweenScale = this.GetComponent<TweenScale>();
        }
        if (tweenScale != null)
        {
            tweenScale.ResetToBeginning();
            // Clearing first keeps repeated Initialize calls from registering YieldDestroy more
            // than once.
            tweenScale.onFinished.Clear();
            tweenScale.onFinished.Add(new EventDelegate(YieldDestroy));
        }
    }

    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);

        if (tweenScale != null)
        {
            // Resetting first makes the tween replay from its start even if it has already run.
            tweenScale.ResetToBeginning();
            tweenScale.PlayForward();
        }
    }
    void YieldDestroy()
    {
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventType.OnGetDien, this));
        // The effect takes the ball's current position but this trigger's rotation.
        PoolManager.instance.effectPool.DoSpawn("Effect_Gold_billbord", Ball.theBall.transform.position, this.transform.rotation, null);
        this.gameObject.SetActive(false);
    }

}
