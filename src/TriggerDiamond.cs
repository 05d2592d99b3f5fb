/*
 * A diamond pickup whose reward is tied to its scale tween. Initialize resets the TweenScale and
 * points its onFinished at YieldDestroy, and TriggerEnter replays the tween. When the tween ends,
 * YieldDestroy dispatches GET_GOLD, spawns the gold effect and deactivates the object. Separately,
 * the TrainingViewToSkinView event hides the diamond whenever the current mode is training.
 */
using UnityEngine;

public class TriggerDiamond : BaseTriggerBox
{
    TweenScale tweenScale;


    [Tooltip("销毁时间")]
    public float disTime = 0f;

    void Awake()
    {
        // The listener is added in Awake and removed in OnDestroy, so it keeps firing while this
        // object exists.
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
            gameObject.SetActive(false);
        }
    }
    Animator animator;

    public override void Initialize()
    {
        base.Initialize();
        Transform model = transform.FindChild("model");

        if (animator == null)
        {
            animator = model.GetComponent<Animator>();
        }

        if (tweenScale == null)
        {
            tweenScale = GetComponent<TweenScale>();
        }

        if (tweenScale != null)
        {
            tweenScale.ResetToBeginning();
            // Clearing first keeps exactly one YieldDestroy callback when the object is
            // initialized again, so one pickup dispatches GET_GOLD once.
            tweenScale.onFinished.Clear();
            tweenScale.onFinished.Add(new EventDelegate(YieldDestroy));
        }
    }

    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);

        if (tweenScale != null)
        {
            tweenScale.ResetToBeginning();
            tweenScale.Play(true);
        }
        
    }

    void YieldDestroy()
    {
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject((int)MessageCenterEvent.GET_GOLD, this));

        // The effect is placed at the ball, not at the diamond.
        PoolManager.instance.effectPool.DoSpawn("Effect_Gold_daimend", Ball.theBall.transform.position, this.transform.rotation);


        gameObject.SetActive(false);
    }
}
