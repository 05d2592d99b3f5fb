/*
 * A collectible that, on ball entry, raises GetCollect with no payload and spawns
 * Effect_GetCollect at its own position. It then hides itself disTime seconds later through a
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class TriggerCollect : BaseTriggerBox
{
    
    TweenScale tweenScale;


    [Tooltip("销毁时间")]
    public float disTime = 0f;

    public override void Initialize()
    {
        base.Initialize();
    }


    void Awake()
    {
    }

    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.GetCollect, null);

        StartCoroutine(YieldDestroy());

        PoolManager.instance.effectPool.DoSpawn("Effect_GetCollect", this.transform.position, this.transform.rotation);
    }

    IEnumerator YieldDestroy()
    {
        yield return new WaitForSeconds(disTime);
        gameObject.SetActive(false);
    }
}
