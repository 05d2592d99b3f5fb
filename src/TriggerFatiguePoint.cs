/*
 * A fatigue pickup. On ball entry it adds one fatigue point through GameDataModule and starts a
 * rise tween. After disTime seconds it spawns an effect at the ball, hides itself and spawns a
 * billboard effect one unit above where it stood. The TrainingViewToSkinView event hides it
 * whenever the current mode is training.
 */
using UnityEngine;
using System.Collections;
//增加疲劳点
public class TriggerFatiguePoint : BaseTriggerBox
{
    [Tooltip("销毁时间")]
    public float disTime = 0f;

    TweenPosition tp;

    [Tooltip("移动高度")]
    public float MoveY = 0f;

    void Awake()
    {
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


    public override void Initialize()
    {
        base.Initialize();
        Transform model = transform.FindChild("model");
       

    }



    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);

        GameDataModule gameDataModule = Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);


        gameDataModule.SetFatiguePoint(1);


        // The TweenPosition is looked up on first entry and reused, so it must sit on this same
        // object.
        if (tp == null)
        {
            tp = GetComponent<TweenPosition>();
        }

        tp.from = gameObject.transform.localPosition;
        // The tween raises the object by MoveY units.
        tp.to = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y+MoveY, gameObject.transform.localPosition.z);
        tp.Play(true);

        StartCoroutine(YieldDestroy());
    }

    IEnumerator YieldDestroy()
    {
        yield return new WaitForSeconds(disTime);

        PoolManager.instance.effectPool.DoSpawn("Effect_Gold_Fatigue", Ball.theBall.transform.position, this.transform.rotation);


        // SetActive(false) ends the coroutine only at its next yield, and none is left. The
        // billboard spawn below therefore still runs, using the transform's last position.
        gameObject.SetActive(false);

        PoolManager.instance.effectPool.DoSpawn("Effect_Gold_billbord", this.transform.position + new Vector3(0,1,0), this.transform.rotation);
    }
}
